/*
 * Gives each library name a persistent integer index through the current settings service. The
 * constructor fails if no service exists and loads the last issued index. GetLibraryIndex returns
 * a stored index or issues the next one and remembers it in memory. SaveSettings then writes the
 * new indices and the counter back. Until SaveSettings runs, issued indices live only in this
 * instance.
 */
using DXP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Classes
{
    public class VaultSettingsStorage
    {
        /// <summary>
        /// Setting keys: one for the counter and one per library, formatted with the library name.
        /// </summary>
        const string CParamNameLastLibraryIndex = "LibraryMigrator.LastLibraryIndex";
        const string CParamNameLibraryIndex = "LibraryMigrator.LibraryIndex.{0}";

        int lastLibraryIndex = 0;
        Dictionary<string, int> newLibraryIndexList = new Dictionary<string, int>();

        public VaultSettingsStorage()
        {
            if (Helper.GetCurrentSettingsService() == null)
            {
                throw new Exception("Settings service is not available");
            }

            LoadLastLibraryIndex();
        }

        /// <summary>
        /// Returns -1 for an empty name or a missing service. A stored, parseable setting wins;
        /// otherwise an index already issued by this instance is reused, or else the counter is
        /// increased. Example: with last index 5, unknown names A and B get 6 and 7, and asking for
        /// A again gives 6.
        /// </summary>
        public int GetLibraryIndex(string libraryName)
        {
            if (String.IsNullOrEmpty(libraryName))
            {
                return -1;
            }

            IEDMS_SettingsService settingsService = Helper.GetCurrentSettingsService();

            if (settingsService == null)
            {
                return -1;
            }

            string paramName = String.Format(CParamNameLibraryIndex, libraryName);

            string paramValue;
            string settingsValueDesc;

            bool res = settingsService.GetSetting(paramName, out paramValue, out settingsValueDesc);

            int index;

            if (res && !String.IsNullOrEmpty(paramValue) && int.TryParse(paramValue, out index))
            {
                return index;
            }

            if (newLibraryIndexList.ContainsKey(libraryName))
            {
                return newLibraryIndexList[libraryName];
            }
            
            lastLibraryIndex++;
            newLibraryIndexList.Add(libraryName, lastLibraryIndex);
            return lastLibraryIndex;
        }

        public void SaveSettings()
        {
            // With no new index to write, even the counter is left untouched.
            if (!newLibraryIndexList.Any())
            {
                return;
            }

            IEDMS_SettingsService settingsService = Helper.GetCurrentSettingsService();

            if (settingsService == null)
            {
                return;
            }
            
            foreach (string libraryName in newLibraryIndexList.Keys)
            {
                string paramName = String.Format(CParamNameLibraryIndex, libraryName);
                string paramValue = newLibraryIndexList[libraryName].ToString();

                string settingsValueDesc;
                settingsService.SetSetting(paramName, paramValue, out settingsValueDesc);
            }

            string desc;
            settingsService.SetSetting(CParamNameLastLibraryIndex, lastLibraryIndex.ToString(), out desc);
        }

        /// <summary>
        /// Leaves the counter at 0 when the setting is missing or is not a number.
        /// </summary>
        private void LoadLastLibraryIndex()
        {
            IEDMS_SettingsService settingsService = Helper.GetCurrentSettingsService();

            if (settingsService == null)
            {
                return;
            }

            string paramValue;
            string settingsValueDesc;
            bool res = settingsService.GetSetting(CParamNameLastLibraryIndex, out paramValue, out settingsValueDesc);
            int index;
            if (res && !String.IsNullOrEmpty(paramValue) && int.TryParse(paramValue, out index))
            {
                lastLibraryIndex = index;
            }
        }
    }
}

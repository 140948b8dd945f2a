/*
 * Collects what is known about one component being prepared for the vault: identity, folder,
 * template link, models, parameters, and the errors and warnings found while checking it. The
 * constructor starts every list empty and the template link null. The derived flags read those
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Classes
{
    public class VaultComponent
    {
        public Library Library { get; set; }
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Hrid { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string ComponentTypeName { get; set; }
        public string ComponentTypeGuid { get; set; }
        public string FolderPath { get; set; }
        public string FolderGuid { get; set; }
        public string SymbolName { get; set; }
        public ComponentTemplateLink TemplateLink { get; set; }
        public ComponentData ComponentData { get; set; }
        public List<LibraryModel> Models { get; set; }
        public List<AbsentLibraryModel> AbsentModels { get; set; }
        public List<VaultParameter> Parameters { get; set; }
        public List<SystemParameterInfo> SystemParameterVisibilityInfoList { get; set; }
        /// <summary>
        /// Releasable exactly when no error has been recorded; warnings never block release.
        /// </summary>
        public bool CanBeReleased
        {
            get
            {
                return (Errors.Count == 0);
            }
        }

        public List<string> Errors { get; set; }
        public List<string> Warnings { get; set; }

        public VaultComponent()
        {
            SymbolName = String.Empty;
            TemplateLink = null;
            Models = new List<LibraryModel>();
            AbsentModels = new List<AbsentLibraryModel>();
            Parameters = new List<VaultParameter>();
            SystemParameterVisibilityInfoList = new List<SystemParameterInfo>();
            Errors = new List<string>();
            Warnings = new List<string>();
        }

        /// <summary>
        /// True if at least one model reports a configured pin mapping; false for an empty model
        /// list.
        /// </summary>
        public bool HasConfiguredPinMapping
        {
            get 
            {
                return (Models.FirstOrDefault(i => i.HasConfiguredPinMapping) != null);
            }
        }

        /// <summary>
        /// Plain flag set by its users; unlike the properties above, it is not derived.
        /// </summary>
        public bool HasSkippedSimulationParameters { get; set; }
    }
}

// Stand-in for the component vault's settings service (string values by name) and its
// search-templates service (the saved searches).
using System;
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace HostStandIn
{
    /// <summary>The vault's settings: string values by name.</summary>
    public class VaultSettingsService : IEDMS_SettingsService
    {
        /// <summary>
        /// Keeps settings in a case-insensitive dictionary, where SetSetting always succeeds and
        /// leaves description empty. Saved searches sit in Templates, and Get* see them only after
        /// LoadSearchTemplates copies the list. AddSearchTemplate refuses a blank name or a name
        /// already stored (ignoring case), stores a copy, and gives that copy an uppercase new GUID
        /// when it has none.
        /// </summary>
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public bool GetSetting(string name, out string value, out string description)
        {
            description = string.Empty;
            return settings.TryGetValue(name, out value);
        }

        public bool SetSetting(string name, string value, out string description)
        {
            description = string.Empty;
            settings[name] = value;
            return true;
        }
    }

    /// <summary>A saved search: the component types, folders and parameters it searches, as JSON.</summary>
    public class SearchTemplate : IEDMS_SearchTemplate
    {
        public string Guid { get; set; }
        public string Hrid { get; set; }
        public string Shortcut { get; set; }
        public int AccessType { get; set; }
        public string ComponentTypes { get; set; }
        public string Folders { get; set; }
        public string Parameters { get; set; }

        public string GetHRID() { return Hrid; }
        public void SetGUID(string guid) { Guid = guid; }
        public void SetHRID(string hrid) { Hrid = hrid; }
        public void SetShortcut(string shortcut) { Shortcut = shortcut; }
        public void SetAccessType(int accessType) { AccessType = accessType; }
        public void SetComponentTypes(string componentTypes) { ComponentTypes = componentTypes; }
        public void SetFolders(string folders) { Folders = folders; }
        public void SetParameters(string parameters) { Parameters = parameters; }

        internal SearchTemplate Copy() { return (SearchTemplate)MemberwiseClone(); }
    }

    /// <summary>The saved searches; Get* read the list as of the last LoadSearchTemplates.</summary>
    public class VaultSearchTemplatesService : IEDMS_SearchTemplatesService
    {
        private List<SearchTemplate> loaded = new List<SearchTemplate>();

        public VaultSearchTemplatesService()
        {
            Templates = new List<SearchTemplate>();
        }

        /// <summary>The saved searches stored in the vault.</summary>
        public List<SearchTemplate> Templates { get; private set; }

        public bool LoadSearchTemplates(bool reload, out string error)
        {
            error = string.Empty;
            loaded = new List<SearchTemplate>(Templates);
            return true;
        }

        public int GetSearchTemplatesCount() { return loaded.Count; }
        public IEDMS_SearchTemplate GetSearchTemplates(int index) { return loaded[index]; }
        public IEDMS_SearchTemplate CreateSearchTemplate() { return new SearchTemplate(); }

        public bool AddSearchTemplate(IEDMS_SearchTemplate template, out string guid, out string error)
        {
            guid = string.Empty;
            var searchTemplate = template as SearchTemplate;
            if (searchTemplate == null || string.IsNullOrWhiteSpace(searchTemplate.Hrid))
                error = "The saved search has no name.";
            else if (Templates.Any(i => string.Equals(i.Hrid, searchTemplate.Hrid, StringComparison.OrdinalIgnoreCase)))
                error = string.Format("A saved search named '{0}' already exists.", searchTemplate.Hrid);
            else
            {
                error = string.Empty;
                var stored = searchTemplate.Copy();
                if (string.IsNullOrEmpty(stored.Guid))
                    stored.Guid = System.Guid.NewGuid().ToString().ToUpper();
                Templates.Add(stored);
                guid = stored.Guid;
                return true;
            }
            return false;
        }
    }
}

// TODO vault helper: the in-memory vault (folders, tags, life cycles, revision naming schemes, items,
// revisions, parameters, scripts, release manager, search templates, access rights) replaces the
// NotImplementedException members below.
// Stand-in for the component vault that the host signs in to, its settings and search-templates
// services, and the host's design-data server ("EDesignData": release manager, vault GUI actions).
using System;
using System.Collections.Generic;
using DXP;

namespace HostStandIn
{
    public class Vault : IEDMS_Vault
    {
        public Vault()
        {
            Guid = System.Guid.NewGuid().ToString().ToUpper();
            Hrid = "Stand-in Vault";
            CatalogUrl = string.Empty;
            SessionHandle = System.Guid.NewGuid().ToString();
            SettingsService = new VaultSettingsService();
            SearchTemplatesService = new VaultSearchTemplatesService();
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        /// <summary>The part-catalog service URL; empty means no part-catalog service.</summary>
        public string CatalogUrl { get; set; }
        public string SessionHandle { get; set; }
        public VaultSettingsService SettingsService { get; private set; }
        public VaultSearchTemplatesService SearchTemplatesService { get; private set; }

        public string GetVaultGUID() { return Guid; }
        public string GetHRID() { return Hrid; }
        public string GetCatalogURL() { return CatalogUrl; }
        public string GetSessionHandle() { return SessionHandle; }
        public IInterfaceList CreateInterfaceList() { return new InterfaceList(); }

        public IEDMS_UserDetails GetUserDetails() { throw new NotImplementedException(); }
        public IULB_LifeCycleDefinitionsResult GetAllLifeCycleDefinitions(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_RevisionNamingSchemesResult GetAllRevisionNamingSchemes(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_Folder CreateFolder() { throw new NotImplementedException(); }
        public IULB_Folder FolderByHRID(string hrid, string parentFolderGuid) { throw new NotImplementedException(); }
        public IULB_FoldersResult GetFoldersByGUID(string guids, bool includeParameters, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IEDM_AsyncEditResult AddFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IEDM_AsyncEditResult UpdateFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_FolderParameter CreateFolderParameter() { throw new NotImplementedException(); }
        public IULB_ACLEntry CreateACLEntry() { throw new NotImplementedException(); }
        public IEDM_AsyncEditResult SetACLEntries(string objectGuid, TEDM_ObjectClass objectClass, bool inherit, IInterfaceList entries, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_OperationsResult GetOperations(string id, string roles, bool includeInherited, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_Tag CreateTag() { throw new NotImplementedException(); }
        public IULB_Tag TagByGUID(string guid) { throw new NotImplementedException(); }
        public IULB_TagsResult GetTagsForTagFamily(string tagFamilyGuid, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IEDM_AsyncEditResult AddTags(IInterfaceList tags, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IEDMS_Script CreateScript() { throw new NotImplementedException(); }
        public IULB_Item CreateItem() { throw new NotImplementedException(); }
        public IULB_ItemRevision CreateItemRevision() { throw new NotImplementedException(); }
        public IULB_ItemRevisionLink CreateItemRevisionLink() { throw new NotImplementedException(); }
        public IULB_ItemTag CreateItemTag() { throw new NotImplementedException(); }
        public IULB_DataFoldersList CreateDataFoldersList() { throw new NotImplementedException(); }
        public IEDM_AsyncScriptResult ExecuteScript(string name, IEDMS_Script script, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_ParametersResult GetItemRevisionParameters(string expression, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
        public IULB_ItemRevisionsResult GetItemRevisionsByGUID(string guids, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { throw new NotImplementedException(); }
    }

    public class InterfaceList : List<object>, IInterfaceList
    {
        public int GetCount() { return Count; }
        public object Get(int index) { return this[index]; }
    }

    /// <summary>The vault's settings: string values by name.</summary>
    public class VaultSettingsService : IEDMS_SettingsService
    {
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

    public class VaultSearchTemplatesService : IEDMS_SearchTemplatesService
    {
        public bool LoadSearchTemplates(bool reload, out string error) { throw new NotImplementedException(); }
        public int GetSearchTemplatesCount() { throw new NotImplementedException(); }
        public IEDMS_SearchTemplate GetSearchTemplates(int index) { throw new NotImplementedException(); }
        public IEDMS_SearchTemplate CreateSearchTemplate() { throw new NotImplementedException(); }
        public bool AddSearchTemplate(IEDMS_SearchTemplate template, out string guid, out string error) { throw new NotImplementedException(); }
    }

    /// <summary>The "EDesignData" server module.</summary>
    public class EDesignData : IServerModule, IEDesignDataInterface
    {
        public EDesignData()
        {
            ReleaseManager = new ReleaseManager();
            GUIActions = new VaultGUIActions();
        }

        public ReleaseManager ReleaseManager { get; private set; }
        public VaultGUIActions GUIActions { get; private set; }

        public IEDesignData_ReleaseManager GetState_ReleaseManager() { return ReleaseManager; }
        public IEDesignData_GUIActions GetGUIActions() { return GUIActions; }
        public void SetInitialRevisionId(IULB_ItemRevision revision, IULB_RevisionNamingScheme revisionNamingScheme) { throw new NotImplementedException(); }
        public void GenerateItemHRIDList(string vaultGuid, string namingScheme, int count, IStrings output) { throw new NotImplementedException(); }
    }

    public class ReleaseManager : IEDesignData_ReleaseManager
    {
        /// <summary>What ShowInVaultExplorer was last asked to open.</summary>
        public string ShownVaultGuid { get; private set; }
        public string ShownFolderGuid { get; private set; }
        public string ShownItemGuid { get; private set; }
        public string ShownItemRevisionGuid { get; private set; }

        public void ShowInVaultExplorer(string vaultGuid, string folderGuid, string itemGuid, string itemRevisionGuid)
        {
            ShownVaultGuid = vaultGuid;
            ShownFolderGuid = folderGuid;
            ShownItemGuid = itemGuid;
            ShownItemRevisionGuid = itemRevisionGuid;
        }

        public IEDM_ReleaseEntityData CreateReleaseEntityData() { throw new NotImplementedException(); }
        public bool ReleaseEntityList(IEDMS_Vault vault, IInterfaceList entities, string entityKind, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, out IInterfaceList results) { throw new NotImplementedException(); }
    }

    public class VaultGUIActions : IEDesignData_GUIActions
    {
        public bool BrowseComponentType(IEDMS_Vault vault, string initialTagGuid, ref string selectedTagGuid) { throw new NotImplementedException(); }
        public bool BrowseFolders(IEDMS_Vault vault, string caption, string initialFolderGuid, object filter,
            ref IULB_Folder selectedFolder, ref string selectedPath, string options) { throw new NotImplementedException(); }
    }
}

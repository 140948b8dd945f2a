// Stand-in for the host program's SDK, namespace DXP: the vault interfaces (vault, folders, tags,
// items and revisions, life cycles, revision naming schemes, scripts, results), the design-data
// server (release manager, GUI actions), the settings and search-templates services.
using System.Collections.Generic;

namespace DXP
{
    public enum TEDMS_VaultFlag
    {
        eVFlag_None = 0,
        eVFlag_SkipPromotionModes,
        eVFlag_IncludeHidden
    }

    public class TEDMS_VaultFlagSet
    {
        public TEDMS_VaultFlagSet(params TEDMS_VaultFlag[] flags)
        {
            Flags = new List<TEDMS_VaultFlag>(flags ?? new TEDMS_VaultFlag[0]);
        }

        public List<TEDMS_VaultFlag> Flags { get; private set; }

        public bool Contains(TEDMS_VaultFlag flag)
        {
            return Flags.Contains(flag);
        }
    }

    public enum TEDMS_ACLEntryUserScopeMode
    {
        eUSM_Group
    }

    public enum TEDM_ObjectClass
    {
        EDM_Object_FOLDER
    }

    public interface IStrings
    {
        int GetCount();
        string GetItem(int index);
    }

    /// <summary>A list of strings the host fills in.</summary>
    public class ADStrings : IStrings
    {
        private readonly List<string> items = new List<string>();

        public void Add(string item)
        {
            items.Add(item);
        }

        public int GetCount()
        {
            return items.Count;
        }

        public string GetItem(int index)
        {
            return items[index];
        }
    }

    public interface IInterfaceList
    {
        int GetCount();
        object Get(int index);
        void Add(object item);
        void Clear();
    }

    public interface IEDM_AsyncCallback
    {
        void HandleResult(object argResult);
    }

    public interface IEDM_Result
    {
        bool GetSuccess();
        string GetMessage();
    }

    public interface IEDM_BasicResult : IEDM_Result
    {
        string GetFirstErrorMessage();
    }

    public interface IEDM_AsyncResult
    {
        IEDM_Result GetOutput();
    }

    public interface IEDM_AsyncSimpleResult : IEDM_AsyncResult
    {
        IEDM_Result GetResult();
    }

    public interface IEDM_AsyncBasicResult : IEDM_AsyncResult
    {
        IEDM_BasicResult GetResult();
    }

    /// <summary>Result of AddFolders, SetACLEntries, AddTags and UpdateFolders.</summary>
    public interface IEDM_AsyncEditResult : IEDM_AsyncBasicResult
    {
    }

    public interface IULB_LifeCycleDefinitionsResult : IEDM_AsyncBasicResult
    {
        IInterfaceList GetLifeCycleDefinitions();
    }

    public interface IULB_RevisionNamingSchemesResult : IEDM_AsyncBasicResult
    {
        IInterfaceList GetRevisionNamingSchemes();
    }

    public interface IULB_FoldersResult : IEDM_AsyncBasicResult
    {
        IULB_Folder GetFolderByGUID(string guid);
    }

    public interface IULB_TagsResult : IEDM_AsyncBasicResult
    {
        IInterfaceList GetTags();
    }

    public interface IULB_ParametersResult : IEDM_AsyncBasicResult
    {
        IInterfaceList GetParameters();
    }

    public interface IULB_ItemRevisionsResult : IEDM_AsyncBasicResult
    {
        IInterfaceList GetItemRevisions();
    }

    public interface IULB_OperationsResult : IEDM_AsyncBasicResult
    {
        IULB_Operation GetOperationByGUID(string guid);
    }

    public interface IEDM_AsyncScriptResult
    {
        IEDM_ScriptResult GetResult();
    }

    public interface IEDM_ScriptResult : IEDM_Result
    {
        int GetAtomicGroupCount();
        IEDM_AtomicGroupResult GetAtomicGroup(int index);
    }

    public interface IEDM_AtomicGroupResult
    {
        bool GetSuccess();
        int GetCommandCount();
        IEDM_CommandResult GetCommand(int index);
    }

    public interface IEDM_CommandResult : IEDM_Result
    {
        string GetGUID();
    }

    public interface IEDM_ScriptCommandResult
    {
        string GetOperation();
        string GetMessage();
        string GetGUID();
    }

    public interface IEDM_Record
    {
        string GetGUID();
    }

    public interface IEDM_ShareableRecord : IEDM_Record
    {
        bool GetCanCreate();
        bool GetCanUpdate();
    }

    public interface IULB_Folder : IEDM_ShareableRecord
    {
        int GetParameterCount();
        IULB_FolderParameter GetParameter(int index);
        void AddFolderParameter(IULB_FolderParameter parameter);
        string GetFolderTypeGUID();
        void SetGUID(string guid);
        void SetHRID(string hrid);
        void SetDescription(string description);
        void SetFolderTypeGUID(string guid);
        void SetParentFolderGUID(string guid);
    }

    public interface IULB_FolderParameter
    {
        string GetHRID();
        void SetFolderGUID(string guid);
        void SetHRID(string hrid);
        void SetDefaultValue(string value);
        string GetDefaultValue();
    }

    public interface IULB_Operation : IEDM_ShareableRecord
    {
    }

    public interface IULB_Tag
    {
        string GetGUID();
        void SetGUID(string guid);
        void SetHRID(string hrid);
        void SetTagFamilyGUID(string guid);
        void SetParentTagGUID(string guid);
        string GetHRID();
        string GetParentTagGUID();
    }

    public interface IULB_ACLEntry
    {
        void SetObjectGUID(string guid);
        void SetUserScopeMode(int mode);
        void SetUserScope(string scope);
        void SetAllowPermissions(int permissions);
    }

    public interface IEDMS_UserDetails
    {
        string GetOrganizationGUID();
    }

    public interface IULB_ContentTypeLink
    {
        string GetContentTypeGUID();
    }

    public interface IULB_LifeCycleDefinition
    {
        string GetGUID();
        string GetHRID();
        bool GetControlPerContentType();
        int GetContentTypeLinkCount();
        IULB_ContentTypeLink GetContentTypeLink(int index);
        int GetStageCount();
        IULB_LifeCycleStage GetStage(int index);
    }

    public interface IULB_LifeCycleStage
    {
        int GetStateCount();
        IULB_LifeCycleState GetState(int index);
    }

    public interface IULB_LifeCycleState
    {
        bool GetIsInitialState();
        string GetGUID();
    }

    public interface IULB_RevisionNamingScheme
    {
        string GetGUID();
        bool GetControlPerContentType();
        int GetContentTypeLinkCount();
        IULB_ContentTypeLink GetContentTypeLink(int index);
    }

    public interface IULB_Item
    {
        void SetGUID(string guid);
        void SetFolderGUID(string guid);
        void SetHRID(string hrid);
        void SetDescription(string description);
        void SetRevisionNamingSchemeGUID(string guid);
        void SetLifeCycleDefinitionGUID(string guid);
        void SetContentTypeGUID(string guid);
    }

    public interface IULB_ItemRevision : IEDM_Record
    {
        string GetItemGUID();
        void SetGUID(string guid);
        void SetFolderGUID(string guid);
        void SetHRID(string hrid);
        string GetRevisionId();
        void SetDescription(string description);
        void SetComment(string comment);
        void SetLifeCycleStateGUID(string guid);
        void SetContentTypeGUID(string guid);
        void SetItemGUID(string guid);
        void SetParameterWithRealValue(string name, string value, string typeGuid, double realValue);
        void SetParameter(string name, string value);
    }

    public interface IULB_ItemRevisionParameter
    {
        string GetParameterValue();
        string GetItemRevisionGUID();
    }

    public interface IULB_ItemRevisionLink
    {
        void SetGUID(string guid);
        void SetParentVaultGUID(string guid);
        void SetChildVaultGUID(string guid);
        void SetParentItemRevisionGUID(string guid);
        void SetChildItemRevisionGUID(string guid);
        void SetData(string data);
    }

    public interface IULB_ItemTag
    {
        void SetItemGUID(string guid);
        void SetTagGUID(string guid);
    }

    public interface IULB_DataFoldersList
    {
    }

    public interface IEDMS_Script
    {
        void StartAtomicGroup(string name);
        void AddItem(IULB_Item item, IULB_ItemRevision revision);
        void ReleaseItemRevision(IULB_ItemRevision revision, IInterfaceList links, IULB_DataFoldersList dataFolders, string comment);
        void AssignItemTags(IInterfaceList itemTags);
    }

    public interface IEDMS_Vault
    {
        string GetVaultGUID();
        string GetHRID();
        string GetCatalogURL();
        string GetSessionHandle();
        IEDMS_UserDetails GetUserDetails();

        IULB_LifeCycleDefinitionsResult GetAllLifeCycleDefinitions(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IULB_RevisionNamingSchemesResult GetAllRevisionNamingSchemes(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);

        IULB_Folder CreateFolder();
        IULB_Folder FolderByHRID(string hrid, string parentFolderGuid);
        IULB_FoldersResult GetFoldersByGUID(string guids, bool includeParameters, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IEDM_AsyncEditResult AddFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IEDM_AsyncEditResult UpdateFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IULB_FolderParameter CreateFolderParameter();

        IULB_ACLEntry CreateACLEntry();
        IEDM_AsyncEditResult SetACLEntries(string objectGuid, TEDM_ObjectClass objectClass, bool inherit, IInterfaceList entries, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IULB_OperationsResult GetOperations(string id, string roles, bool includeInherited, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);

        IULB_Tag CreateTag();
        IULB_Tag TagByGUID(string guid);
        IULB_TagsResult GetTagsForTagFamily(string tagFamilyGuid, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IEDM_AsyncEditResult AddTags(IInterfaceList tags, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);

        IInterfaceList CreateInterfaceList();
        IEDMS_Script CreateScript();
        IULB_Item CreateItem();
        IULB_ItemRevision CreateItemRevision();
        IULB_ItemRevisionLink CreateItemRevisionLink();
        IULB_ItemTag CreateItemTag();
        IULB_DataFoldersList CreateDataFoldersList();
        IEDM_AsyncScriptResult ExecuteScript(string name, IEDMS_Script script, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);

        IULB_ParametersResult GetItemRevisionParameters(string expression, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
        IULB_ItemRevisionsResult GetItemRevisionsByGUID(string guids, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context);
    }

    public interface IEDMS_SettingsService
    {
        bool GetSetting(string name, out string value, out string description);
        bool SetSetting(string name, string value, out string description);
    }

    public interface IEDMS_SearchTemplate
    {
        string GetHRID();
        void SetGUID(string guid);
        void SetHRID(string hrid);
        void SetShortcut(string shortcut);
        void SetAccessType(int accessType);
        void SetComponentTypes(string componentTypes);
        void SetFolders(string folders);
        void SetParameters(string parameters);
    }

    public interface IEDMS_SearchTemplatesService
    {
        bool LoadSearchTemplates(bool reload, out string error);
        int GetSearchTemplatesCount();
        IEDMS_SearchTemplate GetSearchTemplates(int index);
        IEDMS_SearchTemplate CreateSearchTemplate();
        bool AddSearchTemplate(IEDMS_SearchTemplate template, out string guid, out string error);
    }

    public interface IEDM_ReleaseEntityData
    {
        void SetGUID(string guid);
        string GetGUID();
        void SetItemGUID(string guid);
        string GetItemGUID();
        void SetItemHRID(string hrid);
        void SetFolderGUID(string guid);
        void SetComment(string comment);
        void SetDescription(string description);
        void SetEntity(object entity);
        void SetParameter(string name, string value);
    }

    public interface IEDesignData_ReleaseManager
    {
        IEDM_ReleaseEntityData CreateReleaseEntityData();
        bool ReleaseEntityList(IEDMS_Vault vault, IInterfaceList entities, string entityKind, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, out IInterfaceList results);
        void ShowInVaultExplorer(string vaultGuid, string folderGuid, string itemGuid, string itemRevisionGuid);
    }

    public interface IEDesignData_GUIActions
    {
        bool BrowseComponentType(IEDMS_Vault vault, string initialTagGuid, ref string selectedTagGuid);
        bool BrowseFolders(IEDMS_Vault vault, string caption, string initialFolderGuid, object filter,
            ref IULB_Folder selectedFolder, ref string selectedPath, string options);
    }

    public interface IEDesignDataInterface
    {
        IEDesignData_ReleaseManager GetState_ReleaseManager();
        IEDesignData_GUIActions GetGUIActions();
        void SetInitialRevisionId(IULB_ItemRevision revision, IULB_RevisionNamingScheme revisionNamingScheme);
        void GenerateItemHRIDList(string vaultGuid, string namingScheme, int count, IStrings output);
    }
}

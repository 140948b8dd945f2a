// Stand-in for the host program's SDK, namespace DXP: the static "...Helper" wrappers; each one
// forwards to the same member of the interface it is named after.
namespace DXP
{
    public static class IClientHelper
    {
        public static IServerDocument GetDocumentByPath(IClient client, string path) { return client.GetDocumentByPath(path); }
        public static IServerModule GetServerModuleByName(IClient client, string name) { return client.GetServerModuleByName(name); }
        public static IServerDocumentView GetCurrentView(IClient client) { return client.GetCurrentView(); }
    }

    public static class IEDMS_VaultHelper
    {
        public static IULB_Folder CreateFolder(IEDMS_Vault vault) { return vault.CreateFolder(); }
        public static IULB_Folder FolderByHRID(IEDMS_Vault vault, string hrid, string parentFolderGuid) { return vault.FolderByHRID(hrid, parentFolderGuid); }
        public static IULB_ParametersResult GetItemRevisionParameters(IEDMS_Vault vault, string expression, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { return vault.GetItemRevisionParameters(expression, flags, callback, context); }
        public static IULB_ItemRevisionsResult GetItemRevisionsByGUID(IEDMS_Vault vault, string guids, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { return vault.GetItemRevisionsByGUID(guids, flags, callback, context); }
        public static IULB_OperationsResult GetOperations(IEDMS_Vault vault, string id, string roles, bool includeInherited, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { return vault.GetOperations(id, roles, includeInherited, flags, callback, context); }
        public static IULB_TagsResult GetTagsForTagFamily(IEDMS_Vault vault, string tagFamilyGuid, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context) { return vault.GetTagsForTagFamily(tagFamilyGuid, flags, callback, context); }
        public static IULB_Tag CreateTag(IEDMS_Vault vault) { return vault.CreateTag(); }
        public static IInterfaceList CreateInterfaceList(IEDMS_Vault vault) { return vault.CreateInterfaceList(); }
        public static IULB_FolderParameter CreateFolderParameter(IEDMS_Vault vault) { return vault.CreateFolderParameter(); }
        public static IEDMS_Script CreateScript(IEDMS_Vault vault) { return vault.CreateScript(); }
        public static IULB_Item CreateItem(IEDMS_Vault vault) { return vault.CreateItem(); }
        public static IULB_ItemRevision CreateItemRevision(IEDMS_Vault vault) { return vault.CreateItemRevision(); }
        public static IULB_ItemRevisionLink CreateItemRevisionLink(IEDMS_Vault vault) { return vault.CreateItemRevisionLink(); }
        public static IULB_ItemTag CreateItemTag(IEDMS_Vault vault) { return vault.CreateItemTag(); }
        public static IULB_DataFoldersList CreateDataFoldersList(IEDMS_Vault vault) { return vault.CreateDataFoldersList(); }
    }

    public static class IEDMS_SearchTemplatesServiceHelper
    {
        public static IEDMS_SearchTemplate CreateSearchTemplate(IEDMS_SearchTemplatesService service) { return service.CreateSearchTemplate(); }
    }

    public static class IEDM_AsyncResultHelper
    {
        public static IEDM_Result GetOutput(IEDM_AsyncResult result) { return result.GetOutput(); }
    }

    public static class IEDM_AsyncBasicResultHelper
    {
        public static IEDM_BasicResult GetResult(IEDM_AsyncBasicResult result) { return result.GetResult(); }
    }

    public static class IEDM_AsyncSimpleResultHelper
    {
        public static IEDM_Result GetResult(IEDM_AsyncSimpleResult result) { return result.GetResult(); }
    }

    public static class IEDesignDataInterfaceHelper
    {
        public static IEDesignData_GUIActions GetGUIActions(IEDesignDataInterface designData) { return designData.GetGUIActions(); }
        public static IEDesignData_ReleaseManager GetState_ReleaseManager(IEDesignDataInterface designData) { return designData.GetState_ReleaseManager(); }
    }

    public static class IEDesignData_GUIActionsHelper
    {
        public static bool BrowseFolders(IEDesignData_GUIActions actions, IEDMS_Vault vault, string caption, string initialFolderGuid, object filter,
            ref IULB_Folder selectedFolder, ref string selectedPath, string options)
        {
            return actions.BrowseFolders(vault, caption, initialFolderGuid, filter, ref selectedFolder, ref selectedPath, options);
        }
    }

    public static class IEDesignData_ReleaseManagerHelper
    {
        public static IEDM_ReleaseEntityData CreateReleaseEntityData(IEDesignData_ReleaseManager releaseManager) { return releaseManager.CreateReleaseEntityData(); }
    }

    public static class IULB_LifeCycleDefinitionHelper
    {
        public static IULB_LifeCycleStage GetStage(IULB_LifeCycleDefinition definition, int index) { return definition.GetStage(index); }
    }

    public static class IULB_LifeCycleStageHelper
    {
        public static IULB_LifeCycleState GetState(IULB_LifeCycleStage stage, int index) { return stage.GetState(index); }
    }

    public static class IULB_ItemRevisionsResultHelper
    {
        public static IInterfaceList GetItemRevisions(IULB_ItemRevisionsResult result) { return result.GetItemRevisions(); }
    }

    public static class IULB_OperationsResultHelper
    {
        public static IULB_Operation GetOperationByGUID(IULB_OperationsResult result, string guid) { return result.GetOperationByGUID(guid); }
    }

    public static class IULB_ParametersResultHelper
    {
        public static IInterfaceList GetParameters(IULB_ParametersResult result) { return result.GetParameters(); }
    }
}

// Stand-in for the component vault that the host signs in to: an in-memory store of folders, tags,
// life cycle definitions, revision naming schemes, items and revisions, with the access rights of
// the signed-in user. Calls that take a callback complete at once and then call it.
// Items, revisions, scripts and the release manager's work are in VaultItems.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace HostStandIn
{
    public partial class Vault : IEDMS_Vault
    {
        public const string TopLevelFolderCreationOperationGuid = "00867B2F-6342-4343-B53C-BBB144DDD628";
        public const string ComponentTypeTagFamilyGuid = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";

        public const string ContentTypeComponent = "CB3C11C4-E317-11DF-B822-12313F0024A2";
        public const string ContentTypeComponentTemplate = "D26647D6-2546-4945-852E-CDE06B7E55AD";
        public const string ContentTypeSymbol = "CB22DA24-E317-11DF-B822-12313F0024A2";
        public const string ContentTypeFootprint = "CB09A478-E317-11DF-B822-12313F0024A2";
        public const string ContentTypeSimulationModel = "CB8A2ED6-E317-11DF-B822-12313F0024A2";

        private static readonly StringComparer IgnoreCase = StringComparer.OrdinalIgnoreCase;

        public Vault()
        {
            Guid = NewGuid();
            Hrid = "Stand-in Vault";
            CatalogUrl = Environment.GetEnvironmentVariable("VAULT_CATALOG_URL") ?? string.Empty;
            SessionHandle = NewGuid();
            OrganizationGuid = NewGuid();
            SettingsService = new VaultSettingsService();
            SearchTemplatesService = new VaultSearchTemplatesService();
            Folders = new List<VaultFolder>();
            Tags = new List<VaultTag>();
            Items = new List<VaultItem>();
            DeniedOperations = new HashSet<string>(IgnoreCase);
            ReadOnlyFolderGuids = new HashSet<string>(IgnoreCase);

            FolderTypes = new Dictionary<string, string>(IgnoreCase)
            {
                { "28E8A24F-56A4-4384-93B1-BEC0FB2687AD", "Generic Folder" },
                { "89B6B381-D64E-456E-BF2A-E08CBB186A84", "Component Library" },
                { "CB449B31-5EA7-460D-BA8D-03E27DE04F84", "Component Template Library" },
                { "CA868FAC-E317-11DF-B822-12313F0024A2", "PCB Component Library" },
                { "CA9FB298-E317-11DF-B822-12313F0024A2", "Schematic Symbol Library" },
                { "6F88FE8D-EA44-4A12-AA14-209931C6EBA9", "Simulation Model Library" }
            };
            ContentTypes = new Dictionary<string, string>(IgnoreCase)
            {
                { ContentTypeComponent, "Component" },
                { ContentTypeComponentTemplate, "Component Template" },
                { ContentTypeSymbol, "Schematic Symbol" },
                { ContentTypeFootprint, "PCB Component" },
                { ContentTypeSimulationModel, "Simulation Model" }
            };
            TagFamilies = new List<VaultTagFamily> { new VaultTagFamily { Guid = ComponentTypeTagFamilyGuid, Hrid = "Component Types" } };
            LifeCycleDefinitions = new List<LifeCycleDefinition>
            {
                NewLifeCycleDefinition("Component Lifecycle", ContentTypeComponent, ContentTypeComponentTemplate),
                NewLifeCycleDefinition("Model Lifecycle", ContentTypeSymbol, ContentTypeFootprint, ContentTypeSimulationModel)
            };
            RevisionNamingSchemes = new List<RevisionNamingScheme>
            {
                new RevisionNamingScheme
                {
                    Guid = NewGuid(), Hrid = "1-Level Numeric", ControlPerContentType = true, InitialRevisionId = "1",
                    ContentTypeGuids = ContentTypes.Keys.ToList()
                }
            };
            Operations = new List<VaultOperation>
            {
                new VaultOperation { Vault = this, Guid = TopLevelFolderCreationOperationGuid, Hrid = "Top Level Folder Creation" }
            };
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        /// <summary>The part-catalog service URL, from VAULT_CATALOG_URL; empty means no part-catalog service.</summary>
        public string CatalogUrl { get; set; }
        public string SessionHandle { get; set; }
        /// <summary>The signed-in user's organization (the group new folders are shared with).</summary>
        public string OrganizationGuid { get; set; }
        public VaultSettingsService SettingsService { get; private set; }
        public VaultSearchTemplatesService SearchTemplatesService { get; private set; }

        public List<VaultFolder> Folders { get; private set; }
        public List<VaultTag> Tags { get; private set; }
        public List<VaultItem> Items { get; private set; }
        public List<VaultTagFamily> TagFamilies { get; private set; }
        public List<LifeCycleDefinition> LifeCycleDefinitions { get; private set; }
        public List<RevisionNamingScheme> RevisionNamingSchemes { get; private set; }
        public List<VaultOperation> Operations { get; private set; }
        /// <summary>Folder type GUID to name: a folder must have one of these types.</summary>
        public Dictionary<string, string> FolderTypes { get; private set; }
        /// <summary>Content type GUID to name: an item must have one of these types.</summary>
        public Dictionary<string, string> ContentTypes { get; private set; }

        /// <summary>Operation GUIDs the signed-in user is denied (e.g. TopLevelFolderCreationOperationGuid); all others are allowed.</summary>
        public HashSet<string> DeniedOperations { get; private set; }
        /// <summary>Folders (with their subfolders) the signed-in user may not change or create in; all others are writable.</summary>
        public HashSet<string> ReadOnlyFolderGuids { get; private set; }

        public bool IsOperationAllowed(string operationGuid)
        {
            return !DeniedOperations.Contains(operationGuid ?? string.Empty);
        }

        public bool CanModifyFolder(string folderGuid)
        {
            for (var folder = FindFolderByGuid(folderGuid); folder != null; folder = FindFolderByGuid(folder.ParentFolderGuid))
            {
                if (ReadOnlyFolderGuids.Contains(folder.Guid))
                    return false;
            }
            return true;
        }

        public VaultFolder FindFolderByGuid(string guid)
        {
            return string.IsNullOrEmpty(guid) ? null : Folders.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, guid));
        }

        /// <summary>The folder at a backslash-separated path of HRIDs (ignoring case), e.g. "Components\Resistors", or null.</summary>
        public VaultFolder FindFolder(string path)
        {
            VaultFolder folder = null;
            foreach (var hrid in (path ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = FindChildFolder(folder != null ? folder.Guid : string.Empty, hrid);
                if (folder == null)
                    return null;
            }
            return folder;
        }

        /// <summary>The backslash-separated path of HRIDs from the top level to the folder, or empty.</summary>
        public string GetFolderPath(string folderGuid)
        {
            var path = new List<string>();
            for (var folder = FindFolderByGuid(folderGuid); folder != null; folder = FindFolderByGuid(folder.ParentFolderGuid))
                path.Insert(0, folder.Hrid);
            return string.Join("\\", path);
        }

        public VaultTag FindTagByGuid(string guid)
        {
            return string.IsNullOrEmpty(guid) ? null : Tags.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, guid));
        }

        /// <summary>The component type tag at a backslash-separated path of HRIDs (ignoring case), e.g. "Capacitor\Ceramic", or null.</summary>
        public VaultTag FindComponentType(string path)
        {
            VaultTag tag = null;
            foreach (var hrid in (path ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parentGuid = tag != null ? tag.Guid : string.Empty;
                tag = Tags.FirstOrDefault(i => IgnoreCase.Equals(i.TagFamilyGuid, ComponentTypeTagFamilyGuid) &&
                    IgnoreCase.Equals(i.ParentTagGuid, parentGuid) && IgnoreCase.Equals(i.Hrid, hrid));
                if (tag == null)
                    return null;
            }
            return tag;
        }

        public string GetVaultGUID() { return Guid; }
        public string GetHRID() { return Hrid; }
        public string GetCatalogURL() { return CatalogUrl; }
        public string GetSessionHandle() { return SessionHandle; }
        public IEDMS_UserDetails GetUserDetails() { return new VaultUserDetails(OrganizationGuid); }
        public IInterfaceList CreateInterfaceList() { return new InterfaceList(); }

        public IULB_LifeCycleDefinitionsResult GetAllLifeCycleDefinitions(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            return Complete(new AsyncResult(null, LifeCycleDefinitions), callback);
        }

        public IULB_RevisionNamingSchemesResult GetAllRevisionNamingSchemes(TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            return Complete(new AsyncResult(null, RevisionNamingSchemes), callback);
        }

        public IULB_OperationsResult GetOperations(string id, string roles, bool includeInherited, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            return Complete(new AsyncResult(null, Operations), callback);
        }

        #region Folders

        public IULB_Folder CreateFolder()
        {
            return new VaultFolder { Vault = this };
        }

        public IULB_FolderParameter CreateFolderParameter()
        {
            return new VaultFolderParameter();
        }

        public IULB_ACLEntry CreateACLEntry()
        {
            return new VaultAclEntry();
        }

        public IULB_Folder FolderByHRID(string hrid, string parentFolderGuid)
        {
            var folder = FindChildFolder(parentFolderGuid, hrid);
            return folder != null ? folder.Copy() : null;
        }

        public IULB_FoldersResult GetFoldersByGUID(string guids, bool includeParameters, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var folders = SplitList(guids).Select(FindFolderByGuid).Where(i => i != null).Select(i => i.Copy());
            return Complete(new AsyncResult(null, folders), callback);
        }

        /// <summary>Adds all the folders or, when one is invalid, none.</summary>
        public IEDM_AsyncEditResult AddFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var added = new List<VaultFolder>();
            string error = null;
            foreach (var folder in ToList(folders).Select(i => i as VaultFolder))
            {
                error = CheckNewFolder(folder, added);
                if (error != null)
                    break;
                var stored = folder.Copy();
                stored.Vault = this;
                added.Add(stored);
            }
            if (error == null)
                Folders.AddRange(added);
            return Complete(new AsyncResult(error), callback);
        }

        /// <summary>Writes the folders' descriptions and parameters; all or, when one is invalid, none.</summary>
        public IEDM_AsyncEditResult UpdateFolders(IInterfaceList folders, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var updates = ToList(folders).Select(i => i as VaultFolder).ToList();
            var error = updates.Select(CheckFolderUpdate).FirstOrDefault(i => i != null);
            if (error == null)
            {
                foreach (var folder in updates)
                {
                    var stored = FindFolderByGuid(folder.Guid);
                    var copy = folder.Copy();
                    stored.Description = copy.Description;
                    stored.Parameters = copy.Parameters;
                }
            }
            return Complete(new AsyncResult(error), callback);
        }

        public IEDM_AsyncEditResult SetACLEntries(string objectGuid, TEDM_ObjectClass objectClass, bool inherit, IInterfaceList entries, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var folder = FindFolderByGuid(objectGuid);
            var aclEntries = ToList(entries).Select(i => i as VaultAclEntry).ToList();
            string error = null;
            if (folder == null)
                error = string.Format("Folder '{0}' not found.", objectGuid);
            else if (!CanModifyFolder(folder.Guid))
                error = string.Format("Access denied to folder '{0}'.", GetFolderPath(folder.Guid));
            else if (aclEntries.Any(i => i == null || !IgnoreCase.Equals(i.ObjectGuid, objectGuid)))
                error = "Invalid access control entry.";
            else
            {
                folder.AclEntries = aclEntries;
                folder.InheritAcl = inherit;
            }
            return Complete(new AsyncResult(error), callback);
        }

        private VaultFolder FindChildFolder(string parentFolderGuid, string hrid)
        {
            return Folders.FirstOrDefault(i => IgnoreCase.Equals(i.ParentFolderGuid, parentFolderGuid ?? string.Empty) && IgnoreCase.Equals(i.Hrid, hrid));
        }

        private string CheckNewFolder(VaultFolder folder, List<VaultFolder> added)
        {
            if (folder == null)
                return "Invalid folder.";
            if (string.IsNullOrEmpty(folder.Guid) || FindFolderByGuid(folder.Guid) != null || added.Any(i => IgnoreCase.Equals(i.Guid, folder.Guid)))
                return string.Format("Invalid or duplicate folder GUID '{0}'.", folder.Guid);
            if (string.IsNullOrWhiteSpace(folder.Hrid) || folder.Hrid.Contains("\\"))
                return string.Format("Invalid folder HRID '{0}'.", folder.Hrid);
            if (!FolderTypes.ContainsKey(folder.FolderTypeGuid))
                return string.Format("Unknown folder type '{0}'.", folder.FolderTypeGuid);
            if (string.IsNullOrEmpty(folder.ParentFolderGuid))
            {
                if (!IsOperationAllowed(TopLevelFolderCreationOperationGuid))
                    return "Access denied: you may not create top level folders.";
            }
            else if (FindFolderByGuid(folder.ParentFolderGuid) == null && !added.Any(i => IgnoreCase.Equals(i.Guid, folder.ParentFolderGuid)))
                return string.Format("Parent folder '{0}' not found.", folder.ParentFolderGuid);
            else if (!CanModifyFolder(folder.ParentFolderGuid))
                return string.Format("Access denied to folder '{0}'.", GetFolderPath(folder.ParentFolderGuid));
            if (Folders.Concat(added).Any(i => IgnoreCase.Equals(i.ParentFolderGuid, folder.ParentFolderGuid) && IgnoreCase.Equals(i.Hrid, folder.Hrid)))
                return string.Format("Folder '{0}' already exists.", folder.Hrid);
            return null;
        }

        private string CheckFolderUpdate(VaultFolder folder)
        {
            if (folder == null || FindFolderByGuid(folder.Guid) == null)
                return "Folder not found.";
            if (!CanModifyFolder(folder.Guid))
                return string.Format("Access denied to folder '{0}'.", GetFolderPath(folder.Guid));
            if (folder.Parameters.Any(i => string.IsNullOrWhiteSpace(i.Hrid)))
                return "Invalid folder parameter HRID.";
            return null;
        }

        #endregion

        #region Tags

        public IULB_Tag CreateTag()
        {
            return new VaultTag();
        }

        public IULB_Tag TagByGUID(string guid)
        {
            var tag = FindTagByGuid(guid);
            return tag != null ? tag.Copy() : null;
        }

        public IULB_TagsResult GetTagsForTagFamily(string tagFamilyGuid, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            if (!TagFamilies.Any(i => IgnoreCase.Equals(i.Guid, tagFamilyGuid)))
                return Complete(new AsyncResult(string.Format("Tag family '{0}' not found.", tagFamilyGuid)), callback);
            return Complete(new AsyncResult(null, Tags.Where(i => IgnoreCase.Equals(i.TagFamilyGuid, tagFamilyGuid)).Select(i => i.Copy())), callback);
        }

        /// <summary>Adds all the tags or, when one is invalid, none.</summary>
        public IEDM_AsyncEditResult AddTags(IInterfaceList tags, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var added = new List<VaultTag>();
            string error = null;
            foreach (var tag in ToList(tags).Select(i => i as VaultTag))
            {
                error = CheckNewTag(tag, added);
                if (error != null)
                    break;
                added.Add(tag.Copy());
            }
            if (error == null)
                Tags.AddRange(added);
            return Complete(new AsyncResult(error), callback);
        }

        private string CheckNewTag(VaultTag tag, List<VaultTag> added)
        {
            if (tag == null)
                return "Invalid tag.";
            var tags = Tags.Concat(added).ToList();
            if (string.IsNullOrEmpty(tag.Guid) || tags.Any(i => IgnoreCase.Equals(i.Guid, tag.Guid)))
                return string.Format("Invalid or duplicate tag GUID '{0}'.", tag.Guid);
            if (string.IsNullOrWhiteSpace(tag.Hrid) || tag.Hrid.IndexOfAny("\\/*?<>|\"".ToCharArray()) >= 0)
                return string.Format("Invalid tag HRID. '{0}' is empty or holds one of \\ / * ? < > | \".", tag.Hrid);
            if (!TagFamilies.Any(i => IgnoreCase.Equals(i.Guid, tag.TagFamilyGuid)))
                return string.Format("Tag family '{0}' not found.", tag.TagFamilyGuid);
            if (!string.IsNullOrEmpty(tag.ParentTagGuid) &&
                !tags.Any(i => IgnoreCase.Equals(i.Guid, tag.ParentTagGuid) && IgnoreCase.Equals(i.TagFamilyGuid, tag.TagFamilyGuid)))
                return string.Format("Parent tag '{0}' not found.", tag.ParentTagGuid);
            if (tags.Any(i => IgnoreCase.Equals(i.TagFamilyGuid, tag.TagFamilyGuid) && IgnoreCase.Equals(i.ParentTagGuid, tag.ParentTagGuid) && IgnoreCase.Equals(i.Hrid, tag.Hrid)))
                return string.Format("Tag '{0}' already exists.", tag.Hrid);
            return null;
        }

        #endregion

        private static LifeCycleDefinition NewLifeCycleDefinition(string hrid, params string[] contentTypeGuids)
        {
            return new LifeCycleDefinition
            {
                Guid = NewGuid(),
                Hrid = hrid,
                ControlPerContentType = true,
                ContentTypeGuids = contentTypeGuids.ToList(),
                Stages = new List<LifeCycleStage>
                {
                    new LifeCycleStage { Hrid = "Design", States = { new LifeCycleState { Guid = NewGuid(), Hrid = "New", IsInitialState = true } } },
                    new LifeCycleStage { Hrid = "Production", States = { new LifeCycleState { Guid = NewGuid(), Hrid = "Released" } } },
                    new LifeCycleStage { Hrid = "End of Life", States = { new LifeCycleState { Guid = NewGuid(), Hrid = "Obsolete" } } }
                }
            };
        }

        private static string NewGuid()
        {
            return System.Guid.NewGuid().ToString().ToUpper();
        }

        private static List<object> ToList(IInterfaceList list)
        {
            var result = new List<object>();
            for (var index = 0; list != null && index < list.GetCount(); index++)
                result.Add(list.Get(index));
            return result;
        }

        /// <summary>Splits a "|"-separated list, dropping empty entries.</summary>
        private static IEnumerable<string> SplitList(string list)
        {
            return (list ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim());
        }

        private static T Complete<T>(T result, IEDM_AsyncCallback callback)
        {
            if (callback != null)
                callback.HandleResult(result);
            return result;
        }
    }
}

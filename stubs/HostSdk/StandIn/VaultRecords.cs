// Stand-in for the records of the component vault: folders and their parameters and access entries,
// tags and tag families, items, item revisions with their parameters and links, life cycle
// definitions, revision naming schemes, operations (access rights) and the signed-in user.
using System;
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace HostStandIn
{
    public class VaultFolder : IULB_Folder
    {
        internal Vault Vault;

        public VaultFolder()
        {
            Guid = Hrid = Description = FolderTypeGuid = ParentFolderGuid = string.Empty;
            Parameters = new List<VaultFolderParameter>();
            AclEntries = new List<VaultAclEntry>();
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        public string Description { get; set; }
        public string FolderTypeGuid { get; set; }
        /// <summary>Empty for a top-level folder.</summary>
        public string ParentFolderGuid { get; set; }
        public List<VaultFolderParameter> Parameters { get; set; }
        public List<VaultAclEntry> AclEntries { get; set; }
        public bool InheritAcl { get; set; }

        /// <summary>The value of the folder parameter with this HRID (ignoring case), or null.</summary>
        public string ParameterValue(string hrid)
        {
            var parameter = Parameters.FirstOrDefault(i => string.Equals(i.Hrid, hrid, StringComparison.OrdinalIgnoreCase));
            return parameter != null ? parameter.DefaultValue : null;
        }

        public string GetGUID() { return Guid; }
        /// <summary>
        /// With no vault attached this gives true; otherwise it asks the vault whether the folder
        /// may be modified. The next method uses the same expression, so in this stub the create
        /// and update checks never differ.
        /// </summary>
        public bool GetCanCreate() { return Vault == null || Vault.CanModifyFolder(Guid); }
        public bool GetCanUpdate() { return Vault == null || Vault.CanModifyFolder(Guid); }
        public int GetParameterCount() { return Parameters.Count; }
        public IULB_FolderParameter GetParameter(int index) { return Parameters[index]; }
        public void AddFolderParameter(IULB_FolderParameter parameter) { Parameters.Add((VaultFolderParameter)parameter); }
        public string GetFolderTypeGUID() { return FolderTypeGuid; }
        public void SetGUID(string guid) { Guid = guid ?? string.Empty; }
        public void SetHRID(string hrid) { Hrid = hrid ?? string.Empty; }
        public void SetDescription(string description) { Description = description ?? string.Empty; }
        public void SetFolderTypeGUID(string guid) { FolderTypeGuid = guid ?? string.Empty; }
        public void SetParentFolderGUID(string guid) { ParentFolderGuid = guid ?? string.Empty; }

        /// <summary>The vault stores and hands out copies, so a folder changes only through UpdateFolders.</summary>
        internal VaultFolder Copy()
        {
            var copy = (VaultFolder)MemberwiseClone();
            // The copy gets new parameter objects, each tagged with this folder's GUID. The ACL
            // list is new but holds the same entry objects, so changing an entry's fields shows in
            // both the original and the copy.
            copy.Parameters = Parameters.Select(i => new VaultFolderParameter { FolderGuid = Guid, Hrid = i.Hrid, DefaultValue = i.DefaultValue }).ToList();
            copy.AclEntries = new List<VaultAclEntry>(AclEntries);
            return copy;
        }
    }

    public class VaultFolderParameter : IULB_FolderParameter
    {
        public string FolderGuid { get; set; }
        public string Hrid { get; set; }
        public string DefaultValue { get; set; }

        public string GetHRID() { return Hrid; }
        public void SetFolderGUID(string guid) { FolderGuid = guid; }
        public void SetHRID(string hrid) { Hrid = hrid; }
        public void SetDefaultValue(string value) { DefaultValue = value; }
        public string GetDefaultValue() { return DefaultValue; }
    }

    /// <summary>Grants AllowPermissions on an object to a user scope (a group when UserScopeMode is eUSM_Group).</summary>
    public class VaultAclEntry : IULB_ACLEntry
    {
        public string ObjectGuid { get; set; }
        public int UserScopeMode { get; set; }
        public string UserScope { get; set; }
        public int AllowPermissions { get; set; }

        public void SetObjectGUID(string guid) { ObjectGuid = guid; }
        public void SetUserScopeMode(int mode) { UserScopeMode = mode; }
        public void SetUserScope(string scope) { UserScope = scope; }
        public void SetAllowPermissions(int permissions) { AllowPermissions = permissions; }
    }

    public class VaultTagFamily
    {
        public string Guid { get; set; }
        public string Hrid { get; set; }
    }

    public class VaultTag : IULB_Tag
    {
        public VaultTag()
        {
            Guid = Hrid = TagFamilyGuid = ParentTagGuid = string.Empty;
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        public string TagFamilyGuid { get; set; }
        /// <summary>Empty for a top-level tag.</summary>
        public string ParentTagGuid { get; set; }

        public string GetGUID() { return Guid; }
        public void SetGUID(string guid) { Guid = guid ?? string.Empty; }
        public void SetHRID(string hrid) { Hrid = hrid ?? string.Empty; }
        public void SetTagFamilyGUID(string guid) { TagFamilyGuid = guid ?? string.Empty; }
        public void SetParentTagGUID(string guid) { ParentTagGuid = guid ?? string.Empty; }
        public string GetHRID() { return Hrid; }
        public string GetParentTagGUID() { return ParentTagGuid; }

        internal VaultTag Copy() { return (VaultTag)MemberwiseClone(); }
    }

    public class VaultItem : IULB_Item
    {
        public VaultItem()
        {
            Guid = Hrid = FolderGuid = Description = RevisionNamingSchemeGuid = LifeCycleDefinitionGuid = ContentTypeGuid = string.Empty;
            Revisions = new List<VaultItemRevision>();
            TagGuids = new List<string>();
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        public string FolderGuid { get; set; }
        public string Description { get; set; }
        public string RevisionNamingSchemeGuid { get; set; }
        public string LifeCycleDefinitionGuid { get; set; }
        public string ContentTypeGuid { get; set; }
        /// <summary>The released revisions, oldest first.</summary>
        public List<VaultItemRevision> Revisions { get; set; }
        public VaultItemRevision LatestRevision { get { return Revisions.LastOrDefault(); } }
        /// <summary>The tags assigned to the item (component types).</summary>
        public List<string> TagGuids { get; set; }

        public void SetGUID(string guid) { Guid = guid ?? string.Empty; }
        public void SetFolderGUID(string guid) { FolderGuid = guid ?? string.Empty; }
        public void SetHRID(string hrid) { Hrid = hrid ?? string.Empty; }
        public void SetDescription(string description) { Description = description ?? string.Empty; }
        public void SetRevisionNamingSchemeGUID(string guid) { RevisionNamingSchemeGuid = guid ?? string.Empty; }
        public void SetLifeCycleDefinitionGUID(string guid) { LifeCycleDefinitionGuid = guid ?? string.Empty; }
        public void SetContentTypeGUID(string guid) { ContentTypeGuid = guid ?? string.Empty; }

        internal VaultItem Copy()
        {
            var copy = (VaultItem)MemberwiseClone();
            // The copy keeps the scalar fields but starts with empty revision and tag lists. The
            // folder and revision copies, by contrast, carry their lists over.
            copy.Revisions = new List<VaultItemRevision>();
            copy.TagGuids = new List<string>();
            return copy;
        }
    }

    public class VaultItemRevision : IULB_ItemRevision
    {
        public VaultItemRevision()
        {
            Guid = ItemGuid = Hrid = RevisionId = FolderGuid = Description = Comment = LifeCycleStateGuid = ContentTypeGuid = string.Empty;
            Parameters = new List<RevisionParameter>();
            Links = new List<VaultItemRevisionLink>();
        }

        public string Guid { get; set; }
        public string ItemGuid { get; set; }
        public string Hrid { get; set; }
        public string RevisionId { get; set; }
        public string FolderGuid { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string LifeCycleStateGuid { get; set; }
        public string ContentTypeGuid { get; set; }
        public List<RevisionParameter> Parameters { get; set; }
        /// <summary>Links to the child revisions (a component's models and template).</summary>
        public List<VaultItemRevisionLink> Links { get; set; }
        /// <summary>What the release manager released: the symbol, footprint, simulation file or component template.</summary>
        public object Entity { get; set; }

        /// <summary>The value of the parameter with this name (ignoring case), or null.</summary>
        public string ParameterValue(string name)
        {
            var parameter = Parameters.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            return parameter != null ? parameter.Value : null;
        }

        public string GetGUID() { return Guid; }
        public string GetItemGUID() { return ItemGuid; }
        public void SetGUID(string guid) { Guid = guid ?? string.Empty; }
        public void SetFolderGUID(string guid) { FolderGuid = guid ?? string.Empty; }
        public void SetHRID(string hrid) { Hrid = hrid ?? string.Empty; }
        public string GetRevisionId() { return RevisionId; }
        public void SetDescription(string description) { Description = description ?? string.Empty; }
        public void SetComment(string comment) { Comment = comment ?? string.Empty; }
        public void SetLifeCycleStateGUID(string guid) { LifeCycleStateGuid = guid ?? string.Empty; }
        public void SetContentTypeGUID(string guid) { ContentTypeGuid = guid ?? string.Empty; }
        public void SetItemGUID(string guid) { ItemGuid = guid ?? string.Empty; }
        /// <summary>
        /// The interface method also takes a real value, which this stub drops. Only the name, the
        /// text value and the type GUID are stored, through SetParameter.
        /// </summary>
        public void SetParameterWithRealValue(string name, string value, string typeGuid, double realValue) { SetParameter(name, value, typeGuid); }
        public void SetParameter(string name, string value) { SetParameter(name, value, string.Empty); }

        internal void SetParameter(string name, string value, string typeGuid)
        {
            // Any parameter with the same name in any letter case is removed first. Setting
            // "Value" after "VALUE" therefore leaves one entry, named "Value", at the end of the
            // list.
            Parameters.RemoveAll(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            Parameters.Add(new RevisionParameter { RevisionGuid = Guid, Name = name, Value = value, TypeGuid = typeGuid });
        }

        internal VaultItemRevision Copy(List<VaultItemRevisionLink> links)
        {
            var copy = (VaultItemRevision)MemberwiseClone();
            copy.Parameters = Parameters.Select(i => new RevisionParameter { RevisionGuid = Guid, Name = i.Name, Value = i.Value, TypeGuid = i.TypeGuid }).ToList();
            // The links are taken from the argument, not from this revision's own Links. Each one
            // is copied member by member, so changes to the copy's links do not reach the passed
            // objects.
            copy.Links = links.Select(i => i.Copy()).ToList();
            return copy;
        }
    }

    public class RevisionParameter : IULB_ItemRevisionParameter
    {
        public string RevisionGuid { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string TypeGuid { get; set; }

        public string GetParameterValue() { return Value; }
        public string GetItemRevisionGUID() { return RevisionGuid; }
    }

    public class VaultItemRevisionLink : IULB_ItemRevisionLink
    {
        public string Guid { get; set; }
        public string ParentVaultGuid { get; set; }
        public string ChildVaultGuid { get; set; }
        public string ParentItemRevisionGuid { get; set; }
        public string ChildItemRevisionGuid { get; set; }
        /// <summary>A footprint link's JSON data, else null.</summary>
        public string Data { get; set; }

        public void SetGUID(string guid) { Guid = guid; }
        public void SetParentVaultGUID(string guid) { ParentVaultGuid = guid; }
        public void SetChildVaultGUID(string guid) { ChildVaultGuid = guid; }
        public void SetParentItemRevisionGUID(string guid) { ParentItemRevisionGuid = guid; }
        public void SetChildItemRevisionGUID(string guid) { ChildItemRevisionGuid = guid; }
        public void SetData(string data) { Data = data; }

        internal VaultItemRevisionLink Copy() { return (VaultItemRevisionLink)MemberwiseClone(); }
    }

    public class VaultItemTag : IULB_ItemTag
    {
        public string ItemGuid { get; set; }
        public string TagGuid { get; set; }

        public void SetItemGUID(string guid) { ItemGuid = guid; }
        public void SetTagGUID(string guid) { TagGuid = guid; }
    }

    /// <summary>Data folders released with a revision; the plug-in passes none.</summary>
    public class VaultDataFoldersList : List<object>, IULB_DataFoldersList
    {
    }

    public class ContentTypeLink : IULB_ContentTypeLink
    {
        public ContentTypeLink(string contentTypeGuid) { ContentTypeGuid = contentTypeGuid; }

        public string ContentTypeGuid { get; private set; }

        public string GetContentTypeGUID() { return ContentTypeGuid; }
    }

    public class LifeCycleDefinition : IULB_LifeCycleDefinition
    {
        public LifeCycleDefinition()
        {
            ContentTypeGuids = new List<string>();
            Stages = new List<LifeCycleStage>();
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        /// <summary>When true the definition serves only the content types in ContentTypeGuids, else all.</summary>
        public bool ControlPerContentType { get; set; }
        public List<string> ContentTypeGuids { get; set; }
        public List<LifeCycleStage> Stages { get; set; }

        /// <summary>The GUID of the state a new revision starts in, or null.</summary>
        public string InitialStateGuid
        {
            get
            {
                // States are searched stage by stage in list order, so if two states are marked
                // initial, the first one found wins. If none is marked, the result is null.
                var state = Stages.SelectMany(i => i.States).FirstOrDefault(i => i.IsInitialState);
                return state != null ? state.Guid : null;
            }
        }

        public string GetGUID() { return Guid; }
        public string GetHRID() { return Hrid; }
        public bool GetControlPerContentType() { return ControlPerContentType; }
        public int GetContentTypeLinkCount() { return ContentTypeGuids.Count; }
        /// <summary>
        /// Each call wraps the GUID in a new ContentTypeLink, so two calls for the same index give
        /// different objects with equal GUIDs.
        /// </summary>
        public IULB_ContentTypeLink GetContentTypeLink(int index) { return new ContentTypeLink(ContentTypeGuids[index]); }
        public int GetStageCount() { return Stages.Count; }
        public IULB_LifeCycleStage GetStage(int index) { return Stages[index]; }
    }

    public class LifeCycleStage : IULB_LifeCycleStage
    {
        public LifeCycleStage()
        {
            States = new List<LifeCycleState>();
        }

        public string Hrid { get; set; }
        public List<LifeCycleState> States { get; set; }

        public int GetStateCount() { return States.Count; }
        public IULB_LifeCycleState GetState(int index) { return States[index]; }
    }

    public class LifeCycleState : IULB_LifeCycleState
    {
        public string Guid { get; set; }
        public string Hrid { get; set; }
        public bool IsInitialState { get; set; }

        public bool GetIsInitialState() { return IsInitialState; }
        public string GetGUID() { return Guid; }
    }

    public class RevisionNamingScheme : IULB_RevisionNamingScheme
    {
        public RevisionNamingScheme()
        {
            ContentTypeGuids = new List<string>();
        }

        public string Guid { get; set; }
        public string Hrid { get; set; }
        /// <summary>When true the scheme serves only the content types in ContentTypeGuids, else all.</summary>
        public bool ControlPerContentType { get; set; }
        public List<string> ContentTypeGuids { get; set; }
        /// <summary>The revision id of an item's first revision.</summary>
        public string InitialRevisionId { get; set; }

        public string GetGUID() { return Guid; }
        public bool GetControlPerContentType() { return ControlPerContentType; }
        public int GetContentTypeLinkCount() { return ContentTypeGuids.Count; }
        public IULB_ContentTypeLink GetContentTypeLink(int index) { return new ContentTypeLink(ContentTypeGuids[index]); }
    }

    /// <summary>A vault operation the current user may be allowed (see Vault.DeniedOperations).</summary>
    public class VaultOperation : IULB_Operation
    {
        internal Vault Vault;

        public string Guid { get; set; }
        public string Hrid { get; set; }

        public string GetGUID() { return Guid; }
        /// <summary>
        /// As with folders, this gives true when no vault is attached and otherwise the vault's
        /// answer for this GUID. The answer is the same for create and update.
        /// </summary>
        public bool GetCanCreate() { return Vault == null || Vault.IsOperationAllowed(Guid); }
        public bool GetCanUpdate() { return Vault == null || Vault.IsOperationAllowed(Guid); }
    }

    public class VaultUserDetails : IEDMS_UserDetails
    {
        public VaultUserDetails(string organizationGuid) { OrganizationGuid = organizationGuid; }

        public string OrganizationGuid { get; private set; }

        public string GetOrganizationGUID() { return OrganizationGuid; }
    }
}

// Stand-in for the component vault's item work: adding items, releasing revisions and assigning
// tags in scripts of atomic groups (each run as a whole or not at all), the search of revision
// parameters, item ID generation from naming templates, and the release of models and templates.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DXP;

namespace HostStandIn
{
    public partial class Vault
    {
        public const string OperationAddItems = "AddALU_Items";
        public const string OperationReleaseItemRevisions = "ReleaseALU_ItemRevisions";
        public const string OperationAssignItemTags = "AddALU_ItemTags";

        /// <summary>Release kinds of the release manager and the content type each releases, with the entity it takes.</summary>
        private static readonly Dictionary<string, KeyValuePair<string, Type>> ReleaseKinds = new Dictionary<string, KeyValuePair<string, Type>>(StringComparer.OrdinalIgnoreCase)
        {
            { "SCHLIB", new KeyValuePair<string, Type>(ContentTypeSymbol, typeof(SCH.ISch_Component)) },
            { "PCBLIB", new KeyValuePair<string, Type>(ContentTypeFootprint, typeof(PCB.IPCB_LibComponent)) },
            { "SIMMODEL", new KeyValuePair<string, Type>(ContentTypeSimulationModel, typeof(SCH.ISimImplementationFile)) },
            { "CMPT", new KeyValuePair<string, Type>(ContentTypeComponentTemplate, typeof(ComponentLib.IComponentTemplate)) }
        };

        /// <summary>The last number handed out per naming template.</summary>
        private readonly Dictionary<string, int> lastItemNumbers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The item with this HRID (ignoring case), or null.</summary>
        public VaultItem FindItem(string hrid)
        {
            return string.IsNullOrEmpty(hrid) ? null : Items.FirstOrDefault(i => IgnoreCase.Equals(i.Hrid, hrid));
        }

        public VaultItem FindItemByGuid(string guid)
        {
            return string.IsNullOrEmpty(guid) ? null : Items.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, guid));
        }

        public VaultItemRevision FindRevision(string revisionGuid)
        {
            return string.IsNullOrEmpty(revisionGuid) ? null : Items.SelectMany(i => i.Revisions).FirstOrDefault(i => IgnoreCase.Equals(i.Guid, revisionGuid));
        }

        /// <summary>
        /// Hands out count new item IDs for a naming template whose number field is written as zeros
        /// in braces: "SYM-001-{0000}" gives SYM-001-0001, SYM-001-0002, ... Numbers go on from the
        /// last one handed out for the template and skip IDs that items already have. A template
        /// without a number field gives empty IDs.
        /// </summary>
        public List<string> GenerateItemHrids(string namingTemplate, int count)
        {
            var result = new List<string>();
            var field = Regex.Match(namingTemplate ?? string.Empty, @"\{(0+)\}");
            int number;
            lastItemNumbers.TryGetValue(namingTemplate ?? string.Empty, out number);
            for (var index = 0; index < count; index++)
            {
                if (!field.Success)
                {
                    result.Add(string.Empty);
                    continue;
                }
                string hrid;
                do
                {
                    number++;
                    hrid = namingTemplate.Substring(0, field.Index) + number.ToString(field.Groups[1].Value) + namingTemplate.Substring(field.Index + field.Length);
                } while (FindItem(hrid) != null);
                result.Add(hrid);
            }
            if (field.Success)
                lastItemNumbers[namingTemplate] = number;
            return result;
        }

        public IEDMS_Script CreateScript() { return new VaultScript(); }
        public IULB_Item CreateItem() { return new VaultItem(); }
        public IULB_ItemRevision CreateItemRevision() { return new VaultItemRevision(); }
        public IULB_ItemRevisionLink CreateItemRevisionLink() { return new VaultItemRevisionLink(); }
        public IULB_ItemTag CreateItemTag() { return new VaultItemTag(); }
        public IULB_DataFoldersList CreateDataFoldersList() { return new VaultDataFoldersList(); }

        public IEDM_AsyncScriptResult ExecuteScript(string name, IEDMS_Script script, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var vaultScript = script as VaultScript;
            return Complete(Run(vaultScript != null ? vaultScript.Groups : new List<List<VaultScript.Command>>()), callback);
        }

        /// <summary>
        /// Finds revision parameters by a "|"-separated list of Name=Value conditions, any of which
        /// may match; names and values ignore case and the value * matches any value. Besides the
        /// released parameters a revision has HRID (its item's), FolderFullPath, FolderGUID, Comment
        /// and Description.
        /// </summary>
        public IULB_ParametersResult GetItemRevisionParameters(string expression, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            var conditions = SplitList(expression).Select(i => i.Split(new[] { '=' }, 2)).ToList();
            if (conditions.Any(i => i.Length != 2 || string.IsNullOrWhiteSpace(i[0])))
                return Complete(new AsyncResult(string.Format("Invalid search expression '{0}'.", expression)), callback);

            var found = new List<RevisionParameter>();
            foreach (var item in Items)
            {
                foreach (var revision in item.Revisions)
                {
                    var parameters = GetSearchParameters(item, revision);
                    found.AddRange(parameters.Where(parameter => conditions.Any(condition => IgnoreCase.Equals(condition[0].Trim(), parameter.Name) &&
                        (condition[1] == "*" || IgnoreCase.Equals(condition[1], parameter.Value)))));
                }
            }
            return Complete(new AsyncResult(null, found), callback);
        }

        public IULB_ItemRevisionsResult GetItemRevisionsByGUID(string guids, TEDMS_VaultFlagSet flags, IEDM_AsyncCallback callback, object context)
        {
            return Complete(new AsyncResult(null, SplitList(guids).Select(FindRevision).Where(i => i != null)), callback);
        }

        /// <summary>
        /// Releases each entity as a new item with its first revision, all in one atomic group, and
        /// returns the commands' results ("AddALU_Items" with the item GUID,
        /// "ReleaseALU_ItemRevisions" with the revision GUID).
        /// </summary>
        public bool ReleaseEntities(IInterfaceList entities, string entityKind, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, out IInterfaceList results)
        {
            KeyValuePair<string, Type> kind;
            if (!ReleaseKinds.TryGetValue(entityKind ?? string.Empty, out kind))
            {
                results = new InterfaceList { new CommandResult(OperationAddItems, string.Empty, false, string.Format("Unknown release kind '{0}'.", entityKind)) };
                return false;
            }

            var lifeCycleDefinition = LifeCycleDefinitions.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, lifeCycleDefinitionGuid));
            var revisionNamingScheme = RevisionNamingSchemes.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, revisionNamingSchemeGuid));
            var group = new List<VaultScript.Command>();
            foreach (var entity in ToList(entities).Select(i => i as ReleaseEntityData))
            {
                if (entity == null)
                    continue;
                var item = new VaultItem
                {
                    Guid = string.IsNullOrEmpty(entity.ItemGuid) ? NewGuid() : entity.ItemGuid,
                    Hrid = entity.ItemHrid ?? string.Empty,
                    FolderGuid = entity.FolderGuid ?? string.Empty,
                    Description = entity.Description ?? string.Empty,
                    ContentTypeGuid = kind.Key,
                    LifeCycleDefinitionGuid = lifeCycleDefinitionGuid ?? string.Empty,
                    RevisionNamingSchemeGuid = revisionNamingSchemeGuid ?? string.Empty
                };
                var revision = new VaultItemRevision
                {
                    Guid = entity.Guid ?? string.Empty,
                    ItemGuid = item.Guid,
                    RevisionId = revisionNamingScheme != null ? revisionNamingScheme.InitialRevisionId : string.Empty,
                    FolderGuid = item.FolderGuid,
                    Description = item.Description,
                    Comment = entity.Comment ?? string.Empty,
                    LifeCycleStateGuid = lifeCycleDefinition != null ? lifeCycleDefinition.InitialStateGuid : string.Empty,
                    ContentTypeGuid = kind.Key,
                    Entity = kind.Value.IsInstanceOfType(entity.Entity) ? entity.Entity : null
                };
                revision.Hrid = item.Hrid + "-" + revision.RevisionId;
                foreach (var parameter in entity.Parameters)
                    revision.SetParameter(parameter.Key, parameter.Value);

                group.Add(new VaultScript.Command(OperationAddItems, item.Guid) { Item = item });
                group.Add(new VaultScript.Command(OperationReleaseItemRevisions, revision.Guid) { Revision = revision, Links = new List<VaultItemRevisionLink>() });
            }

            var result = Run(new List<List<VaultScript.Command>> { group });
            results = new InterfaceList(result.Groups.SelectMany(i => i.Commands));
            return result.Success;
        }

        /// <summary>Runs each group's commands in order; the first failing command undoes its group's
        /// earlier ones and the group's later ones are not run.</summary>
        private ScriptResult Run(List<List<VaultScript.Command>> groups)
        {
            var result = new ScriptResult();
            foreach (var group in groups)
            {
                var groupResult = new AtomicGroupResult();
                var undoList = new List<Action>();
                var failed = false;
                foreach (var command in group)
                {
                    var error = failed ? string.Empty : RunCommand(command, undoList);
                    groupResult.Commands.Add(new CommandResult(command.Operation, command.RecordGuid, error == null, error));
                    if (error != null && !failed)
                    {
                        failed = true;
                        undoList.Reverse();
                        undoList.ForEach(i => i());
                    }
                }
                result.Groups.Add(groupResult);
            }
            return result;
        }

        private string RunCommand(VaultScript.Command command, List<Action> undoList)
        {
            if (command.Item != null)
                return AddItem(command.Item, undoList);
            if (command.Revision != null)
                return ReleaseRevision(command.Revision, command.Links, undoList);
            if (command.ItemTag != null)
                return AssignItemTag(command.ItemTag, undoList);
            return "Invalid script command.";
        }

        private string AddItem(VaultItem item, List<Action> undoList)
        {
            if (string.IsNullOrEmpty(item.Guid) || FindItemByGuid(item.Guid) != null)
                return string.Format("Invalid or duplicate item GUID '{0}'.", item.Guid);
            if (string.IsNullOrWhiteSpace(item.Hrid))
                return "Item ID is empty.";
            if (FindItem(item.Hrid) != null)
                return string.Format("Item '{0}' already exists.", item.Hrid);
            var error = CheckTargetFolder(item.FolderGuid);
            if (error != null)
                return error;
            if (!ContentTypes.ContainsKey(item.ContentTypeGuid))
                return string.Format("Unknown content type '{0}'.", item.ContentTypeGuid);
            var lifeCycleDefinition = LifeCycleDefinitions.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, item.LifeCycleDefinitionGuid));
            if (lifeCycleDefinition == null || (lifeCycleDefinition.ControlPerContentType && !lifeCycleDefinition.ContentTypeGuids.Contains(item.ContentTypeGuid, IgnoreCase)))
                return string.Format("Life cycle definition '{0}' not found for the item's content type.", item.LifeCycleDefinitionGuid);
            var revisionNamingScheme = RevisionNamingSchemes.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, item.RevisionNamingSchemeGuid));
            if (revisionNamingScheme == null || (revisionNamingScheme.ControlPerContentType && !revisionNamingScheme.ContentTypeGuids.Contains(item.ContentTypeGuid, IgnoreCase)))
                return string.Format("Revision naming scheme '{0}' not found for the item's content type.", item.RevisionNamingSchemeGuid);

            var stored = item.Copy();
            Items.Add(stored);
            undoList.Add(() => Items.Remove(stored));
            return null;
        }

        private string ReleaseRevision(VaultItemRevision revision, List<VaultItemRevisionLink> links, List<Action> undoList)
        {
            if (string.IsNullOrEmpty(revision.Guid) || FindRevision(revision.Guid) != null)
                return string.Format("Invalid or duplicate item revision GUID '{0}'.", revision.Guid);
            var item = FindItemByGuid(revision.ItemGuid);
            if (item == null)
                return string.Format("Item '{0}' not found.", revision.ItemGuid);
            if (string.IsNullOrEmpty(revision.RevisionId) || string.IsNullOrWhiteSpace(revision.Hrid))
                return string.Format("Revision of item '{0}' has no revision id.", item.Hrid);
            if (item.Revisions.Any(i => IgnoreCase.Equals(i.RevisionId, revision.RevisionId)))
                return string.Format("Revision '{0}' of item '{1}' already exists.", revision.RevisionId, item.Hrid);
            var error = CheckTargetFolder(revision.FolderGuid);
            if (error != null)
                return error;
            var lifeCycleDefinition = LifeCycleDefinitions.FirstOrDefault(i => IgnoreCase.Equals(i.Guid, item.LifeCycleDefinitionGuid));
            if (lifeCycleDefinition == null || !lifeCycleDefinition.Stages.SelectMany(i => i.States).Any(i => IgnoreCase.Equals(i.Guid, revision.LifeCycleStateGuid)))
                return string.Format("Life cycle state '{0}' not found in the item's life cycle definition.", revision.LifeCycleStateGuid);
            if (revision.Entity == null && ReleaseKinds.Values.Any(i => IgnoreCase.Equals(i.Key, item.ContentTypeGuid)))
                return string.Format("Nothing to release for item '{0}'.", item.Hrid);
            foreach (var link in links)
            {
                if (!IgnoreCase.Equals(link.ParentItemRevisionGuid, revision.Guid))
                    return string.Format("Link '{0}' does not start at the released revision.", link.Guid);
                if (FindRevision(link.ChildItemRevisionGuid) == null)
                    return string.Format("Linked item revision '{0}' not found.", link.ChildItemRevisionGuid);
            }

            var stored = revision.Copy(links);
            item.Revisions.Add(stored);
            undoList.Add(() => item.Revisions.Remove(stored));
            return null;
        }

        private string AssignItemTag(VaultItemTag itemTag, List<Action> undoList)
        {
            var item = FindItemByGuid(itemTag.ItemGuid);
            if (item == null)
                return string.Format("Item '{0}' not found.", itemTag.ItemGuid);
            if (FindTagByGuid(itemTag.TagGuid) == null)
                return string.Format("Tag '{0}' not found.", itemTag.TagGuid);
            if (!item.TagGuids.Contains(itemTag.TagGuid, IgnoreCase))
            {
                item.TagGuids.Add(itemTag.TagGuid);
                undoList.Add(() => item.TagGuids.Remove(itemTag.TagGuid));
            }
            return null;
        }

        private string CheckTargetFolder(string folderGuid)
        {
            if (FindFolderByGuid(folderGuid) == null)
                return string.Format("Folder '{0}' not found.", folderGuid);
            if (!CanModifyFolder(folderGuid))
                return string.Format("Access denied to folder '{0}'.", GetFolderPath(folderGuid));
            return null;
        }

        private IEnumerable<RevisionParameter> GetSearchParameters(VaultItem item, VaultItemRevision revision)
        {
            var system = new Dictionary<string, string>
            {
                { "HRID", item.Hrid },
                { "FolderFullPath", GetFolderPath(revision.FolderGuid) },
                { "FolderGUID", revision.FolderGuid },
                { "Comment", revision.Comment },
                { "Description", revision.Description }
            };
            return system.Select(i => new RevisionParameter { RevisionGuid = revision.Guid, Name = i.Key, Value = i.Value })
                .Concat(revision.Parameters);
        }
    }

    /// <summary>A vault script: atomic groups of commands that ExecuteScript runs.</summary>
    public class VaultScript : IEDMS_Script
    {
        public class Command
        {
            public Command(string operation, string recordGuid)
            {
                Operation = operation;
                RecordGuid = recordGuid;
            }

            public string Operation { get; private set; }
            public string RecordGuid { get; private set; }
            public VaultItem Item { get; set; }
            public VaultItemRevision Revision { get; set; }
            public List<VaultItemRevisionLink> Links { get; set; }
            public VaultItemTag ItemTag { get; set; }
        }

        public VaultScript()
        {
            Groups = new List<List<Command>>();
        }

        public List<List<Command>> Groups { get; private set; }

        public void StartAtomicGroup(string name)
        {
            Groups.Add(new List<Command>());
        }

        public void AddItem(IULB_Item item, IULB_ItemRevision revision)
        {
            var vaultItem = item as VaultItem ?? new VaultItem();
            Add(new Command(Vault.OperationAddItems, vaultItem.Guid) { Item = vaultItem });
        }

        public void ReleaseItemRevision(IULB_ItemRevision revision, IInterfaceList links, IULB_DataFoldersList dataFolders, string comment)
        {
            var vaultRevision = revision as VaultItemRevision ?? new VaultItemRevision();
            var linkList = new List<VaultItemRevisionLink>();
            for (var index = 0; links != null && index < links.GetCount(); index++)
                linkList.Add(links.Get(index) as VaultItemRevisionLink ?? new VaultItemRevisionLink());
            Add(new Command(Vault.OperationReleaseItemRevisions, vaultRevision.Guid) { Revision = vaultRevision, Links = linkList });
        }

        public void AssignItemTags(IInterfaceList itemTags)
        {
            for (var index = 0; itemTags != null && index < itemTags.GetCount(); index++)
            {
                var itemTag = itemTags.Get(index) as VaultItemTag ?? new VaultItemTag();
                Add(new Command(Vault.OperationAssignItemTags, itemTag.ItemGuid) { ItemTag = itemTag });
            }
        }

        private void Add(Command command)
        {
            if (!Groups.Any())
                Groups.Add(new List<Command>());
            Groups.Last().Add(command);
        }
    }
}

// Stand-in for the host's design-data server ("EDesignData"): item ID generation and revision ids,
// the release manager that releases models and component templates into the vault, and the vault
// browse dialogs (folders, component types).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DXP;

namespace HostStandIn
{
    /// <summary>The "EDesignData" server module; it works on the signed-in vault (Host.Vault).</summary>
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

        public void SetInitialRevisionId(IULB_ItemRevision revision, IULB_RevisionNamingScheme revisionNamingScheme)
        {
            var vaultRevision = revision as VaultItemRevision;
            var scheme = revisionNamingScheme as RevisionNamingScheme;
            if (vaultRevision != null && scheme != null)
                vaultRevision.RevisionId = scheme.InitialRevisionId;
        }

        /// <summary>Adds count item IDs to output (an ADStrings); see Vault.GenerateItemHrids.</summary>
        public void GenerateItemHRIDList(string vaultGuid, string namingScheme, int count, IStrings output)
        {
            var vault = Host.Vault;
            var strings = output as ADStrings;
            if (vault == null || strings == null || !string.Equals(vault.Guid, vaultGuid, StringComparison.OrdinalIgnoreCase))
                return;
            foreach (var hrid in vault.GenerateItemHrids(namingScheme, count))
                strings.Add(hrid);
        }
    }

    /// <summary>What the release manager releases: one model or template with its item and revision.</summary>
    public class ReleaseEntityData : IEDM_ReleaseEntityData
    {
        public ReleaseEntityData()
        {
            Parameters = new List<KeyValuePair<string, string>>();
        }

        /// <summary>The revision GUID.</summary>
        public string Guid { get; set; }
        /// <summary>Empty: the release makes a new item GUID.</summary>
        public string ItemGuid { get; set; }
        public string ItemHrid { get; set; }
        public string FolderGuid { get; set; }
        public string Comment { get; set; }
        public string Description { get; set; }
        public object Entity { get; set; }
        public List<KeyValuePair<string, string>> Parameters { get; private set; }

        public void SetGUID(string guid) { Guid = guid; }
        public string GetGUID() { return Guid; }
        public void SetItemGUID(string guid) { ItemGuid = guid; }
        public string GetItemGUID() { return ItemGuid ?? string.Empty; }
        public void SetItemHRID(string hrid) { ItemHrid = hrid; }
        public void SetFolderGUID(string guid) { FolderGuid = guid; }
        public void SetComment(string comment) { Comment = comment; }
        public void SetDescription(string description) { Description = description; }
        public void SetEntity(object entity) { Entity = entity; }
        public void SetParameter(string name, string value) { Parameters.Add(new KeyValuePair<string, string>(name, value)); }
    }

    public class ReleaseManager : IEDesignData_ReleaseManager
    {
        /// <summary>What ShowInVaultExplorer was last asked to open.</summary>
        public string ShownVaultGuid { get; private set; }
        public string ShownFolderGuid { get; private set; }
        public string ShownItemGuid { get; private set; }
        public string ShownItemRevisionGuid { get; private set; }

        /// <summary>
        /// Only records the four GUIDs in the Shown properties and opens no window, unlike the
        /// host, which shows the given record in its vault explorer.
        /// </summary>
        public void ShowInVaultExplorer(string vaultGuid, string folderGuid, string itemGuid, string itemRevisionGuid)
        {
            ShownVaultGuid = vaultGuid;
            ShownFolderGuid = folderGuid;
            ShownItemGuid = itemGuid;
            ShownItemRevisionGuid = itemRevisionGuid;
        }

        public IEDM_ReleaseEntityData CreateReleaseEntityData()
        {
            return new ReleaseEntityData();
        }

        /// <summary>Releases the entities (kind SCHLIB, PCBLIB, SIMMODEL or CMPT) as a whole or not at all; see Vault.ReleaseEntities.</summary>
        public bool ReleaseEntityList(IEDMS_Vault vault, IInterfaceList entities, string entityKind, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, out IInterfaceList results)
        {
            var standInVault = vault as Vault;
            if (standInVault == null)
            {
                results = null;
                return false;
            }
            return standInVault.ReleaseEntities(entities, entityKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid, out results);
        }
    }

    public class VaultGUIActions : IEDesignData_GUIActions
    {
        /// <summary>When set, answers BrowseFolders without showing the dialog: it returns the chosen
        /// folder's path (e.g. "Components\Resistors"), or null for Cancel.</summary>
        public static Func<string> BrowseFoldersAnswer;

        /// <summary>When set, answers BrowseComponentType without showing the dialog: it returns the
        /// chosen component type's path (e.g. "Capacitor\Ceramic"), or null for Cancel.</summary>
        public static Func<string> BrowseComponentTypeAnswer;

        public bool BrowseComponentType(IEDMS_Vault vault, string initialTagGuid, ref string selectedTagGuid)
        {
            var standInVault = vault as Vault;
            if (standInVault == null)
                return false;

            string guid;
            if (BrowseComponentTypeAnswer != null)
            {
                var tag = standInVault.FindComponentType(BrowseComponentTypeAnswer());
                guid = tag != null ? tag.Guid : null;
            }
            else
            {
                var tags = standInVault.Tags.Where(i => string.Equals(i.TagFamilyGuid, Vault.ComponentTypeTagFamilyGuid, StringComparison.OrdinalIgnoreCase));
                guid = VaultBrowseDialog.Show("Choose Component Type", tags.Select(i => new[] { i.Guid, i.ParentTagGuid, i.Hrid }), initialTagGuid);
            }
            if (guid == null)
                return false;
            selectedTagGuid = guid;
            return true;
        }

        public bool BrowseFolders(IEDMS_Vault vault, string caption, string initialFolderGuid, object filter,
            ref IULB_Folder selectedFolder, ref string selectedPath, string options)
        {
            var standInVault = vault as Vault;
            if (standInVault == null)
                return false;

            string guid;
            if (BrowseFoldersAnswer != null)
            {
                var folder = standInVault.FindFolder(BrowseFoldersAnswer());
                guid = folder != null ? folder.Guid : null;
            }
            else
            {
                var title = string.IsNullOrEmpty(caption) ? "Choose Folder" : caption;
                guid = VaultBrowseDialog.Show(title, standInVault.Folders.Select(i => new[] { i.Guid, i.ParentFolderGuid, i.Hrid }), initialFolderGuid);
            }
            if (guid == null)
                return false;
            selectedFolder = standInVault.FindFolderByGuid(guid).Copy();
            selectedPath = standInVault.GetFolderPath(guid);
            return true;
        }
    }

    /// <summary>A modal tree of vault records with OK and Cancel.</summary>
    internal static class VaultBrowseDialog
    {
        /// <summary>entries: key, parent key (empty at the top), text. Returns the chosen key, or null when cancelled.</summary>
        public static string Show(string title, IEnumerable<string[]> entries, string initialKey)
        {
            using (var form = new Form())
            {
                form.Text = title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(400, 450);
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;

                var tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Sorted = true };
                var entryList = entries.ToList();
                var nodes = entryList.ToDictionary(i => i[0], i => new TreeNode(i[2]) { Tag = i[0] }, StringComparer.OrdinalIgnoreCase);
                foreach (var entry in entryList)
                {
                    TreeNode parent;
                    (nodes.TryGetValue(entry[1] ?? string.Empty, out parent) ? parent.Nodes : tree.Nodes).Add(nodes[entry[0]]);
                }

                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(tree);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                string chosen = null;
                tree.AfterSelect += (sender, e) =>
                {
                    chosen = (string)e.Node.Tag;
                    ok.Enabled = true;
                };
                tree.NodeMouseDoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                TreeNode initial;
                if (!string.IsNullOrEmpty(initialKey) && nodes.TryGetValue(initialKey, out initial))
                    tree.SelectedNode = initial;
                ok.Enabled = chosen != null;

                return form.ShowDialog() == DialogResult.OK ? chosen : null;
            }
        }
    }
}

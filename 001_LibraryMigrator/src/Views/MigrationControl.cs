/*
 * Drives a step-by-step library migration wizard. The constructor refuses to build the control
 * unless a vault session and its search-template and settings services are available. It records
 * that vault's identity, enables only the first wizard step and starts the SCH, PCB and SIM
 * servers. Initialize must then be called to fill the library selection grid, create the check-box
 * column managers and add the preview tree columns. When Initialize gets a library GUID, only that
 * library is listed and the wizard jumps straight to the configuration step.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Altium.Controls;

using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using LibraryMigrator.Classes;

#endregion

namespace LibraryMigrator.Views
{
    public partial class MigrationControl : XtraUserControl
    {
        #region Constants

        private const string CParamNameReportVisibleColumnList = "ReportVisibleColumnList";
        /// <summary>
        /// The {0} placeholder is filled with a per-folder key, so each folder can store its own
        /// list of visible columns.
        /// </summary>
        private const string CFmtParamNameFolderVisibleColumnList = "FolderVisibleColumnList_{0}";

        private const string CColumnNameComponentHolder = "D3361067-7D34-4BDB-8391-E8B3B47B845F";
        private const string CColumnNameSymbolName = "SymbolName";

        private const string CComponentTemplateUsageDoNotCreate = "Do not create";
        private const string CComponentTemplateUsageCreateNew   = "Create new";
        private const string CComponentTemplateUsageSameAs      = "Same as ";

        private const int ImageIndexComponentLibrary = 0;

        private const int ImageIndexSymbol     = 0;
        private const int ImageIndexFootprint  = 1;
        private const int ImageIndexSimulation = 2;

        /// <summary>
        /// Indexes in each image group start at 0 and repeat across groups, so a value only has
        /// meaning together with the group it belongs to.
        /// </summary>
        private const int ImageIndexStateNone    = 0;
        private const int ImageIndexStateError   = 1;
        private const int ImageIndexStateWarning = 2;

        private const int ImageIndexContentTypeComponent = 0;
        private const int ImageIndexContentTypeModel     = 1;

        private const int ImageIndexModelStatusPresent = 0;
        private const int ImageIndexModelStatusAbsent  = 1;

        #endregion

        #region Events

        public event EventHandler Closing;

        #endregion

        #region Properties

        private SCH.ISupplier Supplier { get; set; }

        #endregion

        #region Fields

        private readonly List<string> libraryFileExtensions = new List<string>
        {
            ".IntLib",
            ".SchLib",
            ".PcbLib",
            ".DBLib",
            ".SVNDBLib"
        };

        private readonly string[] forbiddenManufacturerParameterNameList = new string[]
        {
            "ID",
            "NAME"
        };

        /// <summary>
        /// Both "COMPONENT TYPE" and "COMPONENTTYPE" are listed because each spelling is stored as
        /// a separate entry.
        /// </summary>
        private readonly string[] forbiddenManufacturerParameterNameMaskList = new string[]
        {
            "COMMENT",     
            "DESCRIPTION", 
            "COMPONENT NAME",
            "COMPONENT TYPE",
            "COMPONENTTYPE",
            "VALUE",
            "TOLERANCE",
            "CASE", //case
            "PACKAGE", //package
            "DESIGNATOR", //designator
            "PIN COUNT", //pincount
            "TYPE", //type
            "VOLTAGE", //voltage
            "POWER", //power
            "HEIGHT", //height
            "WIDTH", //width
            "WEIGHT", //weight
            "AUTHOR", //author
            "NOTE" //note
        };

        /// <summary>
        /// These are BindingLists so that the bound grids pick up added, removed and cleared items
        /// without being rebound.
        /// </summary>
        private readonly BindingList<SelectLibraryBinding> selectLibraryBindingList = new BindingList<SelectLibraryBinding>();
        private readonly BindingList<MigrateLibraryBinding> migrateLibraryBindingList = new BindingList<MigrateLibraryBinding>();

        /// <summary>
        /// Both managers stay null until Initialize creates them.
        /// </summary>
        private CheckBoxColumnManager checkBoxManagerSourceLibraries;
        private CheckBoxColumnManager checkBoxManagerParameterMapping;

        /// <summary>
        /// Set once in the constructor from the vault that was current at that moment.
        /// CheckLoginToVault compares the live session against these values.
        /// </summary>
        private string initialVaultGuid = String.Empty;
        private string initialVaultHrid = String.Empty;

        private Dictionary<string, List<VaultComponentHolder>> migrateComponentGroups =
            new Dictionary<string, List<VaultComponentHolder>>();

        private Migrator migrator;
        private VaultSettingsStorage vaultSettingsStorage;

        /// <summary>
        /// True when Initialize received a non-empty library GUID, which restricts the wizard to
        /// that single library.
        /// </summary>
        private bool isPersonalLibraryMigration;
        private bool isConfigureMigrationSettingsLoading;
        private bool isMigrateCompleted;

        private List<ReportData> reportDataList = new List<ReportData>();

        private List<LibraryModel> asyncLoadModelVaultDataList = new List<LibraryModel>();

        private System.Drawing.Font modifiedParameterMappingFont;
        #endregion

        private string showInVaultExplorerFolderGuid = String.Empty; // для работы кнопки "Show in Vault Explorer"

        private bool isLoadingComponentList;
        private bool isLoadingComponentModelList;

        private TreeListColumn colPreviewFolderName;
        private TreeListColumn colPreviewStateImage;
        private TreeListColumn colPreviewComponentGroup;
        private TreeListColumn colFolderStructurePreviewFolderName;
        private TreeListColumn colFolderStructurePreviewComponentCount;

        public MigrationControl()
        {
            InitializeComponent();

            // This runs first so the control fails to construct at all when no session exists,
            // before any vault identity or settings are read.
            var vault = Helper.GetCurrentVault();

            if (vault == null || Helper.GetCurrentSearchTemplatesService() == null
                              || Helper.GetCurrentSettingsService() == null)
            {
                throw new Exception("Please login to Altium Vault first (version Altium Vault 2.6 or above)");
            }

            initialVaultGuid = vault.GetVaultGUID();
            initialVaultHrid = vault.GetHRID();

            vaultSettingsStorage = new VaultSettingsStorage();

            // Only the first step can be entered at the start, and the later steps stay disabled
            // until the wizard unlocks them.
            bvtiSelectLibraries.Enabled = true;
            bvtiConfigureMigration.Enabled = false;
            bvtiPreview.Enabled = false;
            bvtiMigration.Enabled = false;
            bvtiReport.Enabled = false;

            bvcMain.SelectedTab = bvtiSelectLibraries;

            gcReport.DataSource = reportDataList;

            Supplier = GetMigratePCLSupplier();

            LoadParameterTypeList();

            // Start Servers
            DXP.GlobalVars.Client.StartServer("SCH");
            DXP.GlobalVars.Client.StartServer("PCB");
            DXP.GlobalVars.Client.StartServer("SIM");
        }

        public void Initialize(string importLibraryGuid)
        {
            // A null or empty GUID means normal mode, where every registered library is offered.
            isPersonalLibraryMigration = !string.IsNullOrEmpty(importLibraryGuid);

            var libraryList = LoadRegisteredLibraryList();

            selectLibraryBindingList.Clear();

            foreach (var library in libraryList)
            {
                // GUIDs are compared case-insensitively. In personal mode every library except the
                // matching one is skipped.
                if (isPersonalLibraryMigration && !string.Equals(importLibraryGuid, library.Guid, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var selectLibraryBinding = new SelectLibraryBinding
                {
                    Library = library,
                    IsImport = library.Activated,
                    LibraryName = library.Name
                };

                selectLibraryBindingList.Add(selectLibraryBinding);
            }

            // An empty list is only an error in personal mode, where it means the requested GUID
            // matched no registered library. In normal mode an empty grid is allowed.
            if (isPersonalLibraryMigration && !selectLibraryBindingList.Any())
            {
                throw new Exception("Library not found");
            }

            gcSelectLibraries.DataSource = selectLibraryBindingList;

            // The source-library manager gets no veto handler, so any row can be toggled. The
            // parameter-mapping manager consults CanChangeCellValueHandler before each change.
            checkBoxManagerSourceLibraries = new CheckBoxColumnManager(gvSelectLibraries, colImport, cbSourceLibrariesCheckAll, null);
            checkBoxManagerParameterMapping = new CheckBoxColumnManager(gvParameterMapping, colIsImport, cbParameterMappingCheckAll, CanChangeCellValueHandler);

            // The tree columns must exist before the button state is updated and before any step
            // that fills the trees.
            InitializePreviewTree();
            InitializeFolderStructurePreviewTree();
            UpdateGoToConfigureMigrationButtonState();

            // A personal migration cannot go back to library selection, so the back button is
            // hidden and the wizard advances immediately.
            if (isPersonalLibraryMigration)
            {
                btnBackToSelectLibraries.Visible = false;
                GoToConfigureMigration();
            }
        }

        private bool CheckLoginToVault()
        {
            return Helper.CheckLoginToVault(initialVaultGuid, initialVaultHrid);
        }

        /// <summary>
        /// Returns true, allowing the change, unless the row is a system mapping. A missing mapping
        /// list or a row handle outside the list also returns true. For example, with 3 mappings
        /// the handles -1 and 3 both fall through to true, while handle 1 is refused only when
        /// mapping 1 has IsSystem set.
        /// </summary>
        private bool CanChangeCellValueHandler(CellValueChangedEventArgs cellValueChanged)
        {
            var parameterMappingList = GetSelectedParameterMappingList();

            if (parameterMappingList == null)
            {
                return true;
            }

            var rowIndex = cellValueChanged.RowHandle;

            // The grid uses negative handles for non-data rows, so those handles must not be used
            // as list indexes.
            if (rowIndex < 0 || rowIndex > parameterMappingList.Count() - 1)
            {
                return true;
            }

            return !parameterMappingList[rowIndex].IsSystem;
        }

        /// <summary>
        /// Returns the HRID captured at construction, not one read from the current session.
        /// </summary>
        public string GetVaultName()
        {
            return initialVaultHrid;
        }

        #region Preview Tree

        /// <summary>
        /// Adds three unbound columns: a read-only folder name at position 0, a fixed 20-pixel
        /// picture column for state images at position 1, and a hidden column that holds the
        /// component group for each node.
        /// </summary>
        private void InitializePreviewTree()
        {
            colPreviewFolderName = tlPreview.Columns.Add();
            colPreviewFolderName.VisibleIndex = 0;
            colPreviewFolderName.OptionsColumn.AllowEdit = false;
            colPreviewFolderName.OptionsColumn.AllowFocus = false;

            colPreviewStateImage = tlPreview.Columns.Add();
            colPreviewStateImage.ColumnEdit = tlPreview.RepositoryItems.Add("PictureEdit");
            colPreviewStateImage.VisibleIndex = 1;
            colPreviewStateImage.Width = 20;
            colPreviewStateImage.OptionsColumn.AllowEdit = false;
            colPreviewStateImage.OptionsColumn.AllowFocus = false;
            colPreviewStateImage.OptionsColumn.FixedWidth = true;

            colPreviewComponentGroup = tlPreview.Columns.Add();
            colPreviewComponentGroup.Visible = false;
        }

        /// <summary>
        /// Adds a visible, read-only folder-name column and a hidden component-count column, which
        /// carries data without being displayed.
        /// </summary>
        private void InitializeFolderStructurePreviewTree()
        {
            colFolderStructurePreviewFolderName = tlFolderStructurePreview.Columns.Add();
            colFolderStructurePreviewFolderName.VisibleIndex = 0;
            colFolderStructurePreviewFolderName.OptionsColumn.AllowEdit = false;
            colFolderStructurePreviewFolderName.OptionsColumn.AllowFocus = false;

            colFolderStructurePreviewComponentCount = tlFolderStructurePreview.Columns.Add();
            colFolderStructurePreviewComponentCount.Visible = false;
        }

        #endregion Preview Tree
    }
}

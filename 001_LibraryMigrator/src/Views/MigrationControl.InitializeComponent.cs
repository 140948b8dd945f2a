/*
 * Builds the migration wizard's interface: five backstage tabs, for selecting libraries,
 * configuring, preview, migration and the report, each holding its own grids, trees and buttons,
 * with every event wired to its handler. The designer leaves the configure tab selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Altium.PartDataServices.Management;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using System.ServiceModel;
using Altium.Managers;
using Parameter = Altium.Vault.Connector.Raven.Api.Parameter;

namespace LibraryMigrator.Views
{
	public partial class MigrationControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Helper Methods
        
        /// <summary>
        /// All controls are created before any BeginInit or SuspendLayout call, and are released
        /// with EndInit and ResumeLayout only after every property is set, so layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationControl));
            bvcMain = new BackstageViewControl();
            bvccSelectLibraries = new BackstageViewClientControl();
            tlpSelectLibraries = new TableLayoutPanel();
            pnlDragDropLibrariesFrame = new PanelControl();
            pnlDragDropLibraries = new PanelControl();
            btnLibrariesAdd = new SimpleButton();
            lblLibrariesDropDown = new Label();
            pnlAvailableLibraries = new PanelControl();
            gcSelectLibraries = new GridControl();
            gvSelectLibraries = new GridView();
            colImport = new GridColumn();
            repositoryItemCheckBoxLibrary = new RepositoryItemCheckEdit();
            colLibraryName = new GridColumn();
            pnlAvailableLibrariesCaption = new Panel();
            cbSourceLibrariesCheckAll = new CheckBox();
            lblLibrariesToMigrate = new Label();
            pnlAvailableLibrariesButtons = new PanelControl();
            btnBack = new SimpleButton();
            btnCancel = new SimpleButton();
            btnGoToConfigureMigration = new SimpleButton();
            bvccConfigureMigration = new BackstageViewClientControl();
            tlpConfigureMigration = new TableLayoutPanel();
            pnlConfigureMigrationButtons = new PanelControl();
            btnGoToPreview = new SimpleButton();
            btnBackToSelectLibraries = new SimpleButton();
            btnCancel2 = new SimpleButton();
            pnlConfigureMigration = new Panel();
            tlpConfigureMigrationLeft = new TableLayoutPanel();
            pnlSelectedLibraries = new Panel();
            gcMigrateLibraries = new GridControl();
            gvMigrateLibraries = new GridView();
            colSourceLibraryName = new GridColumn();
            colPreferences = new GridColumn();
            pnlSelectedLibrariesHeader = new Panel();
            lblSelectedLibrariesHeader = new Label();
            scConfigureMigration = new XtraScrollableControl();
            tlpConfigureMigrationDetails = new TableLayoutPanel();
            pnlComponentSettingsCaption = new Panel();
            lblComponentSettingsCaption = new Label();
            pnlComponentType = new Panel();
            cbComponentType = new ComboBoxEdit();
            pnlComponentTypeHeader = new Panel();
            lblComponentTypeHeader = new Label();
            pnlNamingTemplates = new Panel();
            gcNamingTemplates = new GridControl();
            gvNamingTemplates = new GridView();
            colEntity = new GridColumn();
            colTemplate = new GridColumn();
            pnlNamingTemplatesHeader = new Panel();
            lblNamingTemplatesHeader = new Label();
            pnlComponentTemplate = new Panel();
            cbComponentTemplate = new ComboBoxEdit();
            pnlComponentTemplateHeader = new Panel();
            lblComponentTemplateHeader = new Label();
            pnlManufacturingInformation = new Panel();
            pnlPartChoiceButtons = new PanelControl();
            btnAddManufacturerInfo = new SimpleButton();
            btnRemoveManufacturerInfo = new SimpleButton();
            gcManufacturerInformation = new GridControl();
            gvManufacturerInformation = new GridView();
            colSourceManufacturerParameter = new GridColumn();
            ricbSupplyChainFieldList = new RepositoryItemComboBox();
            colSourcePartNumberParameter = new GridColumn();
            pnlPartChoiceFieldsInSourceLibrariesHeader = new Panel();
            lblPartChoiceFieldsInSourceLibrariesHeader = new Label();
            pnlFolders = new Panel();
            cbFolderPath = new ComboBoxEdit();
            pnlFoldersHeader = new Panel();
            lblPanelFolderHeader = new Label();
            pnlParameterMapping = new Panel();
            cbParameterMappingCheckAll = new CheckBox();
            gcParameterMapping = new GridControl();
            gvParameterMapping = new GridView();
            colIsImport = new GridColumn();
            riceIsImportParameter = new RepositoryItemCheckEdit();
            colVaultParameter = new GridColumn();
            colSourceParameter = new GridColumn();
            ricbSourceParameter = new RepositoryItemComboBox();
            colType = new GridColumn();
            ricbParameterType = new RepositoryItemComboBox();
            pnlParameterMappingHeader = new Panel();
            lblParameterMappingHeader = new Label();
            splConfigureMigration = new Splitter();
            pnlConfigureMigrationRight = new Panel();
            tlFolderStructurePreview = new TreeList();
            ilPreviewTree = new ImageList(components);
            pnlFolderStructurePreviewHeader = new Panel();
            lblFolderStructurePreviewHeader = new Label();
            bvccPreview = new BackstageViewClientControl();
            tlpPreview = new TableLayoutPanel();
            pnlPreviewButtons = new PanelControl();
            btnBackToConfigureMigration = new SimpleButton();
            btnCancel3 = new SimpleButton();
            btnMigrate = new SimpleButton();
            pnlPreview = new Panel();
            pnlPreviewDetails = new Panel();
            pnlPreviewComponentList = new PanelControl();
            gcPreviewComponentList = new GridControl();
            gvPreviewComponentList = new GridView();
            colComponent = new GridColumn();
            colPreviewComponentState = new GridColumn();
            riState = new RepositoryItemPictureEdit();
            colPreviewContentType = new GridColumn();
            riContentType = new RepositoryItemPictureEdit();
            colPreviewComponentID = new GridColumn();
            colPreviewComponentComment = new GridColumn();
            colPreviewComponentSymbolName = new GridColumn();
            colPreviewComponentDescription = new GridColumn();
            colPreviewComponentComponentType = new GridColumn();
            repositoryItemPopupContainerEdit1 = new RepositoryItemPopupContainerEdit();
            riFolderContentType = new RepositoryItemPictureEdit();
            pnlPreviewDetailsHeader = new Panel();
            lblPreviewDetailsHeader = new Label();
            tcComponentInfo = new DevExpress.XtraTab.XtraTabControl();
            tpComponentDetails = new DevExpress.XtraTab.XtraTabPage();
            gcComponentDetails = new GridControl();
            gvComponentDetails = new GridView();
            colComponentDetailsStateImage = new GridColumn();
            riComponentDetailsStateImage = new RepositoryItemPictureEdit();
            colComponentDetailsMessage = new GridColumn();
            tpComponentPartChoices = new DevExpress.XtraTab.XtraTabPage();
            gcPartChoices = new GridControl();
            gvPartChoices = new GridView();
            colPartChoicesManufacturerName = new GridColumn();
            colPartChoicesManufacturerPartNumber = new GridColumn();
            repositoryItemPictureEdit2 = new RepositoryItemPictureEdit();
            repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
            tpComponentModels = new DevExpress.XtraTab.XtraTabPage();
            gcComponentModels = new GridControl();
            gvComponentModels = new GridView();
            colComponentModelsStatusImage = new GridColumn();
            riComponentModelsStatusImage = new RepositoryItemPictureEdit();
            colComponentModelsImage = new GridColumn();
            riComponentModelsImage = new RepositoryItemPictureEdit();
            colComponentModelsName = new GridColumn();
            colComponentModelsType = new GridColumn();
            colComponentModelsSourceLibraryPath = new GridColumn();
            colComponentModelsVaultItem = new GridColumn();
            colComponentModelsVaultFolder = new GridColumn();
            splPreview = new Splitter();
            pnlPreviewTree = new Panel();
            tlPreview = new TreeList();
            pnlPreviewTreeHeader = new Panel();
            lblPreviewTreeHeader = new Label();
            bvccMigration = new BackstageViewClientControl();
            tlpMigration = new TableLayoutPanel();
            pnlMigrationButtons = new PanelControl();
            btnMigrateStop = new SimpleButton();
            pnlMigration = new PanelControl();
            pnlMigrationReport = new PanelControl();
            pnlMigrationReportHolder = new Panel();
            gcReport = new GridControl();
            gvReport = new GridView();
            colId = new GridColumn();
            colTime = new GridColumn();
            colEvent = new GridColumn();
            colSourceEntity = new GridColumn();
            colTargetEntity = new GridColumn();
            colDetails = new GridColumn();
            pnlMigrationReportHeader = new Panel();
            lblMigrationReportHeader = new Label();
            pnlProgress = new PanelControl();
            pnlProgressSeparator = new PanelControl();
            lbProgressCaption = new Label();
            lbProgressText = new LabelControl();
            lbProgressRemainingTimeValue = new LabelControl();
            lbProgressElapsedTimeValue = new LabelControl();
            lbProgressRemainingTimeCaption = new LabelControl();
            lbProgressElapsedTimeCaption = new LabelControl();
            pbMigrationProgress = new ProgressBarControl();
            bvccReport = new BackstageViewClientControl();
            tlpReport = new TableLayoutPanel();
            pnlFinalReportHolder = new Panel();
            pnlFinalReportHeader = new Panel();
            lblFinalReport = new Label();
            pnlReportButtons = new PanelControl();
            btnShowInVaultExplorer = new SimpleButton();
            bvtiSelectLibraries = new BackstageViewTabItem();
            bvtiConfigureMigration = new BackstageViewTabItem();
            bvtiPreview = new BackstageViewTabItem();
            bvtiMigration = new BackstageViewTabItem();
            bvtiReport = new BackstageViewTabItem();
            pnlStatus = new Panel();
            pbcStatus = new ProgressBarControl();
            lblStatus = new Label();
            repositoryItemButtonEdit3 = new RepositoryItemButtonEdit();
            lblSave = new Label();
            lblLoad = new Label();
            ilModels = new ImageList(components);
            ilState = new ImageList(components);
            cmsReport = new ContextMenuStrip(components);
            tsmiExportToFile = new ToolStripMenuItem();
            tsmiCopyToClipboard = new ToolStripMenuItem();
            sfdExportReport = new SaveFileDialog();
            gridView1 = new GridView();
            ilContentType = new ImageList(components);
            cmsPreview = new ContextMenuStrip(components);
            tsmiRenameParameter = new ToolStripMenuItem();
            tsmiChangeParameterType = new ToolStripMenuItem();
            tsmiChangeComponentType = new ToolStripMenuItem();
            tsmiShowInLibraryPanel = new ToolStripMenuItem();
            cmsPreviewTree = new ContextMenuStrip(components);
            tsmiRenameFolder = new ToolStripMenuItem();
            ilModelStatus = new ImageList(components);
            cmsReportColumn = new ContextMenuStrip(components);
            tsmiReportColumnSelectColumns = new ToolStripMenuItem();
            cmsPreviewComponentList = new ContextMenuStrip(components);
            tsmiPreviewComponentListSelectColumns = new ToolStripMenuItem();
            ((ISupportInitialize)bvcMain).BeginInit();
            bvcMain.SuspendLayout();
            bvccSelectLibraries.SuspendLayout();
            tlpSelectLibraries.SuspendLayout();
            ((ISupportInitialize)pnlDragDropLibrariesFrame).BeginInit();
            pnlDragDropLibrariesFrame.SuspendLayout();
            ((ISupportInitialize)pnlDragDropLibraries).BeginInit();
            pnlDragDropLibraries.SuspendLayout();
            ((ISupportInitialize)pnlAvailableLibraries).BeginInit();
            pnlAvailableLibraries.SuspendLayout();
            ((ISupportInitialize)gcSelectLibraries).BeginInit();
            ((ISupportInitialize)gvSelectLibraries).BeginInit();
            ((ISupportInitialize)repositoryItemCheckBoxLibrary).BeginInit();
            pnlAvailableLibrariesCaption.SuspendLayout();
            ((ISupportInitialize)pnlAvailableLibrariesButtons).BeginInit();
            pnlAvailableLibrariesButtons.SuspendLayout();
            bvccConfigureMigration.SuspendLayout();
            tlpConfigureMigration.SuspendLayout();
            ((ISupportInitialize)pnlConfigureMigrationButtons).BeginInit();
            pnlConfigureMigrationButtons.SuspendLayout();
            pnlConfigureMigration.SuspendLayout();
            tlpConfigureMigrationLeft.SuspendLayout();
            pnlSelectedLibraries.SuspendLayout();
            ((ISupportInitialize)gcMigrateLibraries).BeginInit();
            ((ISupportInitialize)gvMigrateLibraries).BeginInit();
            pnlSelectedLibrariesHeader.SuspendLayout();
            scConfigureMigration.SuspendLayout();
            tlpConfigureMigrationDetails.SuspendLayout();
            pnlComponentSettingsCaption.SuspendLayout();
            pnlComponentType.SuspendLayout();
            ((ISupportInitialize)cbComponentType.Properties).BeginInit();
            pnlComponentTypeHeader.SuspendLayout();
            pnlNamingTemplates.SuspendLayout();
            ((ISupportInitialize)gcNamingTemplates).BeginInit();
            ((ISupportInitialize)gvNamingTemplates).BeginInit();
            pnlNamingTemplatesHeader.SuspendLayout();
            pnlComponentTemplate.SuspendLayout();
            ((ISupportInitialize)cbComponentTemplate.Properties).BeginInit();
            pnlComponentTemplateHeader.SuspendLayout();
            pnlManufacturingInformation.SuspendLayout();
            ((ISupportInitialize)pnlPartChoiceButtons).BeginInit();
            pnlPartChoiceButtons.SuspendLayout();
            ((ISupportInitialize)gcManufacturerInformation).BeginInit();
            ((ISupportInitialize)gvManufacturerInformation).BeginInit();
            ((ISupportInitialize)ricbSupplyChainFieldList).BeginInit();
            pnlPartChoiceFieldsInSourceLibrariesHeader.SuspendLayout();
            pnlFolders.SuspendLayout();
            ((ISupportInitialize)cbFolderPath.Properties).BeginInit();
            pnlFoldersHeader.SuspendLayout();
            pnlParameterMapping.SuspendLayout();
            ((ISupportInitialize)gcParameterMapping).BeginInit();
            ((ISupportInitialize)gvParameterMapping).BeginInit();
            ((ISupportInitialize)riceIsImportParameter).BeginInit();
            ((ISupportInitialize)ricbSourceParameter).BeginInit();
            ((ISupportInitialize)ricbParameterType).BeginInit();
            pnlParameterMappingHeader.SuspendLayout();
            pnlConfigureMigrationRight.SuspendLayout();
            ((ISupportInitialize)tlFolderStructurePreview).BeginInit();
            pnlFolderStructurePreviewHeader.SuspendLayout();
            bvccPreview.SuspendLayout();
            tlpPreview.SuspendLayout();
            ((ISupportInitialize)pnlPreviewButtons).BeginInit();
            pnlPreviewButtons.SuspendLayout();
            pnlPreview.SuspendLayout();
            pnlPreviewDetails.SuspendLayout();
            ((ISupportInitialize)pnlPreviewComponentList).BeginInit();
            pnlPreviewComponentList.SuspendLayout();
            ((ISupportInitialize)gcPreviewComponentList).BeginInit();
            ((ISupportInitialize)gvPreviewComponentList).BeginInit();
            ((ISupportInitialize)riState).BeginInit();
            ((ISupportInitialize)riContentType).BeginInit();
            ((ISupportInitialize)repositoryItemPopupContainerEdit1).BeginInit();
            ((ISupportInitialize)riFolderContentType).BeginInit();
            pnlPreviewDetailsHeader.SuspendLayout();
            ((ISupportInitialize)tcComponentInfo).BeginInit();
            tcComponentInfo.SuspendLayout();
            tpComponentDetails.SuspendLayout();
            ((ISupportInitialize)gcComponentDetails).BeginInit();
            ((ISupportInitialize)gvComponentDetails).BeginInit();
            ((ISupportInitialize)riComponentDetailsStateImage).BeginInit();
            tpComponentPartChoices.SuspendLayout();
            ((ISupportInitialize)gcPartChoices).BeginInit();
            ((ISupportInitialize)gvPartChoices).BeginInit();
            ((ISupportInitialize)repositoryItemPictureEdit2).BeginInit();
            ((ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
            tpComponentModels.SuspendLayout();
            ((ISupportInitialize)gcComponentModels).BeginInit();
            ((ISupportInitialize)gvComponentModels).BeginInit();
            ((ISupportInitialize)riComponentModelsStatusImage).BeginInit();
            ((ISupportInitialize)riComponentModelsImage).BeginInit();
            pnlPreviewTree.SuspendLayout();
            ((ISupportInitialize)tlPreview).BeginInit();
            pnlPreviewTreeHeader.SuspendLayout();
            bvccMigration.SuspendLayout();
            tlpMigration.SuspendLayout();
            ((ISupportInitialize)pnlMigrationButtons).BeginInit();
            pnlMigrationButtons.SuspendLayout();
            ((ISupportInitialize)pnlMigration).BeginInit();
            pnlMigration.SuspendLayout();
            ((ISupportInitialize)pnlMigrationReport).BeginInit();
            pnlMigrationReport.SuspendLayout();
            pnlMigrationReportHolder.SuspendLayout();
            ((ISupportInitialize)gcReport).BeginInit();
            ((ISupportInitialize)gvReport).BeginInit();
            pnlMigrationReportHeader.SuspendLayout();
            ((ISupportInitialize)pnlProgress).BeginInit();
            pnlProgress.SuspendLayout();
            ((ISupportInitialize)pnlProgressSeparator).BeginInit();
            ((ISupportInitialize)pbMigrationProgress.Properties).BeginInit();
            bvccReport.SuspendLayout();
            tlpReport.SuspendLayout();
            pnlFinalReportHeader.SuspendLayout();
            ((ISupportInitialize)pnlReportButtons).BeginInit();
            pnlReportButtons.SuspendLayout();
            pnlStatus.SuspendLayout();
            ((ISupportInitialize)pbcStatus.Properties).BeginInit();
            ((ISupportInitialize)repositoryItemButtonEdit3).BeginInit();
            cmsReport.SuspendLayout();
            ((ISupportInitialize)gridView1).BeginInit();
            cmsPreview.SuspendLayout();
            cmsPreviewTree.SuspendLayout();
            cmsReportColumn.SuspendLayout();
            cmsPreviewComponentList.SuspendLayout();
            SuspendLayout();
            // 
            // bvcMain
            // 
            bvcMain.Appearance.BackColor = SystemColors.ControlLightLight;
            bvcMain.Appearance.BackColor2 = SystemColors.ControlLightLight;
            bvcMain.Appearance.Options.UseBackColor = true;
            bvcMain.ColorScheme = RibbonControlColorScheme.Default;
            bvcMain.Controls.Add(bvccSelectLibraries);
            bvcMain.Controls.Add(bvccConfigureMigration);
            bvcMain.Controls.Add(bvccPreview);
            bvcMain.Controls.Add(bvccMigration);
            bvcMain.Controls.Add(bvccReport);
            bvcMain.Dock = DockStyle.Fill;
            bvcMain.Items.Add(bvtiSelectLibraries);
            bvcMain.Items.Add(bvtiConfigureMigration);
            bvcMain.Items.Add(bvtiPreview);
            bvcMain.Items.Add(bvtiMigration);
            bvcMain.Items.Add(bvtiReport);
            bvcMain.LeftPaneMaxWidth = 150;
            bvcMain.LeftPaneMinWidth = 150;
            bvcMain.Location = new Point(0, 0);
            bvcMain.Name = "bvcMain";
            bvcMain.PaintStyle = BackstageViewPaintStyle.Flat;
            bvcMain.SelectedTab = bvtiConfigureMigration;
            bvcMain.SelectedTabIndex = 1;
            bvcMain.Size = new Size(966, 668);
            bvcMain.TabIndex = 6;
            bvcMain.Text = "ViewControl";
            // 
            // bvccSelectLibraries
            // 
            bvccSelectLibraries.Appearance.BackColor = SystemColors.Control;
            bvccSelectLibraries.Appearance.BackColor2 = SystemColors.Control;
            bvccSelectLibraries.Appearance.BorderColor = SystemColors.Control;
            bvccSelectLibraries.Appearance.Options.UseBackColor = true;
            bvccSelectLibraries.Appearance.Options.UseBorderColor = true;
            bvccSelectLibraries.Controls.Add(tlpSelectLibraries);
            bvccSelectLibraries.Location = new Point(150, 0);
            bvccSelectLibraries.Margin = new Padding(0);
            bvccSelectLibraries.Name = "bvccSelectLibraries";
            bvccSelectLibraries.Size = new Size(816, 668);
            bvccSelectLibraries.TabIndex = 1;
            // 
            // tlpSelectLibraries
            // 
            tlpSelectLibraries.ColumnCount = 1;
            tlpSelectLibraries.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSelectLibraries.Controls.Add(pnlDragDropLibrariesFrame, 0, 1);
            tlpSelectLibraries.Controls.Add(pnlAvailableLibraries, 0, 0);
            tlpSelectLibraries.Controls.Add(pnlAvailableLibrariesButtons, 0, 2);
            tlpSelectLibraries.Dock = DockStyle.Fill;
            tlpSelectLibraries.Location = new Point(0, 0);
            tlpSelectLibraries.Margin = new Padding(0);
            tlpSelectLibraries.Name = "tlpSelectLibraries";
            tlpSelectLibraries.Padding = new Padding(6);
            tlpSelectLibraries.RowCount = 3;
            tlpSelectLibraries.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSelectLibraries.RowStyles.Add(new RowStyle(SizeType.Absolute, 200F));
            tlpSelectLibraries.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpSelectLibraries.Size = new Size(816, 668);
            tlpSelectLibraries.TabIndex = 14;
            // 
            // pnlDragDropLibrariesFrame
            // 
            pnlDragDropLibrariesFrame.Appearance.BackColor = SystemColors.ControlLightLight;
            pnlDragDropLibrariesFrame.Appearance.Options.UseBackColor = true;
            pnlDragDropLibrariesFrame.BorderStyle = BorderStyles.NoBorder;
            pnlDragDropLibrariesFrame.Controls.Add(pnlDragDropLibraries);
            pnlDragDropLibrariesFrame.Dock = DockStyle.Fill;
            pnlDragDropLibrariesFrame.Location = new Point(6, 422);
            pnlDragDropLibrariesFrame.Margin = new Padding(0);
            pnlDragDropLibrariesFrame.Name = "pnlDragDropLibrariesFrame";
            pnlDragDropLibrariesFrame.Padding = new Padding(6);
            pnlDragDropLibrariesFrame.Size = new Size(804, 200);
            pnlDragDropLibrariesFrame.TabIndex = 14;
            // 
            // pnlDragDropLibraries
            // 
            pnlDragDropLibraries.AllowDrop = true;
            pnlDragDropLibraries.Appearance.BackColor = SystemColors.ControlLightLight;
            pnlDragDropLibraries.Appearance.Options.UseBackColor = true;
            pnlDragDropLibraries.BorderStyle = BorderStyles.NoBorder;
            pnlDragDropLibraries.ContentImage = (Image)resources.GetObject("pnlDragDropLibraries.ContentImage");
            pnlDragDropLibraries.ContentImageAlignment = ContentAlignment.TopCenter;
            pnlDragDropLibraries.Controls.Add(btnLibrariesAdd);
            pnlDragDropLibraries.Controls.Add(lblLibrariesDropDown);
            pnlDragDropLibraries.Dock = DockStyle.Fill;
            pnlDragDropLibraries.Location = new Point(6, 6);
            pnlDragDropLibraries.Margin = new Padding(0);
            pnlDragDropLibraries.Name = "pnlDragDropLibraries";
            pnlDragDropLibraries.Size = new Size(792, 188);
            pnlDragDropLibraries.TabIndex = 11;
            pnlDragDropLibraries.DragDrop += PnlDragDropLibraries_DragDrop;
            pnlDragDropLibraries.DragEnter += PnlDragDropLibraries_DragEnter;
            // 
            // btnLibrariesAdd
            // 
            btnLibrariesAdd.Anchor = AnchorStyles.None;
            btnLibrariesAdd.Location = new Point(329, 142);
            btnLibrariesAdd.Name = "btnLibrariesAdd";
            btnLibrariesAdd.Size = new Size(127, 23);
            btnLibrariesAdd.TabIndex = 2;
            btnLibrariesAdd.Text = "Choose from File";
            btnLibrariesAdd.Click += BtnAddLibrary_Click;
            // 
            // lblLibrariesDropDown
            // 
            lblLibrariesDropDown.Anchor = AnchorStyles.None;
            lblLibrariesDropDown.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLibrariesDropDown.ForeColor = Color.Gray;
            lblLibrariesDropDown.Location = new Point(278, 94);
            lblLibrariesDropDown.Name = "lblLibrariesDropDown";
            lblLibrariesDropDown.Size = new Size(227, 45);
            lblLibrariesDropDown.TabIndex = 1;
            lblLibrariesDropDown.Text = "Please drop your libraries here OR";
            lblLibrariesDropDown.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlAvailableLibraries
            // 
            pnlAvailableLibraries.Appearance.BackColor = SystemColors.ControlLightLight;
            pnlAvailableLibraries.Appearance.Options.UseBackColor = true;
            pnlAvailableLibraries.BorderStyle = BorderStyles.NoBorder;
            pnlAvailableLibraries.Controls.Add(gcSelectLibraries);
            pnlAvailableLibraries.Controls.Add(pnlAvailableLibrariesCaption);
            pnlAvailableLibraries.Dock = DockStyle.Fill;
            pnlAvailableLibraries.Location = new Point(6, 6);
            pnlAvailableLibraries.Margin = new Padding(0);
            pnlAvailableLibraries.Name = "pnlAvailableLibraries";
            pnlAvailableLibraries.Padding = new Padding(6, 6, 0, 6);
            pnlAvailableLibraries.Size = new Size(804, 416);
            pnlAvailableLibraries.TabIndex = 13;
            // 
            // gcSelectLibraries
            // 
            gcSelectLibraries.AllowDrop = true;
            gcSelectLibraries.Dock = DockStyle.Fill;
            gcSelectLibraries.ImeMode = ImeMode.NoControl;
            gcSelectLibraries.Location = new Point(6, 26);
            gcSelectLibraries.MainView = gvSelectLibraries;
            gcSelectLibraries.Margin = new Padding(0);
            gcSelectLibraries.Name = "gcSelectLibraries";
            gcSelectLibraries.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemCheckBoxLibrary });
            gcSelectLibraries.Size = new Size(798, 384);
            gcSelectLibraries.TabIndex = 2;
            gcSelectLibraries.ViewCollection.AddRange(new BaseView[] { gvSelectLibraries });
            gcSelectLibraries.DragDrop += PnlDragDropLibraries_DragDrop;
            gcSelectLibraries.DragEnter += PnlDragDropLibraries_DragEnter;
            // 
            // gvSelectLibraries
            // 
            gvSelectLibraries.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvSelectLibraries.Appearance.EvenRow.Options.UseBackColor = true;
            gvSelectLibraries.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvSelectLibraries.Appearance.OddRow.Options.UseBackColor = true;
            gvSelectLibraries.BorderStyle = BorderStyles.NoBorder;
            gvSelectLibraries.Columns.AddRange(new GridColumn[] { colImport, colLibraryName });
            gvSelectLibraries.GridControl = gcSelectLibraries;
            gvSelectLibraries.Name = "gvSelectLibraries";
            gvSelectLibraries.OptionsCustomization.AllowGroup = false;
            gvSelectLibraries.OptionsMenu.EnableGroupPanelMenu = false;
            gvSelectLibraries.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvSelectLibraries.OptionsView.EnableAppearanceEvenRow = true;
            gvSelectLibraries.OptionsView.EnableAppearanceOddRow = true;
            gvSelectLibraries.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedCell;
            gvSelectLibraries.OptionsView.ShowColumnHeaders = false;
            gvSelectLibraries.OptionsView.ShowGroupPanel = false;
            gvSelectLibraries.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvSelectLibraries.OptionsView.ShowIndicator = false;
            gvSelectLibraries.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvSelectLibraries.PaintStyleName = "MixedXP";
            gvSelectLibraries.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colLibraryName, DevExpress.Data.ColumnSortOrder.Ascending) });
            gvSelectLibraries.CellValueChanged += GvSelectLibraries_CellValueChanged;
            // 
            // colImport
            // 
            colImport.Caption = "Import";
            colImport.ColumnEdit = repositoryItemCheckBoxLibrary;
            colImport.FieldName = "IsImport";
            colImport.Name = "colImport";
            colImport.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colImport.OptionsColumn.AllowMove = false;
            colImport.OptionsColumn.AllowSize = false;
            colImport.OptionsColumn.FixedWidth = true;
            colImport.Visible = true;
            colImport.VisibleIndex = 0;
            colImport.Width = 30;
            // 
            // repositoryItemCheckBoxLibrary
            // 
            repositoryItemCheckBoxLibrary.AutoHeight = false;
            repositoryItemCheckBoxLibrary.Name = "repositoryItemCheckBoxLibrary";
            // 
            // colLibraryName
            // 
            colLibraryName.Caption = "Library Name";
            colLibraryName.FieldName = "LibraryName";
            colLibraryName.Name = "colLibraryName";
            colLibraryName.OptionsColumn.AllowEdit = false;
            colLibraryName.OptionsColumn.AllowFocus = false;
            colLibraryName.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colLibraryName.OptionsColumn.AllowMove = false;
            colLibraryName.OptionsColumn.AllowSort = DefaultBoolean.True;
            colLibraryName.Visible = true;
            colLibraryName.VisibleIndex = 1;
            colLibraryName.Width = 791;
            // 
            // pnlAvailableLibrariesCaption
            // 
            pnlAvailableLibrariesCaption.Controls.Add(cbSourceLibrariesCheckAll);
            pnlAvailableLibrariesCaption.Controls.Add(lblLibrariesToMigrate);
            pnlAvailableLibrariesCaption.Dock = DockStyle.Top;
            pnlAvailableLibrariesCaption.Location = new Point(6, 6);
            pnlAvailableLibrariesCaption.Margin = new Padding(7, 5, 7, 3);
            pnlAvailableLibrariesCaption.Name = "pnlAvailableLibrariesCaption";
            pnlAvailableLibrariesCaption.Size = new Size(798, 20);
            pnlAvailableLibrariesCaption.TabIndex = 10;
            // 
            // cbSourceLibrariesCheckAll
            // 
            cbSourceLibrariesCheckAll.AutoSize = true;
            cbSourceLibrariesCheckAll.Location = new Point(9, 1);
            cbSourceLibrariesCheckAll.Name = "cbSourceLibrariesCheckAll";
            cbSourceLibrariesCheckAll.Size = new Size(15, 14);
            cbSourceLibrariesCheckAll.TabIndex = 10;
            cbSourceLibrariesCheckAll.UseVisualStyleBackColor = true;
            // 
            // lblLibrariesToMigrate
            // 
            lblLibrariesToMigrate.AutoSize = true;
            lblLibrariesToMigrate.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblLibrariesToMigrate.ForeColor = SystemColors.ActiveCaptionText;
            lblLibrariesToMigrate.Location = new Point(29, 0);
            lblLibrariesToMigrate.Name = "lblLibrariesToMigrate";
            lblLibrariesToMigrate.Size = new Size(120, 13);
            lblLibrariesToMigrate.TabIndex = 0;
            lblLibrariesToMigrate.Text = "Libraries To Migrate";
            // 
            // pnlAvailableLibrariesButtons
            // 
            pnlAvailableLibrariesButtons.Appearance.BackColor = SystemColors.Control;
            pnlAvailableLibrariesButtons.Appearance.Options.UseBackColor = true;
            pnlAvailableLibrariesButtons.BorderStyle = BorderStyles.NoBorder;
            pnlAvailableLibrariesButtons.Controls.Add(btnBack);
            pnlAvailableLibrariesButtons.Controls.Add(btnCancel);
            pnlAvailableLibrariesButtons.Controls.Add(btnGoToConfigureMigration);
            pnlAvailableLibrariesButtons.Dock = DockStyle.Fill;
            pnlAvailableLibrariesButtons.Location = new Point(6, 622);
            pnlAvailableLibrariesButtons.Margin = new Padding(0);
            pnlAvailableLibrariesButtons.Name = "pnlAvailableLibrariesButtons";
            pnlAvailableLibrariesButtons.Size = new Size(804, 40);
            pnlAvailableLibrariesButtons.TabIndex = 15;
            // 
            // btnBack
            // 
            btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBack.Enabled = false;
            btnBack.Location = new Point(641, 12);
            btnBack.Margin = new Padding(0);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(74, 23);
            btnBack.TabIndex = 2;
            btnBack.Text = "< Back";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(559, 12);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(74, 23);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "Cancel";
            btnCancel.Visible = false;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnGoToConfigureMigration
            // 
            btnGoToConfigureMigration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnGoToConfigureMigration.Location = new Point(722, 12);
            btnGoToConfigureMigration.Margin = new Padding(0);
            btnGoToConfigureMigration.Name = "btnGoToConfigureMigration";
            btnGoToConfigureMigration.Size = new Size(74, 23);
            btnGoToConfigureMigration.TabIndex = 1;
            btnGoToConfigureMigration.Text = "Next >";
            btnGoToConfigureMigration.Click += BtnGoToConfigureMigration_Click;
            // 
            // bvccConfigureMigration
            // 
            bvccConfigureMigration.Appearance.BackColor = SystemColors.Control;
            bvccConfigureMigration.Appearance.BackColor2 = SystemColors.Control;
            bvccConfigureMigration.Appearance.Options.UseBackColor = true;
            bvccConfigureMigration.Controls.Add(tlpConfigureMigration);
            bvccConfigureMigration.Location = new Point(150, 0);
            bvccConfigureMigration.Margin = new Padding(0);
            bvccConfigureMigration.Name = "bvccConfigureMigration";
            bvccConfigureMigration.Size = new Size(816, 668);
            bvccConfigureMigration.TabIndex = 3;
            // 
            // tlpConfigureMigration
            // 
            tlpConfigureMigration.ColumnCount = 1;
            tlpConfigureMigration.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpConfigureMigration.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpConfigureMigration.Controls.Add(pnlConfigureMigrationButtons, 0, 1);
            tlpConfigureMigration.Controls.Add(pnlConfigureMigration, 0, 0);
            tlpConfigureMigration.Dock = DockStyle.Fill;
            tlpConfigureMigration.Location = new Point(0, 0);
            tlpConfigureMigration.Margin = new Padding(0);
            tlpConfigureMigration.Name = "tlpConfigureMigration";
            tlpConfigureMigration.Padding = new Padding(6);
            tlpConfigureMigration.RowCount = 2;
            tlpConfigureMigration.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpConfigureMigration.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpConfigureMigration.Size = new Size(816, 668);
            tlpConfigureMigration.TabIndex = 13;
            // 
            // pnlConfigureMigrationButtons
            // 
            pnlConfigureMigrationButtons.Appearance.BackColor = SystemColors.Control;
            pnlConfigureMigrationButtons.Appearance.BackColor2 = SystemColors.Control;
            pnlConfigureMigrationButtons.Appearance.Options.UseBackColor = true;
            pnlConfigureMigrationButtons.BorderStyle = BorderStyles.NoBorder;
            pnlConfigureMigrationButtons.Controls.Add(btnGoToPreview);
            pnlConfigureMigrationButtons.Controls.Add(btnBackToSelectLibraries);
            pnlConfigureMigrationButtons.Controls.Add(btnCancel2);
            pnlConfigureMigrationButtons.Dock = DockStyle.Fill;
            pnlConfigureMigrationButtons.Location = new Point(6, 622);
            pnlConfigureMigrationButtons.Margin = new Padding(0);
            pnlConfigureMigrationButtons.Name = "pnlConfigureMigrationButtons";
            pnlConfigureMigrationButtons.Size = new Size(804, 40);
            pnlConfigureMigrationButtons.TabIndex = 0;
            // 
            // btnGoToPreview
            // 
            btnGoToPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnGoToPreview.Location = new Point(722, 12);
            btnGoToPreview.Name = "btnGoToPreview";
            btnGoToPreview.Size = new Size(74, 23);
            btnGoToPreview.TabIndex = 2;
            btnGoToPreview.Text = "Next >";
            btnGoToPreview.Click += BtnGoToPreview_Click;
            // 
            // btnBackToSelectLibraries
            // 
            btnBackToSelectLibraries.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBackToSelectLibraries.Location = new Point(641, 12);
            btnBackToSelectLibraries.Name = "btnBackToSelectLibraries";
            btnBackToSelectLibraries.Size = new Size(74, 23);
            btnBackToSelectLibraries.TabIndex = 3;
            btnBackToSelectLibraries.Text = "< Back";
            btnBackToSelectLibraries.Click += BtnBackToSelectLibraries_Click;
            // 
            // btnCancel2
            // 
            btnCancel2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel2.Location = new Point(559, 12);
            btnCancel2.Name = "btnCancel2";
            btnCancel2.Size = new Size(74, 23);
            btnCancel2.TabIndex = 1;
            btnCancel2.Text = "Cancel";
            btnCancel2.Visible = false;
            btnCancel2.Click += BtnCancel_Click;
            // 
            // pnlConfigureMigration
            // 
            pnlConfigureMigration.Controls.Add(tlpConfigureMigrationLeft);
            pnlConfigureMigration.Controls.Add(splConfigureMigration);
            pnlConfigureMigration.Controls.Add(pnlConfigureMigrationRight);
            pnlConfigureMigration.Dock = DockStyle.Fill;
            pnlConfigureMigration.Location = new Point(6, 6);
            pnlConfigureMigration.Margin = new Padding(0);
            pnlConfigureMigration.Name = "pnlConfigureMigration";
            pnlConfigureMigration.Size = new Size(804, 616);
            pnlConfigureMigration.TabIndex = 12;
            // 
            // tlpConfigureMigrationLeft
            // 
            tlpConfigureMigrationLeft.ColumnCount = 1;
            tlpConfigureMigrationLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpConfigureMigrationLeft.Controls.Add(pnlSelectedLibraries, 0, 0);
            tlpConfigureMigrationLeft.Controls.Add(scConfigureMigration, 0, 1);
            tlpConfigureMigrationLeft.Dock = DockStyle.Fill;
            tlpConfigureMigrationLeft.Location = new Point(0, 0);
            tlpConfigureMigrationLeft.Margin = new Padding(0);
            tlpConfigureMigrationLeft.Name = "tlpConfigureMigrationLeft";
            tlpConfigureMigrationLeft.RowCount = 2;
            tlpConfigureMigrationLeft.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpConfigureMigrationLeft.Size = new Size(579, 616);
            tlpConfigureMigrationLeft.TabIndex = 16;
            // 
            // pnlSelectedLibraries
            // 
            pnlSelectedLibraries.BackColor = SystemColors.ControlLightLight;
            pnlSelectedLibraries.Controls.Add(gcMigrateLibraries);
            pnlSelectedLibraries.Controls.Add(pnlSelectedLibrariesHeader);
            pnlSelectedLibraries.Dock = DockStyle.Top;
            pnlSelectedLibraries.Location = new Point(0, 0);
            pnlSelectedLibraries.Margin = new Padding(0);
            pnlSelectedLibraries.Name = "pnlSelectedLibraries";
            pnlSelectedLibraries.Padding = new Padding(6, 0, 0, 0);
            pnlSelectedLibraries.Size = new Size(579, 124);
            pnlSelectedLibraries.TabIndex = 0;
            // 
            // gcMigrateLibraries
            // 
            gcMigrateLibraries.Dock = DockStyle.Fill;
            gcMigrateLibraries.Location = new Point(6, 30);
            gcMigrateLibraries.MainView = gvMigrateLibraries;
            gcMigrateLibraries.Margin = new Padding(0);
            gcMigrateLibraries.MaximumSize = new Size(0, 300);
            gcMigrateLibraries.Name = "gcMigrateLibraries";
            gcMigrateLibraries.Size = new Size(573, 94);
            gcMigrateLibraries.TabIndex = 13;
            gcMigrateLibraries.ViewCollection.AddRange(new BaseView[] { gvMigrateLibraries });
            // 
            // gvMigrateLibraries
            // 
            gvMigrateLibraries.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvMigrateLibraries.Appearance.EvenRow.Options.UseBackColor = true;
            gvMigrateLibraries.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvMigrateLibraries.Appearance.OddRow.Options.UseBackColor = true;
            gvMigrateLibraries.BorderStyle = BorderStyles.NoBorder;
            gvMigrateLibraries.Columns.AddRange(new GridColumn[] { colSourceLibraryName, colPreferences });
            gvMigrateLibraries.GridControl = gcMigrateLibraries;
            gvMigrateLibraries.Name = "gvMigrateLibraries";
            gvMigrateLibraries.OptionsCustomization.AllowGroup = false;
            gvMigrateLibraries.OptionsMenu.EnableGroupPanelMenu = false;
            gvMigrateLibraries.OptionsView.EnableAppearanceEvenRow = true;
            gvMigrateLibraries.OptionsView.EnableAppearanceOddRow = true;
            gvMigrateLibraries.OptionsView.ShowColumnHeaders = false;
            gvMigrateLibraries.OptionsView.ShowGroupPanel = false;
            gvMigrateLibraries.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvMigrateLibraries.OptionsView.ShowIndicator = false;
            gvMigrateLibraries.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvMigrateLibraries.PaintStyleName = "MixedXP";
            gvMigrateLibraries.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colSourceLibraryName, DevExpress.Data.ColumnSortOrder.Ascending) });
            gvMigrateLibraries.RowCellClick += GvMigrateLibraries_RowCellClick;
            gvMigrateLibraries.CustomDrawCell += GvMigrateLibraries_CustomDrawCell;
            gvMigrateLibraries.FocusedRowChanged += GvMigrateLibraries_FocusedRowChanged;
            gvMigrateLibraries.CustomColumnSort += GvMigrateLibraries_CustomColumnSort;
            gvMigrateLibraries.RowCountChanged += GvMigrateLibraries_RowCountChanged;
            // 
            // colSourceLibraryName
            // 
            colSourceLibraryName.Caption = "Source Library Name";
            colSourceLibraryName.FieldName = "LibraryName";
            colSourceLibraryName.Name = "colSourceLibraryName";
            colSourceLibraryName.OptionsColumn.AllowEdit = false;
            colSourceLibraryName.OptionsColumn.AllowFocus = false;
            colSourceLibraryName.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colSourceLibraryName.OptionsColumn.AllowMove = false;
            colSourceLibraryName.OptionsColumn.AllowSort = DefaultBoolean.True;
            colSourceLibraryName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colSourceLibraryName.Visible = true;
            colSourceLibraryName.VisibleIndex = 0;
            colSourceLibraryName.Width = 707;
            // 
            // colPreferences
            // 
            colPreferences.Caption = "Preferences";
            colPreferences.FieldName = "ResetCaption";
            colPreferences.Name = "colPreferences";
            colPreferences.OptionsColumn.AllowEdit = false;
            colPreferences.OptionsColumn.AllowFocus = false;
            colPreferences.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colPreferences.OptionsColumn.AllowMove = false;
            colPreferences.OptionsColumn.FixedWidth = true;
            colPreferences.Visible = true;
            colPreferences.VisibleIndex = 1;
            colPreferences.Width = 100;
            // 
            // pnlSelectedLibrariesHeader
            // 
            pnlSelectedLibrariesHeader.BackColor = SystemColors.Window;
            pnlSelectedLibrariesHeader.Controls.Add(lblSelectedLibrariesHeader);
            pnlSelectedLibrariesHeader.Dock = DockStyle.Top;
            pnlSelectedLibrariesHeader.Location = new Point(6, 0);
            pnlSelectedLibrariesHeader.Margin = new Padding(0);
            pnlSelectedLibrariesHeader.Name = "pnlSelectedLibrariesHeader";
            pnlSelectedLibrariesHeader.Size = new Size(573, 30);
            pnlSelectedLibrariesHeader.TabIndex = 12;
            // 
            // lblSelectedLibrariesHeader
            // 
            lblSelectedLibrariesHeader.AutoSize = true;
            lblSelectedLibrariesHeader.BackColor = SystemColors.ControlLightLight;
            lblSelectedLibrariesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblSelectedLibrariesHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblSelectedLibrariesHeader.Location = new Point(3, 4);
            lblSelectedLibrariesHeader.Name = "lblSelectedLibrariesHeader";
            lblSelectedLibrariesHeader.Size = new Size(98, 13);
            lblSelectedLibrariesHeader.TabIndex = 0;
            lblSelectedLibrariesHeader.Text = "Source Libraries";
            // 
            // scConfigureMigration
            // 
            scConfigureMigration.Appearance.BackColor = SystemColors.Window;
            scConfigureMigration.Appearance.BackColor2 = SystemColors.Window;
            scConfigureMigration.Appearance.Options.UseBackColor = true;
            scConfigureMigration.Controls.Add(tlpConfigureMigrationDetails);
            scConfigureMigration.Dock = DockStyle.Fill;
            scConfigureMigration.Location = new Point(0, 124);
            scConfigureMigration.Margin = new Padding(0);
            scConfigureMigration.Name = "scConfigureMigration";
            scConfigureMigration.Size = new Size(579, 492);
            scConfigureMigration.TabIndex = 15;
            // 
            // tlpConfigureMigrationDetails
            // 
            tlpConfigureMigrationDetails.AutoSize = true;
            tlpConfigureMigrationDetails.BackColor = SystemColors.ControlLightLight;
            tlpConfigureMigrationDetails.ColumnCount = 1;
            tlpConfigureMigrationDetails.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpConfigureMigrationDetails.Controls.Add(pnlComponentSettingsCaption, 0, 1);
            tlpConfigureMigrationDetails.Controls.Add(pnlComponentType, 0, 2);
            tlpConfigureMigrationDetails.Controls.Add(pnlNamingTemplates, 0, 7);
            tlpConfigureMigrationDetails.Controls.Add(pnlComponentTemplate, 0, 4);
            tlpConfigureMigrationDetails.Controls.Add(pnlManufacturingInformation, 0, 6);
            tlpConfigureMigrationDetails.Controls.Add(pnlFolders, 0, 3);
            tlpConfigureMigrationDetails.Controls.Add(pnlParameterMapping, 0, 5);
            tlpConfigureMigrationDetails.Dock = DockStyle.Top;
            tlpConfigureMigrationDetails.Location = new Point(0, 0);
            tlpConfigureMigrationDetails.Margin = new Padding(0);
            tlpConfigureMigrationDetails.Name = "tlpConfigureMigrationDetails";
            tlpConfigureMigrationDetails.RowCount = 8;
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle());
            tlpConfigureMigrationDetails.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpConfigureMigrationDetails.Size = new Size(562, 688);
            tlpConfigureMigrationDetails.TabIndex = 18;
            // 
            // pnlComponentSettingsCaption
            // 
            pnlComponentSettingsCaption.BackColor = SystemColors.Control;
            pnlComponentSettingsCaption.Controls.Add(lblComponentSettingsCaption);
            pnlComponentSettingsCaption.Dock = DockStyle.Top;
            pnlComponentSettingsCaption.Location = new Point(0, 0);
            pnlComponentSettingsCaption.Margin = new Padding(0);
            pnlComponentSettingsCaption.Name = "pnlComponentSettingsCaption";
            pnlComponentSettingsCaption.Size = new Size(562, 40);
            pnlComponentSettingsCaption.TabIndex = 18;
            // 
            // lblComponentSettingsCaption
            // 
            lblComponentSettingsCaption.AutoSize = true;
            lblComponentSettingsCaption.Dock = DockStyle.Fill;
            lblComponentSettingsCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblComponentSettingsCaption.ForeColor = SystemColors.ActiveCaptionText;
            lblComponentSettingsCaption.Location = new Point(0, 0);
            lblComponentSettingsCaption.Name = "lblComponentSettingsCaption";
            lblComponentSettingsCaption.Padding = new Padding(2, 18, 2, 2);
            lblComponentSettingsCaption.Size = new Size(126, 33);
            lblComponentSettingsCaption.TabIndex = 0;
            lblComponentSettingsCaption.Text = "Component Settings";
            // 
            // pnlComponentType
            // 
            pnlComponentType.Controls.Add(cbComponentType);
            pnlComponentType.Controls.Add(pnlComponentTypeHeader);
            pnlComponentType.Dock = DockStyle.Top;
            pnlComponentType.Location = new Point(0, 40);
            pnlComponentType.Margin = new Padding(0);
            pnlComponentType.Name = "pnlComponentType";
            pnlComponentType.Padding = new Padding(4, 10, 4, 4);
            pnlComponentType.Size = new Size(562, 40);
            pnlComponentType.TabIndex = 10;
            // 
            // cbComponentType
            // 
            cbComponentType.Dock = DockStyle.Fill;
            cbComponentType.Location = new Point(154, 10);
            cbComponentType.Margin = new Padding(0, 10, 0, 0);
            cbComponentType.Name = "cbComponentType";
            cbComponentType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton() });
            cbComponentType.Properties.MaxLength = 128;
            cbComponentType.Properties.ButtonClick += CbComponentType_Properties_ButtonClick;
            cbComponentType.Size = new Size(404, 20);
            cbComponentType.TabIndex = 17;
            cbComponentType.EditValueChanging += CbComponentType_EditValueChanging;
            cbComponentType.TextChanged += CbComponentType_TextChanged;
            // 
            // pnlComponentTypeHeader
            // 
            pnlComponentTypeHeader.BackColor = SystemColors.Window;
            pnlComponentTypeHeader.Controls.Add(lblComponentTypeHeader);
            pnlComponentTypeHeader.Dock = DockStyle.Left;
            pnlComponentTypeHeader.Location = new Point(4, 10);
            pnlComponentTypeHeader.Margin = new Padding(3, 5, 3, 3);
            pnlComponentTypeHeader.Name = "pnlComponentTypeHeader";
            pnlComponentTypeHeader.Size = new Size(150, 26);
            pnlComponentTypeHeader.TabIndex = 12;
            // 
            // lblComponentTypeHeader
            // 
            lblComponentTypeHeader.Dock = DockStyle.Fill;
            lblComponentTypeHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblComponentTypeHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblComponentTypeHeader.Location = new Point(0, 0);
            lblComponentTypeHeader.Name = "lblComponentTypeHeader";
            lblComponentTypeHeader.Padding = new Padding(0, 4, 5, 0);
            lblComponentTypeHeader.Size = new Size(150, 26);
            lblComponentTypeHeader.TabIndex = 0;
            lblComponentTypeHeader.Text = "Component Type";
            lblComponentTypeHeader.TextAlign = ContentAlignment.TopRight;
            // 
            // pnlNamingTemplates
            // 
            pnlNamingTemplates.Controls.Add(gcNamingTemplates);
            pnlNamingTemplates.Controls.Add(pnlNamingTemplatesHeader);
            pnlNamingTemplates.Dock = DockStyle.Top;
            pnlNamingTemplates.Location = new Point(0, 558);
            pnlNamingTemplates.Margin = new Padding(0);
            pnlNamingTemplates.Name = "pnlNamingTemplates";
            pnlNamingTemplates.Padding = new Padding(6, 2, 6, 2);
            pnlNamingTemplates.Size = new Size(562, 130);
            pnlNamingTemplates.TabIndex = 17;
            // 
            // gcNamingTemplates
            // 
            gcNamingTemplates.Dock = DockStyle.Fill;
            gcNamingTemplates.Location = new Point(6, 32);
            gcNamingTemplates.MainView = gvNamingTemplates;
            gcNamingTemplates.Margin = new Padding(3, 3, 7, 3);
            gcNamingTemplates.MinimumSize = new Size(0, 60);
            gcNamingTemplates.Name = "gcNamingTemplates";
            gcNamingTemplates.Size = new Size(550, 96);
            gcNamingTemplates.TabIndex = 16;
            gcNamingTemplates.ViewCollection.AddRange(new BaseView[] { gvNamingTemplates });
            // 
            // gvNamingTemplates
            // 
            gvNamingTemplates.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvNamingTemplates.Appearance.EvenRow.Options.UseBackColor = true;
            gvNamingTemplates.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvNamingTemplates.Appearance.OddRow.Options.UseBackColor = true;
            gvNamingTemplates.BorderStyle = BorderStyles.NoBorder;
            gvNamingTemplates.Columns.AddRange(new GridColumn[] { colEntity, colTemplate });
            gvNamingTemplates.GridControl = gcNamingTemplates;
            gvNamingTemplates.Name = "gvNamingTemplates";
            gvNamingTemplates.OptionsCustomization.AllowGroup = false;
            gvNamingTemplates.OptionsMenu.EnableColumnMenu = false;
            gvNamingTemplates.OptionsMenu.EnableGroupPanelMenu = false;
            gvNamingTemplates.OptionsView.EnableAppearanceEvenRow = true;
            gvNamingTemplates.OptionsView.EnableAppearanceOddRow = true;
            gvNamingTemplates.OptionsView.ShowGroupPanel = false;
            gvNamingTemplates.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvNamingTemplates.OptionsView.ShowIndicator = false;
            gvNamingTemplates.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvNamingTemplates.PaintStyleName = "MixedXP";
            gvNamingTemplates.CellValueChanged += GvNamingTemplates_CellValueChanged;
            gvNamingTemplates.RowCountChanged += GvNamingTemplates_RowCountChanged;
            // 
            // colEntity
            // 
            colEntity.AppearanceHeader.ForeColor = Color.DimGray;
            colEntity.AppearanceHeader.Options.UseForeColor = true;
            colEntity.Caption = "Entity";
            colEntity.FieldName = "EntityName";
            colEntity.Name = "colEntity";
            colEntity.OptionsColumn.AllowEdit = false;
            colEntity.OptionsColumn.AllowFocus = false;
            colEntity.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colEntity.OptionsColumn.AllowMove = false;
            colEntity.OptionsFilter.AllowFilter = false;
            colEntity.Visible = true;
            colEntity.VisibleIndex = 0;
            colEntity.Width = 119;
            // 
            // colTemplate
            // 
            colTemplate.AppearanceHeader.ForeColor = Color.DimGray;
            colTemplate.AppearanceHeader.Options.UseForeColor = true;
            colTemplate.Caption = "Template";
            colTemplate.FieldName = "Template";
            colTemplate.Name = "colTemplate";
            colTemplate.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colTemplate.OptionsColumn.AllowMove = false;
            colTemplate.OptionsFilter.AllowFilter = false;
            colTemplate.Visible = true;
            colTemplate.VisibleIndex = 1;
            colTemplate.Width = 229;
            // 
            // pnlNamingTemplatesHeader
            // 
            pnlNamingTemplatesHeader.BackColor = SystemColors.Window;
            pnlNamingTemplatesHeader.Controls.Add(lblNamingTemplatesHeader);
            pnlNamingTemplatesHeader.Dock = DockStyle.Top;
            pnlNamingTemplatesHeader.Location = new Point(6, 2);
            pnlNamingTemplatesHeader.Margin = new Padding(3, 5, 3, 3);
            pnlNamingTemplatesHeader.Name = "pnlNamingTemplatesHeader";
            pnlNamingTemplatesHeader.Size = new Size(550, 30);
            pnlNamingTemplatesHeader.TabIndex = 12;
            // 
            // lblNamingTemplatesHeader
            // 
            lblNamingTemplatesHeader.AutoSize = true;
            lblNamingTemplatesHeader.Dock = DockStyle.Fill;
            lblNamingTemplatesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblNamingTemplatesHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblNamingTemplatesHeader.Location = new Point(0, 0);
            lblNamingTemplatesHeader.Name = "lblNamingTemplatesHeader";
            lblNamingTemplatesHeader.Padding = new Padding(2, 10, 2, 2);
            lblNamingTemplatesHeader.Size = new Size(116, 25);
            lblNamingTemplatesHeader.TabIndex = 0;
            lblNamingTemplatesHeader.Text = "Naming Templates";
            // 
            // pnlComponentTemplate
            // 
            pnlComponentTemplate.Controls.Add(cbComponentTemplate);
            pnlComponentTemplate.Controls.Add(pnlComponentTemplateHeader);
            pnlComponentTemplate.Dock = DockStyle.Top;
            pnlComponentTemplate.Location = new Point(0, 112);
            pnlComponentTemplate.Margin = new Padding(0);
            pnlComponentTemplate.Name = "pnlComponentTemplate";
            pnlComponentTemplate.Padding = new Padding(4);
            pnlComponentTemplate.Size = new Size(562, 32);
            pnlComponentTemplate.TabIndex = 14;
            // 
            // cbComponentTemplate
            // 
            cbComponentTemplate.Dock = DockStyle.Fill;
            cbComponentTemplate.Location = new Point(154, 4);
            cbComponentTemplate.Name = "cbComponentTemplate";
            cbComponentTemplate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cbComponentTemplate.Properties.MaxLength = 128;
            cbComponentTemplate.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cbComponentTemplate.Size = new Size(404, 20);
            cbComponentTemplate.TabIndex = 17;
            cbComponentTemplate.SelectedValueChanged += CbComponentTemplate_SelectedValueChanged;
            // 
            // pnlComponentTemplateHeader
            // 
            pnlComponentTemplateHeader.BackColor = SystemColors.Window;
            pnlComponentTemplateHeader.Controls.Add(lblComponentTemplateHeader);
            pnlComponentTemplateHeader.Dock = DockStyle.Left;
            pnlComponentTemplateHeader.Location = new Point(4, 4);
            pnlComponentTemplateHeader.Margin = new Padding(3, 5, 3, 3);
            pnlComponentTemplateHeader.Name = "pnlComponentTemplateHeader";
            pnlComponentTemplateHeader.Size = new Size(150, 24);
            pnlComponentTemplateHeader.TabIndex = 12;
            // 
            // lblComponentTemplateHeader
            // 
            lblComponentTemplateHeader.Dock = DockStyle.Fill;
            lblComponentTemplateHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblComponentTemplateHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblComponentTemplateHeader.Location = new Point(0, 0);
            lblComponentTemplateHeader.Name = "lblComponentTemplateHeader";
            lblComponentTemplateHeader.Padding = new Padding(0, 4, 5, 0);
            lblComponentTemplateHeader.Size = new Size(150, 24);
            lblComponentTemplateHeader.TabIndex = 0;
            lblComponentTemplateHeader.Text = "Component Template";
            lblComponentTemplateHeader.TextAlign = ContentAlignment.TopRight;
            // 
            // pnlManufacturingInformation
            // 
            pnlManufacturingInformation.Controls.Add(pnlPartChoiceButtons);
            pnlManufacturingInformation.Controls.Add(gcManufacturerInformation);
            pnlManufacturingInformation.Controls.Add(pnlPartChoiceFieldsInSourceLibrariesHeader);
            pnlManufacturingInformation.Dock = DockStyle.Top;
            pnlManufacturingInformation.Location = new Point(0, 394);
            pnlManufacturingInformation.Margin = new Padding(0);
            pnlManufacturingInformation.Name = "pnlManufacturingInformation";
            pnlManufacturingInformation.Padding = new Padding(6, 2, 6, 2);
            pnlManufacturingInformation.Size = new Size(562, 164);
            pnlManufacturingInformation.TabIndex = 16;
            // 
            // pnlPartChoiceButtons
            // 
            pnlPartChoiceButtons.BorderStyle = BorderStyles.NoBorder;
            pnlPartChoiceButtons.Controls.Add(btnAddManufacturerInfo);
            pnlPartChoiceButtons.Controls.Add(btnRemoveManufacturerInfo);
            pnlPartChoiceButtons.Dock = DockStyle.Bottom;
            pnlPartChoiceButtons.Location = new Point(6, 131);
            pnlPartChoiceButtons.Name = "pnlPartChoiceButtons";
            pnlPartChoiceButtons.Padding = new Padding(4);
            pnlPartChoiceButtons.Size = new Size(550, 31);
            pnlPartChoiceButtons.TabIndex = 19;
            // 
            // btnAddManufacturerInfo
            // 
            btnAddManufacturerInfo.AllowFocus = false;
            btnAddManufacturerInfo.Appearance.BackColor = SystemColors.Window;
            btnAddManufacturerInfo.Appearance.BackColor2 = SystemColors.Window;
            btnAddManufacturerInfo.Appearance.Options.UseBackColor = true;
            btnAddManufacturerInfo.Dock = DockStyle.Right;
            btnAddManufacturerInfo.Location = new Point(398, 4);
            btnAddManufacturerInfo.Margin = new Padding(0);
            btnAddManufacturerInfo.Name = "btnAddManufacturerInfo";
            btnAddManufacturerInfo.Size = new Size(74, 23);
            btnAddManufacturerInfo.TabIndex = 17;
            btnAddManufacturerInfo.Text = "Add";
            btnAddManufacturerInfo.Click += BtnAddManufacturerInfo_Click;
            // 
            // btnRemoveManufacturerInfo
            // 
            btnRemoveManufacturerInfo.AllowFocus = false;
            btnRemoveManufacturerInfo.Appearance.BackColor = SystemColors.Window;
            btnRemoveManufacturerInfo.Appearance.BackColor2 = SystemColors.Window;
            btnRemoveManufacturerInfo.Appearance.Options.UseBackColor = true;
            btnRemoveManufacturerInfo.Dock = DockStyle.Right;
            btnRemoveManufacturerInfo.Location = new Point(472, 4);
            btnRemoveManufacturerInfo.Margin = new Padding(5);
            btnRemoveManufacturerInfo.Name = "btnRemoveManufacturerInfo";
            btnRemoveManufacturerInfo.Size = new Size(74, 23);
            btnRemoveManufacturerInfo.TabIndex = 18;
            btnRemoveManufacturerInfo.Text = "Remove";
            btnRemoveManufacturerInfo.Click += BtnRemoveManufacturerInfo_Click;
            // 
            // gcManufacturerInformation
            // 
            gcManufacturerInformation.Dock = DockStyle.Fill;
            gcManufacturerInformation.Location = new Point(6, 32);
            gcManufacturerInformation.MainView = gvManufacturerInformation;
            gcManufacturerInformation.MinimumSize = new Size(0, 40);
            gcManufacturerInformation.Name = "gcManufacturerInformation";
            gcManufacturerInformation.RepositoryItems.AddRange(new RepositoryItem[] { ricbSupplyChainFieldList });
            gcManufacturerInformation.Size = new Size(550, 130);
            gcManufacturerInformation.TabIndex = 16;
            gcManufacturerInformation.ViewCollection.AddRange(new BaseView[] { gvManufacturerInformation });
            // 
            // gvManufacturerInformation
            // 
            gvManufacturerInformation.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvManufacturerInformation.Appearance.EvenRow.Options.UseBackColor = true;
            gvManufacturerInformation.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvManufacturerInformation.Appearance.OddRow.Options.UseBackColor = true;
            gvManufacturerInformation.BorderStyle = BorderStyles.NoBorder;
            gvManufacturerInformation.Columns.AddRange(new GridColumn[] { colSourceManufacturerParameter, colSourcePartNumberParameter });
            gvManufacturerInformation.GridControl = gcManufacturerInformation;
            gvManufacturerInformation.Name = "gvManufacturerInformation";
            gvManufacturerInformation.OptionsCustomization.AllowGroup = false;
            gvManufacturerInformation.OptionsMenu.EnableColumnMenu = false;
            gvManufacturerInformation.OptionsMenu.EnableGroupPanelMenu = false;
            gvManufacturerInformation.OptionsView.EnableAppearanceEvenRow = true;
            gvManufacturerInformation.OptionsView.EnableAppearanceOddRow = true;
            gvManufacturerInformation.OptionsView.ShowGroupPanel = false;
            gvManufacturerInformation.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvManufacturerInformation.OptionsView.ShowIndicator = false;
            gvManufacturerInformation.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvManufacturerInformation.PaintStyleName = "MixedXP";
            gvManufacturerInformation.ShowingEditor += GvManufacturerInformation_ShowingEditor;
            gvManufacturerInformation.CellValueChanged += GvManufacturerInformation_CellValueChanged;
            gvManufacturerInformation.RowCountChanged += GvManufacturerInformation_RowCountChanged;
            // 
            // colSourceManufacturerParameter
            // 
            colSourceManufacturerParameter.AppearanceHeader.ForeColor = Color.DimGray;
            colSourceManufacturerParameter.AppearanceHeader.Options.UseForeColor = true;
            colSourceManufacturerParameter.Caption = "Manufacturer parameter in Source Library";
            colSourceManufacturerParameter.ColumnEdit = ricbSupplyChainFieldList;
            colSourceManufacturerParameter.FieldName = "ManufacturerOrSupplierNameFieldName";
            colSourceManufacturerParameter.Name = "colSourceManufacturerParameter";
            colSourceManufacturerParameter.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colSourceManufacturerParameter.OptionsColumn.AllowMove = false;
            colSourceManufacturerParameter.OptionsFilter.AllowFilter = false;
            colSourceManufacturerParameter.Visible = true;
            colSourceManufacturerParameter.VisibleIndex = 0;
            colSourceManufacturerParameter.Width = 131;
            // 
            // ricbSupplyChainFieldList
            // 
            ricbSupplyChainFieldList.AutoHeight = false;
            ricbSupplyChainFieldList.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            ricbSupplyChainFieldList.Name = "ricbSupplyChainFieldList";
            ricbSupplyChainFieldList.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // colSourcePartNumberParameter
            // 
            colSourcePartNumberParameter.AppearanceHeader.ForeColor = Color.DimGray;
            colSourcePartNumberParameter.AppearanceHeader.Options.UseForeColor = true;
            colSourcePartNumberParameter.Caption = "Manufacturer Part Number parameter in Source Library";
            colSourcePartNumberParameter.ColumnEdit = ricbSupplyChainFieldList;
            colSourcePartNumberParameter.FieldName = "ManufacturerOrSupplierPartNumberFieldName";
            colSourcePartNumberParameter.Name = "colSourcePartNumberParameter";
            colSourcePartNumberParameter.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colSourcePartNumberParameter.OptionsColumn.AllowMove = false;
            colSourcePartNumberParameter.OptionsFilter.AllowFilter = false;
            colSourcePartNumberParameter.Visible = true;
            colSourcePartNumberParameter.VisibleIndex = 1;
            colSourcePartNumberParameter.Width = 138;
            // 
            // pnlPartChoiceFieldsInSourceLibrariesHeader
            // 
            pnlPartChoiceFieldsInSourceLibrariesHeader.BackColor = SystemColors.Window;
            pnlPartChoiceFieldsInSourceLibrariesHeader.Controls.Add(lblPartChoiceFieldsInSourceLibrariesHeader);
            pnlPartChoiceFieldsInSourceLibrariesHeader.Dock = DockStyle.Top;
            pnlPartChoiceFieldsInSourceLibrariesHeader.Location = new Point(6, 2);
            pnlPartChoiceFieldsInSourceLibrariesHeader.Margin = new Padding(3, 5, 3, 3);
            pnlPartChoiceFieldsInSourceLibrariesHeader.Name = "pnlPartChoiceFieldsInSourceLibrariesHeader";
            pnlPartChoiceFieldsInSourceLibrariesHeader.Size = new Size(550, 30);
            pnlPartChoiceFieldsInSourceLibrariesHeader.TabIndex = 12;
            // 
            // lblPartChoiceFieldsInSourceLibrariesHeader
            // 
            lblPartChoiceFieldsInSourceLibrariesHeader.AutoSize = true;
            lblPartChoiceFieldsInSourceLibrariesHeader.Dock = DockStyle.Fill;
            lblPartChoiceFieldsInSourceLibrariesHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblPartChoiceFieldsInSourceLibrariesHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblPartChoiceFieldsInSourceLibrariesHeader.Location = new Point(0, 0);
            lblPartChoiceFieldsInSourceLibrariesHeader.Name = "lblPartChoiceFieldsInSourceLibrariesHeader";
            lblPartChoiceFieldsInSourceLibrariesHeader.Padding = new Padding(2, 10, 2, 2);
            lblPartChoiceFieldsInSourceLibrariesHeader.Size = new Size(217, 25);
            lblPartChoiceFieldsInSourceLibrariesHeader.TabIndex = 0;
            lblPartChoiceFieldsInSourceLibrariesHeader.Text = "Part Choice Fields in Source Libraries";
            // 
            // pnlFolders
            // 
            pnlFolders.Controls.Add(cbFolderPath);
            pnlFolders.Controls.Add(pnlFoldersHeader);
            pnlFolders.Dock = DockStyle.Top;
            pnlFolders.Location = new Point(0, 80);
            pnlFolders.Margin = new Padding(0);
            pnlFolders.Name = "pnlFolders";
            pnlFolders.Padding = new Padding(4);
            pnlFolders.Size = new Size(562, 32);
            pnlFolders.TabIndex = 12;
            // 
            // cbFolderPath
            // 
            cbFolderPath.Dock = DockStyle.Fill;
            cbFolderPath.Location = new Point(154, 4);
            cbFolderPath.Name = "cbFolderPath";
            cbFolderPath.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton() });
            cbFolderPath.Properties.MaxLength = 128;
            cbFolderPath.Properties.ButtonClick += CbFolderPath_Properties_ButtonClick;
            cbFolderPath.Size = new Size(404, 20);
            cbFolderPath.TabIndex = 16;
            cbFolderPath.EditValueChanging += CbFolderPath_EditValueChanging;
            cbFolderPath.TextChanged += CbFolderPath_TextChanged;
            // 
            // pnlFoldersHeader
            // 
            pnlFoldersHeader.BackColor = SystemColors.Window;
            pnlFoldersHeader.Controls.Add(lblPanelFolderHeader);
            pnlFoldersHeader.Dock = DockStyle.Left;
            pnlFoldersHeader.Location = new Point(4, 4);
            pnlFoldersHeader.Margin = new Padding(3, 5, 3, 3);
            pnlFoldersHeader.Name = "pnlFoldersHeader";
            pnlFoldersHeader.Size = new Size(150, 24);
            pnlFoldersHeader.TabIndex = 12;
            // 
            // lblPanelFolderHeader
            // 
            lblPanelFolderHeader.Dock = DockStyle.Fill;
            lblPanelFolderHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblPanelFolderHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblPanelFolderHeader.Location = new Point(0, 0);
            lblPanelFolderHeader.Name = "lblPanelFolderHeader";
            lblPanelFolderHeader.Padding = new Padding(0, 4, 5, 0);
            lblPanelFolderHeader.Size = new Size(150, 24);
            lblPanelFolderHeader.TabIndex = 0;
            lblPanelFolderHeader.Text = "Folders";
            lblPanelFolderHeader.TextAlign = ContentAlignment.TopRight;
            // 
            // pnlParameterMapping
            // 
            pnlParameterMapping.Controls.Add(cbParameterMappingCheckAll);
            pnlParameterMapping.Controls.Add(gcParameterMapping);
            pnlParameterMapping.Controls.Add(pnlParameterMappingHeader);
            pnlParameterMapping.Dock = DockStyle.Top;
            pnlParameterMapping.Location = new Point(0, 144);
            pnlParameterMapping.Margin = new Padding(0);
            pnlParameterMapping.Name = "pnlParameterMapping";
            pnlParameterMapping.Padding = new Padding(6, 0, 6, 0);
            pnlParameterMapping.Size = new Size(562, 250);
            pnlParameterMapping.TabIndex = 15;
            // 
            // cbParameterMappingCheckAll
            // 
            cbParameterMappingCheckAll.AutoSize = true;
            cbParameterMappingCheckAll.Location = new Point(22, 32);
            cbParameterMappingCheckAll.Name = "cbParameterMappingCheckAll";
            cbParameterMappingCheckAll.Size = new Size(15, 14);
            cbParameterMappingCheckAll.TabIndex = 14;
            cbParameterMappingCheckAll.UseVisualStyleBackColor = true;
            // 
            // gcParameterMapping
            // 
            gcParameterMapping.Dock = DockStyle.Fill;
            gcParameterMapping.Location = new Point(6, 30);
            gcParameterMapping.MainView = gvParameterMapping;
            gcParameterMapping.Name = "gcParameterMapping";
            gcParameterMapping.RepositoryItems.AddRange(new RepositoryItem[] { riceIsImportParameter, ricbSourceParameter, ricbParameterType });
            gcParameterMapping.Size = new Size(550, 220);
            gcParameterMapping.TabIndex = 13;
            gcParameterMapping.ViewCollection.AddRange(new BaseView[] { gvParameterMapping });
            gcParameterMapping.EditorKeyDown += GcParameterMapping_EditorKeyDown;
            // 
            // gvParameterMapping
            // 
            gvParameterMapping.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvParameterMapping.Appearance.EvenRow.Options.UseBackColor = true;
            gvParameterMapping.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvParameterMapping.Appearance.OddRow.Options.UseBackColor = true;
            gvParameterMapping.BorderStyle = BorderStyles.NoBorder;
            gvParameterMapping.Columns.AddRange(new GridColumn[] { colIsImport, colVaultParameter, colSourceParameter, colType });
            gvParameterMapping.GridControl = gcParameterMapping;
            gvParameterMapping.Name = "gvParameterMapping";
            gvParameterMapping.OptionsCustomization.AllowGroup = false;
            gvParameterMapping.OptionsMenu.EnableColumnMenu = false;
            gvParameterMapping.OptionsMenu.EnableGroupPanelMenu = false;
            gvParameterMapping.OptionsView.EnableAppearanceEvenRow = true;
            gvParameterMapping.OptionsView.EnableAppearanceOddRow = true;
            gvParameterMapping.OptionsView.ShowGroupPanel = false;
            gvParameterMapping.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvParameterMapping.OptionsView.ShowIndicator = false;
            gvParameterMapping.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvParameterMapping.PaintStyleName = "MixedXP";
            gvParameterMapping.CustomDrawCell += GvParameterMapping_CustomDrawCell;
            gvParameterMapping.ShowingEditor += GvParameterMapping_ShowingEditor;
            gvParameterMapping.FocusedRowChanged += GvParameterMapping_FocusedRowChanged;
            gvParameterMapping.CellValueChanged += GvParameterMapping_CellValueChanged;
            gvParameterMapping.CustomColumnSort += GvParameterMapping_CustomColumnSort;
            gvParameterMapping.CustomRowFilter += GvParameterMapping_CustomRowFilter;
            gvParameterMapping.KeyDown += GvParameterMapping_KeyDown;
            gvParameterMapping.RowCountChanged += GvParameterMapping_RowCountChanged;
            // 
            // colIsImport
            // 
            colIsImport.Caption = " ";
            colIsImport.ColumnEdit = riceIsImportParameter;
            colIsImport.FieldName = "IsImport";
            colIsImport.Name = "colIsImport";
            colIsImport.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colIsImport.OptionsColumn.AllowMove = false;
            colIsImport.OptionsColumn.AllowSize = false;
            colIsImport.OptionsColumn.AllowSort = DefaultBoolean.False;
            colIsImport.OptionsColumn.FixedWidth = true;
            colIsImport.Visible = true;
            colIsImport.VisibleIndex = 0;
            colIsImport.Width = 44;
            // 
            // riceIsImportParameter
            // 
            riceIsImportParameter.AutoHeight = false;
            riceIsImportParameter.Name = "riceIsImportParameter";
            // 
            // colVaultParameter
            // 
            colVaultParameter.AppearanceHeader.ForeColor = Color.DimGray;
            colVaultParameter.AppearanceHeader.Options.UseForeColor = true;
            colVaultParameter.Caption = "Vault Parameter";
            colVaultParameter.FieldName = "VaultParameter";
            colVaultParameter.Name = "colVaultParameter";
            colVaultParameter.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colVaultParameter.OptionsColumn.AllowMove = false;
            colVaultParameter.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colVaultParameter.Visible = true;
            colVaultParameter.VisibleIndex = 1;
            colVaultParameter.Width = 100;
            // 
            // colSourceParameter
            // 
            colSourceParameter.AppearanceHeader.ForeColor = Color.DimGray;
            colSourceParameter.AppearanceHeader.Options.UseForeColor = true;
            colSourceParameter.Caption = "Source Library Parameter";
            colSourceParameter.ColumnEdit = ricbSourceParameter;
            colSourceParameter.FieldName = "SourceParameter";
            colSourceParameter.Name = "colSourceParameter";
            colSourceParameter.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colSourceParameter.OptionsColumn.AllowMove = false;
            colSourceParameter.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colSourceParameter.Visible = true;
            colSourceParameter.VisibleIndex = 2;
            colSourceParameter.Width = 97;
            // 
            // ricbSourceParameter
            // 
            ricbSourceParameter.AutoHeight = false;
            ricbSourceParameter.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            ricbSourceParameter.Name = "ricbSourceParameter";
            ricbSourceParameter.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // colType
            // 
            colType.AppearanceHeader.ForeColor = Color.DimGray;
            colType.AppearanceHeader.Options.UseForeColor = true;
            colType.Caption = "Type";
            colType.ColumnEdit = ricbParameterType;
            colType.FieldName = "Type";
            colType.Name = "colType";
            colType.OptionsColumn.AllowGroup = DefaultBoolean.False;
            colType.OptionsColumn.AllowMove = false;
            colType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colType.Visible = true;
            colType.VisibleIndex = 3;
            colType.Width = 108;
            // 
            // ricbParameterType
            // 
            ricbParameterType.AutoHeight = false;
            ricbParameterType.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            ricbParameterType.Name = "ricbParameterType";
            ricbParameterType.Sorted = true;
            ricbParameterType.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // pnlParameterMappingHeader
            // 
            pnlParameterMappingHeader.BackColor = SystemColors.Window;
            pnlParameterMappingHeader.Controls.Add(lblParameterMappingHeader);
            pnlParameterMappingHeader.Dock = DockStyle.Top;
            pnlParameterMappingHeader.Location = new Point(6, 0);
            pnlParameterMappingHeader.Margin = new Padding(3, 5, 3, 3);
            pnlParameterMappingHeader.Name = "pnlParameterMappingHeader";
            pnlParameterMappingHeader.Size = new Size(550, 30);
            pnlParameterMappingHeader.TabIndex = 12;
            // 
            // lblParameterMappingHeader
            // 
            lblParameterMappingHeader.AutoSize = true;
            lblParameterMappingHeader.Dock = DockStyle.Fill;
            lblParameterMappingHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblParameterMappingHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblParameterMappingHeader.Location = new Point(0, 0);
            lblParameterMappingHeader.Margin = new Padding(0);
            lblParameterMappingHeader.Name = "lblParameterMappingHeader";
            lblParameterMappingHeader.Padding = new Padding(2, 10, 2, 2);
            lblParameterMappingHeader.Size = new Size(123, 25);
            lblParameterMappingHeader.TabIndex = 0;
            lblParameterMappingHeader.Text = "Parameter Mapping";
            // 
            // splConfigureMigration
            // 
            splConfigureMigration.Dock = DockStyle.Right;
            splConfigureMigration.Location = new Point(579, 0);
            splConfigureMigration.Name = "splConfigureMigration";
            splConfigureMigration.Size = new Size(5, 616);
            splConfigureMigration.TabIndex = 4;
            splConfigureMigration.TabStop = false;
            splConfigureMigration.SplitterMoved += SplConfigureMigration_SplitterMoved;
            // 
            // pnlConfigureMigrationRight
            // 
            pnlConfigureMigrationRight.Controls.Add(tlFolderStructurePreview);
            pnlConfigureMigrationRight.Controls.Add(pnlFolderStructurePreviewHeader);
            pnlConfigureMigrationRight.Dock = DockStyle.Right;
            pnlConfigureMigrationRight.Location = new Point(584, 0);
            pnlConfigureMigrationRight.Margin = new Padding(0);
            pnlConfigureMigrationRight.Name = "pnlConfigureMigrationRight";
            pnlConfigureMigrationRight.Size = new Size(220, 616);
            pnlConfigureMigrationRight.TabIndex = 3;
            // 
            // tlFolderStructurePreview
            // 
            tlFolderStructurePreview.BorderStyle = BorderStyles.NoBorder;
            tlFolderStructurePreview.Dock = DockStyle.Fill;
            tlFolderStructurePreview.Location = new Point(0, 30);
            tlFolderStructurePreview.Margin = new Padding(0);
            tlFolderStructurePreview.Name = "tlFolderStructurePreview";
            tlFolderStructurePreview.OptionsBehavior.Editable = false;
            tlFolderStructurePreview.OptionsSelection.EnableAppearanceFocusedCell = false;
            tlFolderStructurePreview.OptionsSelection.EnableAppearanceFocusedRow = false;
            tlFolderStructurePreview.OptionsView.ShowColumns = false;
            tlFolderStructurePreview.OptionsView.ShowHorzLines = false;
            tlFolderStructurePreview.OptionsView.ShowIndicator = false;
            tlFolderStructurePreview.OptionsView.ShowVertLines = false;
            tlFolderStructurePreview.SelectImageList = ilPreviewTree;
            tlFolderStructurePreview.Size = new Size(220, 586);
            tlFolderStructurePreview.TabIndex = 15;
            tlFolderStructurePreview.CustomDrawNodeCell += TlFolderStructurePreview_CustomDrawNodeCell;
            // 
            // ilPreviewTree
            // 
            ilPreviewTree.ImageStream = (ImageListStreamer)resources.GetObject("ilPreviewTree.ImageStream");
            ilPreviewTree.TransparentColor = Color.Transparent;
            ilPreviewTree.Images.SetKeyName(0, "ComponentLibrary.png");
            ilPreviewTree.Images.SetKeyName(1, "FootprintLibrary.png");
            // 
            // pnlFolderStructurePreviewHeader
            // 
            pnlFolderStructurePreviewHeader.BackColor = SystemColors.Window;
            pnlFolderStructurePreviewHeader.Controls.Add(lblFolderStructurePreviewHeader);
            pnlFolderStructurePreviewHeader.Dock = DockStyle.Top;
            pnlFolderStructurePreviewHeader.Location = new Point(0, 0);
            pnlFolderStructurePreviewHeader.Margin = new Padding(0);
            pnlFolderStructurePreviewHeader.Name = "pnlFolderStructurePreviewHeader";
            pnlFolderStructurePreviewHeader.Size = new Size(220, 30);
            pnlFolderStructurePreviewHeader.TabIndex = 12;
            // 
            // lblFolderStructurePreviewHeader
            // 
            lblFolderStructurePreviewHeader.AutoSize = true;
            lblFolderStructurePreviewHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblFolderStructurePreviewHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblFolderStructurePreviewHeader.Location = new Point(3, 4);
            lblFolderStructurePreviewHeader.Name = "lblFolderStructurePreviewHeader";
            lblFolderStructurePreviewHeader.Size = new Size(147, 13);
            lblFolderStructurePreviewHeader.TabIndex = 0;
            lblFolderStructurePreviewHeader.Text = "Folder Structure Preview";
            // 
            // bvccPreview
            // 
            bvccPreview.Appearance.BackColor = SystemColors.Control;
            bvccPreview.Appearance.Options.UseBackColor = true;
            bvccPreview.Controls.Add(tlpPreview);
            bvccPreview.Location = new Point(150, 0);
            bvccPreview.Margin = new Padding(0);
            bvccPreview.Name = "bvccPreview";
            bvccPreview.Size = new Size(816, 668);
            bvccPreview.TabIndex = 2;
            // 
            // tlpPreview
            // 
            tlpPreview.ColumnCount = 1;
            tlpPreview.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpPreview.Controls.Add(pnlPreviewButtons, 0, 1);
            tlpPreview.Controls.Add(pnlPreview, 0, 0);
            tlpPreview.Dock = DockStyle.Fill;
            tlpPreview.Location = new Point(0, 0);
            tlpPreview.Margin = new Padding(0);
            tlpPreview.Name = "tlpPreview";
            tlpPreview.Padding = new Padding(6);
            tlpPreview.RowCount = 2;
            tlpPreview.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpPreview.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpPreview.Size = new Size(816, 668);
            tlpPreview.TabIndex = 8;
            // 
            // pnlPreviewButtons
            // 
            pnlPreviewButtons.Appearance.BackColor = SystemColors.Control;
            pnlPreviewButtons.Appearance.Options.UseBackColor = true;
            pnlPreviewButtons.BorderStyle = BorderStyles.NoBorder;
            pnlPreviewButtons.Controls.Add(btnBackToConfigureMigration);
            pnlPreviewButtons.Controls.Add(btnCancel3);
            pnlPreviewButtons.Controls.Add(btnMigrate);
            pnlPreviewButtons.Dock = DockStyle.Fill;
            pnlPreviewButtons.Location = new Point(6, 622);
            pnlPreviewButtons.Margin = new Padding(0);
            pnlPreviewButtons.Name = "pnlPreviewButtons";
            pnlPreviewButtons.Size = new Size(804, 40);
            pnlPreviewButtons.TabIndex = 0;
            // 
            // btnBackToConfigureMigration
            // 
            btnBackToConfigureMigration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBackToConfigureMigration.Location = new Point(641, 12);
            btnBackToConfigureMigration.Name = "btnBackToConfigureMigration";
            btnBackToConfigureMigration.Size = new Size(74, 23);
            btnBackToConfigureMigration.TabIndex = 5;
            btnBackToConfigureMigration.Text = "< Back";
            btnBackToConfigureMigration.Click += BtnBackToConfigureMigration_Click;
            // 
            // btnCancel3
            // 
            btnCancel3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel3.Location = new Point(559, 12);
            btnCancel3.Name = "btnCancel3";
            btnCancel3.Size = new Size(74, 23);
            btnCancel3.TabIndex = 4;
            btnCancel3.Text = "Cancel";
            btnCancel3.Visible = false;
            btnCancel3.Click += BtnCancel_Click;
            // 
            // btnMigrate
            // 
            btnMigrate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMigrate.Location = new Point(722, 12);
            btnMigrate.Name = "btnMigrate";
            btnMigrate.Size = new Size(74, 23);
            btnMigrate.TabIndex = 6;
            btnMigrate.Text = "Migrate";
            btnMigrate.Click += BtnMigrate_Click;
            // 
            // pnlPreview
            // 
            pnlPreview.BackColor = SystemColors.Control;
            pnlPreview.Controls.Add(pnlPreviewDetails);
            pnlPreview.Controls.Add(splPreview);
            pnlPreview.Controls.Add(pnlPreviewTree);
            pnlPreview.Dock = DockStyle.Fill;
            pnlPreview.Location = new Point(6, 6);
            pnlPreview.Margin = new Padding(0);
            pnlPreview.Name = "pnlPreview";
            pnlPreview.Size = new Size(804, 616);
            pnlPreview.TabIndex = 7;
            // 
            // pnlPreviewDetails
            // 
            pnlPreviewDetails.BackColor = SystemColors.Control;
            pnlPreviewDetails.Controls.Add(pnlPreviewComponentList);
            pnlPreviewDetails.Controls.Add(tcComponentInfo);
            pnlPreviewDetails.Dock = DockStyle.Fill;
            pnlPreviewDetails.Location = new Point(225, 0);
            pnlPreviewDetails.Margin = new Padding(0);
            pnlPreviewDetails.Name = "pnlPreviewDetails";
            pnlPreviewDetails.Size = new Size(579, 616);
            pnlPreviewDetails.TabIndex = 2;
            // 
            // pnlPreviewComponentList
            // 
            pnlPreviewComponentList.Appearance.BackColor = SystemColors.ControlLightLight;
            pnlPreviewComponentList.Appearance.Options.UseBackColor = true;
            pnlPreviewComponentList.BorderStyle = BorderStyles.NoBorder;
            pnlPreviewComponentList.Controls.Add(gcPreviewComponentList);
            pnlPreviewComponentList.Controls.Add(pnlPreviewDetailsHeader);
            pnlPreviewComponentList.Dock = DockStyle.Fill;
            pnlPreviewComponentList.Location = new Point(0, 0);
            pnlPreviewComponentList.Margin = new Padding(0);
            pnlPreviewComponentList.Name = "pnlPreviewComponentList";
            pnlPreviewComponentList.Padding = new Padding(4, 0, 0, 0);
            pnlPreviewComponentList.Size = new Size(579, 448);
            pnlPreviewComponentList.TabIndex = 17;
            // 
            // gcPreviewComponentList
            // 
            gcPreviewComponentList.Dock = DockStyle.Fill;
            gcPreviewComponentList.Location = new Point(4, 20);
            gcPreviewComponentList.MainView = gvPreviewComponentList;
            gcPreviewComponentList.Margin = new Padding(0);
            gcPreviewComponentList.Name = "gcPreviewComponentList";
            gcPreviewComponentList.RepositoryItems.AddRange(new RepositoryItem[] { riState, repositoryItemPopupContainerEdit1, riFolderContentType, riContentType });
            gcPreviewComponentList.Size = new Size(575, 428);
            gcPreviewComponentList.TabIndex = 14;
            gcPreviewComponentList.ViewCollection.AddRange(new BaseView[] { gvPreviewComponentList });
            // 
            // gvPreviewComponentList
            // 
            gvPreviewComponentList.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvPreviewComponentList.Appearance.EvenRow.Options.UseBackColor = true;
            gvPreviewComponentList.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvPreviewComponentList.Appearance.OddRow.Options.UseBackColor = true;
            gvPreviewComponentList.BorderStyle = BorderStyles.NoBorder;
            gvPreviewComponentList.Columns.AddRange(new GridColumn[] { colComponent, colPreviewComponentState, colPreviewContentType, colPreviewComponentID, colPreviewComponentComment, colPreviewComponentSymbolName, colPreviewComponentDescription, colPreviewComponentComponentType });
            gvPreviewComponentList.GridControl = gcPreviewComponentList;
            gvPreviewComponentList.Name = "gvPreviewComponentList";
            gvPreviewComponentList.OptionsCustomization.AllowGroup = false;
            gvPreviewComponentList.OptionsMenu.EnableColumnMenu = false;
            gvPreviewComponentList.OptionsMenu.EnableGroupPanelMenu = false;
            gvPreviewComponentList.OptionsSelection.MultiSelect = true;
            gvPreviewComponentList.OptionsView.ColumnAutoWidth = false;
            gvPreviewComponentList.OptionsView.EnableAppearanceEvenRow = true;
            gvPreviewComponentList.OptionsView.EnableAppearanceOddRow = true;
            gvPreviewComponentList.OptionsView.ShowGroupPanel = false;
            gvPreviewComponentList.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvPreviewComponentList.OptionsView.ShowIndicator = false;
            gvPreviewComponentList.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvPreviewComponentList.PaintStyleName = "MixedXP";
            gvPreviewComponentList.RowCellClick += GvPreviewComponentList_RowCellClick;
            gvPreviewComponentList.FocusedRowChanged += GvPreviewComponentList_FocusedRowChanged;
            gvPreviewComponentList.KeyDown += GvPreviewComponentList_KeyDown;
            gvPreviewComponentList.MouseUp += GvPreviewComponentList_MouseUp;
            // 
            // colComponent
            // 
            colComponent.Caption = CColumnNameComponentHolder;
            colComponent.FieldName = CColumnNameComponentHolder;
            colComponent.Name = "colComponent";
            colComponent.OptionsColumn.AllowFocus = false;
            colComponent.Tag = 1;
            // 
            // colPreviewComponentState
            // 
            colPreviewComponentState.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentState.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentState.Caption = "StateImage";
            colPreviewComponentState.ColumnEdit = riState;
            colPreviewComponentState.FieldName = "StateImage";
            colPreviewComponentState.Name = "colPreviewComponentState";
            colPreviewComponentState.OptionsColumn.AllowEdit = false;
            colPreviewComponentState.OptionsColumn.AllowFocus = false;
            colPreviewComponentState.OptionsColumn.AllowMove = false;
            colPreviewComponentState.OptionsColumn.AllowSize = false;
            colPreviewComponentState.OptionsColumn.FixedWidth = true;
            colPreviewComponentState.OptionsColumn.ShowCaption = false;
            colPreviewComponentState.OptionsFilter.AllowFilter = false;
            colPreviewComponentState.Tag = 1;
            colPreviewComponentState.Visible = true;
            colPreviewComponentState.VisibleIndex = 0;
            colPreviewComponentState.Width = 20;
            // 
            // riState
            // 
            riState.Name = "riState";
            // 
            // colPreviewContentType
            // 
            colPreviewContentType.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewContentType.AppearanceHeader.Options.UseForeColor = true;
            colPreviewContentType.Caption = "ContentType";
            colPreviewContentType.ColumnEdit = riContentType;
            colPreviewContentType.FieldName = "ContentType";
            colPreviewContentType.Name = "colPreviewContentType";
            colPreviewContentType.OptionsColumn.AllowEdit = false;
            colPreviewContentType.OptionsColumn.AllowFocus = false;
            colPreviewContentType.OptionsColumn.AllowMove = false;
            colPreviewContentType.OptionsColumn.AllowSize = false;
            colPreviewContentType.OptionsColumn.FixedWidth = true;
            colPreviewContentType.OptionsColumn.ShowCaption = false;
            colPreviewContentType.OptionsFilter.AllowFilter = false;
            colPreviewContentType.Tag = 1;
            colPreviewContentType.Visible = true;
            colPreviewContentType.VisibleIndex = 1;
            colPreviewContentType.Width = 20;
            // 
            // riContentType
            // 
            riContentType.Name = "riContentType";
            // 
            // colPreviewComponentID
            // 
            colPreviewComponentID.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colPreviewComponentID.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentID.AppearanceHeader.Options.UseFont = true;
            colPreviewComponentID.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentID.Caption = "ID";
            colPreviewComponentID.FieldName = "ID";
            colPreviewComponentID.Name = "colPreviewComponentID";
            colPreviewComponentID.OptionsColumn.AllowEdit = false;
            colPreviewComponentID.OptionsColumn.AllowFocus = false;
            colPreviewComponentID.OptionsColumn.AllowMove = false;
            colPreviewComponentID.Tag = 1;
            colPreviewComponentID.Visible = true;
            colPreviewComponentID.VisibleIndex = 2;
            colPreviewComponentID.Width = 150;
            // 
            // colPreviewComponentComment
            // 
            colPreviewComponentComment.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colPreviewComponentComment.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentComment.AppearanceHeader.Options.UseFont = true;
            colPreviewComponentComment.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentComment.Caption = "Comment";
            colPreviewComponentComment.FieldName = "Comment";
            colPreviewComponentComment.Name = "colPreviewComponentComment";
            colPreviewComponentComment.OptionsColumn.AllowEdit = false;
            colPreviewComponentComment.OptionsColumn.AllowFocus = false;
            colPreviewComponentComment.OptionsColumn.AllowMove = false;
            colPreviewComponentComment.Tag = 1;
            colPreviewComponentComment.Visible = true;
            colPreviewComponentComment.VisibleIndex = 3;
            colPreviewComponentComment.Width = 150;
            // 
            // colPreviewComponentSymbolName
            // 
            colPreviewComponentSymbolName.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colPreviewComponentSymbolName.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentSymbolName.AppearanceHeader.Options.UseFont = true;
            colPreviewComponentSymbolName.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentSymbolName.Caption = "Symbol Name";
            colPreviewComponentSymbolName.FieldName = CColumnNameSymbolName;
            colPreviewComponentSymbolName.Name = "colPreviewComponentSymbolName";
            colPreviewComponentSymbolName.OptionsColumn.AllowEdit = false;
            colPreviewComponentSymbolName.OptionsColumn.AllowFocus = false;
            colPreviewComponentSymbolName.OptionsColumn.AllowMove = false;
            colPreviewComponentSymbolName.Tag = 1;
            colPreviewComponentSymbolName.Visible = true;
            colPreviewComponentSymbolName.VisibleIndex = 4;
            colPreviewComponentSymbolName.Width = 150;
            // 
            // colPreviewComponentDescription
            // 
            colPreviewComponentDescription.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colPreviewComponentDescription.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentDescription.AppearanceHeader.Options.UseFont = true;
            colPreviewComponentDescription.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentDescription.Caption = "Description";
            colPreviewComponentDescription.FieldName = "Description";
            colPreviewComponentDescription.Name = "colPreviewComponentDescription";
            colPreviewComponentDescription.OptionsColumn.AllowEdit = false;
            colPreviewComponentDescription.OptionsColumn.AllowFocus = false;
            colPreviewComponentDescription.OptionsColumn.AllowMove = false;
            colPreviewComponentDescription.Tag = 1;
            colPreviewComponentDescription.Visible = true;
            colPreviewComponentDescription.VisibleIndex = 5;
            colPreviewComponentDescription.Width = 150;
            // 
            // colPreviewComponentComponentType
            // 
            colPreviewComponentComponentType.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colPreviewComponentComponentType.AppearanceHeader.ForeColor = Color.DimGray;
            colPreviewComponentComponentType.AppearanceHeader.Options.UseFont = true;
            colPreviewComponentComponentType.AppearanceHeader.Options.UseForeColor = true;
            colPreviewComponentComponentType.Caption = "Component Type";
            colPreviewComponentComponentType.FieldName = "ComponentType";
            colPreviewComponentComponentType.Name = "colPreviewComponentComponentType";
            colPreviewComponentComponentType.OptionsColumn.AllowEdit = false;
            colPreviewComponentComponentType.OptionsColumn.AllowFocus = false;
            colPreviewComponentComponentType.OptionsColumn.AllowMove = false;
            colPreviewComponentComponentType.Tag = 1;
            colPreviewComponentComponentType.Visible = true;
            colPreviewComponentComponentType.VisibleIndex = 6;
            colPreviewComponentComponentType.Width = 150;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            repositoryItemPopupContainerEdit1.AutoHeight = false;
            repositoryItemPopupContainerEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // riFolderContentType
            // 
            riFolderContentType.Name = "riFolderContentType";
            // 
            // pnlPreviewDetailsHeader
            // 
            pnlPreviewDetailsHeader.BackColor = SystemColors.ControlLightLight;
            pnlPreviewDetailsHeader.Controls.Add(lblPreviewDetailsHeader);
            pnlPreviewDetailsHeader.Dock = DockStyle.Top;
            pnlPreviewDetailsHeader.Location = new Point(4, 0);
            pnlPreviewDetailsHeader.Margin = new Padding(0);
            pnlPreviewDetailsHeader.Name = "pnlPreviewDetailsHeader";
            pnlPreviewDetailsHeader.Size = new Size(575, 20);
            pnlPreviewDetailsHeader.TabIndex = 13;
            // 
            // lblPreviewDetailsHeader
            // 
            lblPreviewDetailsHeader.AutoSize = true;
            lblPreviewDetailsHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblPreviewDetailsHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblPreviewDetailsHeader.Location = new Point(3, 4);
            lblPreviewDetailsHeader.Name = "lblPreviewDetailsHeader";
            lblPreviewDetailsHeader.Size = new Size(53, 13);
            lblPreviewDetailsHeader.TabIndex = 0;
            lblPreviewDetailsHeader.Text = "<None>";
            // 
            // tcComponentInfo
            // 
            tcComponentInfo.Appearance.BackColor = SystemColors.Control;
            tcComponentInfo.Appearance.BackColor2 = SystemColors.Control;
            tcComponentInfo.Appearance.ForeColor = SystemColors.Window;
            tcComponentInfo.Appearance.Options.UseBackColor = true;
            tcComponentInfo.Appearance.Options.UseForeColor = true;
            tcComponentInfo.BorderStyle = BorderStyles.NoBorder;
            tcComponentInfo.BorderStylePage = BorderStyles.NoBorder;
            tcComponentInfo.Dock = DockStyle.Bottom;
            tcComponentInfo.Location = new Point(0, 448);
            tcComponentInfo.Name = "tcComponentInfo";
            tcComponentInfo.SelectedTabPage = tpComponentDetails;
            tcComponentInfo.Size = new Size(579, 168);
            tcComponentInfo.TabIndex = 16;
            tcComponentInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tpComponentDetails, tpComponentPartChoices, tpComponentModels });
            // 
            // tpComponentDetails
            // 
            tpComponentDetails.Controls.Add(gcComponentDetails);
            tpComponentDetails.Margin = new Padding(0);
            tpComponentDetails.Name = "tpComponentDetails";
            tpComponentDetails.Size = new Size(573, 140);
            tpComponentDetails.Text = "Details";
            // 
            // gcComponentDetails
            // 
            gcComponentDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gcComponentDetails.Location = new Point(2, 2);
            gcComponentDetails.MainView = gvComponentDetails;
            gcComponentDetails.Margin = new Padding(11, 3, 11, 3);
            gcComponentDetails.Name = "gcComponentDetails";
            gcComponentDetails.RepositoryItems.AddRange(new RepositoryItem[] { riComponentDetailsStateImage });
            gcComponentDetails.Size = new Size(576, 134);
            gcComponentDetails.TabIndex = 15;
            gcComponentDetails.ViewCollection.AddRange(new BaseView[] { gvComponentDetails });
            // 
            // gvComponentDetails
            // 
            gvComponentDetails.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvComponentDetails.Appearance.EvenRow.Options.UseBackColor = true;
            gvComponentDetails.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvComponentDetails.Appearance.OddRow.Options.UseBackColor = true;
            gvComponentDetails.BorderStyle = BorderStyles.NoBorder;
            gvComponentDetails.Columns.AddRange(new GridColumn[] { colComponentDetailsStateImage, colComponentDetailsMessage });
            gvComponentDetails.GridControl = gcComponentDetails;
            gvComponentDetails.Name = "gvComponentDetails";
            gvComponentDetails.OptionsCustomization.AllowGroup = false;
            gvComponentDetails.OptionsMenu.EnableColumnMenu = false;
            gvComponentDetails.OptionsMenu.EnableGroupPanelMenu = false;
            gvComponentDetails.OptionsView.EnableAppearanceEvenRow = true;
            gvComponentDetails.OptionsView.EnableAppearanceOddRow = true;
            gvComponentDetails.OptionsView.ShowColumnHeaders = false;
            gvComponentDetails.OptionsView.ShowGroupPanel = false;
            gvComponentDetails.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvComponentDetails.OptionsView.ShowIndicator = false;
            gvComponentDetails.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvComponentDetails.PaintStyleName = "MixedXP";
            // 
            // colComponentDetailsStateImage
            // 
            colComponentDetailsStateImage.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentDetailsStateImage.AppearanceHeader.Options.UseForeColor = true;
            colComponentDetailsStateImage.Caption = "StateImage";
            colComponentDetailsStateImage.ColumnEdit = riComponentDetailsStateImage;
            colComponentDetailsStateImage.FieldName = "StateImage";
            colComponentDetailsStateImage.Name = "colComponentDetailsStateImage";
            colComponentDetailsStateImage.OptionsColumn.AllowEdit = false;
            colComponentDetailsStateImage.OptionsColumn.AllowFocus = false;
            colComponentDetailsStateImage.OptionsColumn.AllowMove = false;
            colComponentDetailsStateImage.OptionsColumn.AllowSize = false;
            colComponentDetailsStateImage.OptionsColumn.FixedWidth = true;
            colComponentDetailsStateImage.OptionsColumn.ShowCaption = false;
            colComponentDetailsStateImage.OptionsFilter.AllowFilter = false;
            colComponentDetailsStateImage.Visible = true;
            colComponentDetailsStateImage.VisibleIndex = 0;
            colComponentDetailsStateImage.Width = 20;
            // 
            // riComponentDetailsStateImage
            // 
            riComponentDetailsStateImage.Name = "riComponentDetailsStateImage";
            // 
            // colComponentDetailsMessage
            // 
            colComponentDetailsMessage.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentDetailsMessage.AppearanceHeader.Options.UseForeColor = true;
            colComponentDetailsMessage.Caption = "Message";
            colComponentDetailsMessage.FieldName = "Message";
            colComponentDetailsMessage.Name = "colComponentDetailsMessage";
            colComponentDetailsMessage.OptionsColumn.AllowEdit = false;
            colComponentDetailsMessage.OptionsColumn.AllowFocus = false;
            colComponentDetailsMessage.OptionsColumn.AllowMove = false;
            colComponentDetailsMessage.Visible = true;
            colComponentDetailsMessage.VisibleIndex = 1;
            colComponentDetailsMessage.Width = 477;
            // 
            // tpComponentPartChoices
            // 
            tpComponentPartChoices.Controls.Add(gcPartChoices);
            tpComponentPartChoices.Margin = new Padding(0);
            tpComponentPartChoices.Name = "tpComponentPartChoices";
            tpComponentPartChoices.Size = new Size(573, 140);
            tpComponentPartChoices.Text = "Part Choices";
            // 
            // gcPartChoices
            // 
            gcPartChoices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gcPartChoices.Location = new Point(2, 2);
            gcPartChoices.MainView = gvPartChoices;
            gcPartChoices.Margin = new Padding(11, 3, 11, 3);
            gcPartChoices.Name = "gcPartChoices";
            gcPartChoices.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemPictureEdit2, repositoryItemPictureEdit1 });
            gcPartChoices.Size = new Size(568, 134);
            gcPartChoices.TabIndex = 17;
            gcPartChoices.ViewCollection.AddRange(new BaseView[] { gvPartChoices });
            // 
            // gvPartChoices
            // 
            gvPartChoices.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvPartChoices.Appearance.EvenRow.Options.UseBackColor = true;
            gvPartChoices.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvPartChoices.Appearance.OddRow.Options.UseBackColor = true;
            gvPartChoices.BorderStyle = BorderStyles.NoBorder;
            gvPartChoices.Columns.AddRange(new GridColumn[] { colPartChoicesManufacturerName, colPartChoicesManufacturerPartNumber });
            gvPartChoices.GridControl = gcPartChoices;
            gvPartChoices.Name = "gvPartChoices";
            gvPartChoices.OptionsCustomization.AllowGroup = false;
            gvPartChoices.OptionsMenu.EnableColumnMenu = false;
            gvPartChoices.OptionsMenu.EnableGroupPanelMenu = false;
            gvPartChoices.OptionsView.EnableAppearanceEvenRow = true;
            gvPartChoices.OptionsView.EnableAppearanceOddRow = true;
            gvPartChoices.OptionsView.ShowGroupPanel = false;
            gvPartChoices.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvPartChoices.OptionsView.ShowIndicator = false;
            gvPartChoices.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvPartChoices.PaintStyleName = "MixedXP";
            // 
            // colPartChoicesManufacturerName
            // 
            colPartChoicesManufacturerName.AppearanceHeader.ForeColor = Color.DimGray;
            colPartChoicesManufacturerName.AppearanceHeader.Options.UseForeColor = true;
            colPartChoicesManufacturerName.Caption = "Manufacturer / Supplier";
            colPartChoicesManufacturerName.FieldName = "ManufacturerOrSupplierName";
            colPartChoicesManufacturerName.Name = "colPartChoicesManufacturerName";
            colPartChoicesManufacturerName.OptionsColumn.AllowEdit = false;
            colPartChoicesManufacturerName.OptionsColumn.AllowFocus = false;
            colPartChoicesManufacturerName.OptionsColumn.AllowMove = false;
            colPartChoicesManufacturerName.Visible = true;
            colPartChoicesManufacturerName.VisibleIndex = 0;
            colPartChoicesManufacturerName.Width = 404;
            // 
            // colPartChoicesManufacturerPartNumber
            // 
            colPartChoicesManufacturerPartNumber.AppearanceHeader.ForeColor = Color.DimGray;
            colPartChoicesManufacturerPartNumber.AppearanceHeader.Options.UseForeColor = true;
            colPartChoicesManufacturerPartNumber.Caption = "Manufacturer / Supplier Part Number";
            colPartChoicesManufacturerPartNumber.FieldName = "ManufacturerOrSupplierPartNumber";
            colPartChoicesManufacturerPartNumber.Name = "colPartChoicesManufacturerPartNumber";
            colPartChoicesManufacturerPartNumber.OptionsColumn.AllowEdit = false;
            colPartChoicesManufacturerPartNumber.OptionsColumn.AllowFocus = false;
            colPartChoicesManufacturerPartNumber.OptionsColumn.AllowMove = false;
            colPartChoicesManufacturerPartNumber.Visible = true;
            colPartChoicesManufacturerPartNumber.VisibleIndex = 1;
            colPartChoicesManufacturerPartNumber.Width = 406;
            // 
            // repositoryItemPictureEdit2
            // 
            repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // repositoryItemPictureEdit1
            // 
            repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // tpComponentModels
            // 
            tpComponentModels.Controls.Add(gcComponentModels);
            tpComponentModels.Margin = new Padding(0);
            tpComponentModels.Name = "tpComponentModels";
            tpComponentModels.Size = new Size(573, 140);
            tpComponentModels.Text = "Models";
            // 
            // gcComponentModels
            // 
            gcComponentModels.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gcComponentModels.Location = new Point(2, 2);
            gcComponentModels.MainView = gvComponentModels;
            gcComponentModels.Margin = new Padding(11, 3, 11, 3);
            gcComponentModels.Name = "gcComponentModels";
            gcComponentModels.RepositoryItems.AddRange(new RepositoryItem[] { riComponentModelsImage, riComponentModelsStatusImage });
            gcComponentModels.Size = new Size(568, 134);
            gcComponentModels.TabIndex = 16;
            gcComponentModels.ViewCollection.AddRange(new BaseView[] { gvComponentModels });
            // 
            // gvComponentModels
            // 
            gvComponentModels.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvComponentModels.Appearance.EvenRow.Options.UseBackColor = true;
            gvComponentModels.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvComponentModels.Appearance.OddRow.Options.UseBackColor = true;
            gvComponentModels.BorderStyle = BorderStyles.NoBorder;
            gvComponentModels.Columns.AddRange(new GridColumn[] { colComponentModelsStatusImage, colComponentModelsImage, colComponentModelsName, colComponentModelsType, colComponentModelsSourceLibraryPath, colComponentModelsVaultItem, colComponentModelsVaultFolder });
            gvComponentModels.GridControl = gcComponentModels;
            gvComponentModels.Name = "gvComponentModels";
            gvComponentModels.OptionsCustomization.AllowGroup = false;
            gvComponentModels.OptionsMenu.EnableColumnMenu = false;
            gvComponentModels.OptionsMenu.EnableGroupPanelMenu = false;
            gvComponentModels.OptionsView.EnableAppearanceEvenRow = true;
            gvComponentModels.OptionsView.EnableAppearanceOddRow = true;
            gvComponentModels.OptionsView.ShowGroupPanel = false;
            gvComponentModels.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvComponentModels.OptionsView.ShowIndicator = false;
            gvComponentModels.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvComponentModels.PaintStyleName = "MixedXP";
            // 
            // colComponentModelsStatusImage
            // 
            colComponentModelsStatusImage.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsStatusImage.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsStatusImage.ColumnEdit = riComponentModelsStatusImage;
            colComponentModelsStatusImage.FieldName = "StatusImage";
            colComponentModelsStatusImage.Name = "colComponentModelsStatusImage";
            colComponentModelsStatusImage.OptionsColumn.AllowEdit = false;
            colComponentModelsStatusImage.OptionsColumn.AllowFocus = false;
            colComponentModelsStatusImage.OptionsColumn.AllowMove = false;
            colComponentModelsStatusImage.OptionsColumn.AllowSize = false;
            colComponentModelsStatusImage.OptionsColumn.FixedWidth = true;
            colComponentModelsStatusImage.OptionsColumn.ShowCaption = false;
            colComponentModelsStatusImage.OptionsFilter.AllowFilter = false;
            colComponentModelsStatusImage.Visible = true;
            colComponentModelsStatusImage.VisibleIndex = 0;
            colComponentModelsStatusImage.Width = 20;
            // 
            // riComponentModelsStatusImage
            // 
            riComponentModelsStatusImage.Name = "riComponentModelsStatusImage";
            // 
            // colComponentModelsImage
            // 
            colComponentModelsImage.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsImage.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsImage.ColumnEdit = riComponentModelsImage;
            colComponentModelsImage.FieldName = "Image";
            colComponentModelsImage.Name = "colComponentModelsImage";
            colComponentModelsImage.OptionsColumn.AllowEdit = false;
            colComponentModelsImage.OptionsColumn.AllowFocus = false;
            colComponentModelsImage.OptionsColumn.AllowMove = false;
            colComponentModelsImage.OptionsColumn.AllowSize = false;
            colComponentModelsImage.OptionsColumn.FixedWidth = true;
            colComponentModelsImage.OptionsColumn.ShowCaption = false;
            colComponentModelsImage.OptionsFilter.AllowFilter = false;
            colComponentModelsImage.Visible = true;
            colComponentModelsImage.VisibleIndex = 1;
            colComponentModelsImage.Width = 20;
            // 
            // riComponentModelsImage
            // 
            riComponentModelsImage.Name = "riComponentModelsImage";
            // 
            // colComponentModelsName
            // 
            colComponentModelsName.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsName.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsName.Caption = "Name";
            colComponentModelsName.FieldName = "Name";
            colComponentModelsName.Name = "colComponentModelsName";
            colComponentModelsName.OptionsColumn.AllowEdit = false;
            colComponentModelsName.OptionsColumn.AllowFocus = false;
            colComponentModelsName.OptionsColumn.AllowMove = false;
            colComponentModelsName.Visible = true;
            colComponentModelsName.VisibleIndex = 2;
            colComponentModelsName.Width = 140;
            // 
            // colComponentModelsType
            // 
            colComponentModelsType.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsType.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsType.Caption = "Type";
            colComponentModelsType.FieldName = "Kind";
            colComponentModelsType.Name = "colComponentModelsType";
            colComponentModelsType.OptionsColumn.AllowEdit = false;
            colComponentModelsType.OptionsColumn.AllowFocus = false;
            colComponentModelsType.OptionsColumn.AllowMove = false;
            colComponentModelsType.Visible = true;
            colComponentModelsType.VisibleIndex = 3;
            colComponentModelsType.Width = 80;
            // 
            // colComponentModelsSourceLibraryPath
            // 
            colComponentModelsSourceLibraryPath.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsSourceLibraryPath.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsSourceLibraryPath.Caption = "Source Library Path";
            colComponentModelsSourceLibraryPath.FieldName = "SourceLibraryPath";
            colComponentModelsSourceLibraryPath.Name = "colComponentModelsSourceLibraryPath";
            colComponentModelsSourceLibraryPath.OptionsColumn.AllowEdit = false;
            colComponentModelsSourceLibraryPath.OptionsColumn.AllowFocus = false;
            colComponentModelsSourceLibraryPath.OptionsColumn.AllowMove = false;
            colComponentModelsSourceLibraryPath.Visible = true;
            colComponentModelsSourceLibraryPath.VisibleIndex = 4;
            colComponentModelsSourceLibraryPath.Width = 208;
            // 
            // colComponentModelsVaultItem
            // 
            colComponentModelsVaultItem.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsVaultItem.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsVaultItem.Caption = "Vault Item";
            colComponentModelsVaultItem.FieldName = "VaultItem";
            colComponentModelsVaultItem.Name = "colComponentModelsVaultItem";
            colComponentModelsVaultItem.OptionsColumn.AllowEdit = false;
            colComponentModelsVaultItem.OptionsColumn.AllowFocus = false;
            colComponentModelsVaultItem.OptionsColumn.AllowMove = false;
            colComponentModelsVaultItem.Visible = true;
            colComponentModelsVaultItem.VisibleIndex = 5;
            colComponentModelsVaultItem.Width = 105;
            // 
            // colComponentModelsVaultFolder
            // 
            colComponentModelsVaultFolder.AppearanceHeader.ForeColor = Color.DimGray;
            colComponentModelsVaultFolder.AppearanceHeader.Options.UseForeColor = true;
            colComponentModelsVaultFolder.Caption = "Vault Folder";
            colComponentModelsVaultFolder.FieldName = "VaultFolder";
            colComponentModelsVaultFolder.Name = "colComponentModelsVaultFolder";
            colComponentModelsVaultFolder.OptionsColumn.AllowEdit = false;
            colComponentModelsVaultFolder.OptionsColumn.AllowFocus = false;
            colComponentModelsVaultFolder.OptionsColumn.AllowMove = false;
            colComponentModelsVaultFolder.Visible = true;
            colComponentModelsVaultFolder.VisibleIndex = 6;
            colComponentModelsVaultFolder.Width = 306;
            // 
            // splPreview
            // 
            splPreview.Location = new Point(220, 0);
            splPreview.Name = "splPreview";
            splPreview.Size = new Size(5, 616);
            splPreview.TabIndex = 1;
            splPreview.TabStop = false;
            // 
            // pnlPreviewTree
            // 
            pnlPreviewTree.BackColor = SystemColors.ControlLightLight;
            pnlPreviewTree.Controls.Add(tlPreview);
            pnlPreviewTree.Controls.Add(pnlPreviewTreeHeader);
            pnlPreviewTree.Dock = DockStyle.Left;
            pnlPreviewTree.Location = new Point(0, 0);
            pnlPreviewTree.Margin = new Padding(0);
            pnlPreviewTree.Name = "pnlPreviewTree";
            pnlPreviewTree.Size = new Size(220, 616);
            pnlPreviewTree.TabIndex = 0;
            // 
            // tlPreview
            // 
            tlPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tlPreview.BorderStyle = BorderStyles.NoBorder;
            tlPreview.Location = new Point(4, 25);
            tlPreview.Name = "tlPreview";
            tlPreview.OptionsBehavior.Editable = false;
            tlPreview.OptionsView.ShowColumns = false;
            tlPreview.OptionsView.ShowHorzLines = false;
            tlPreview.OptionsView.ShowIndicator = false;
            tlPreview.OptionsView.ShowVertLines = false;
            tlPreview.SelectImageList = ilPreviewTree;
            tlPreview.Size = new Size(210, 589);
            tlPreview.TabIndex = 13;
            tlPreview.FocusedNodeChanged += TlPreview_FocusedNodeChanged;
            tlPreview.MouseClick += TlPreview_MouseClick;
            // 
            // pnlPreviewTreeHeader
            // 
            pnlPreviewTreeHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlPreviewTreeHeader.BackColor = SystemColors.Window;
            pnlPreviewTreeHeader.Controls.Add(lblPreviewTreeHeader);
            pnlPreviewTreeHeader.Location = new Point(0, 0);
            pnlPreviewTreeHeader.Margin = new Padding(7, 5, 7, 3);
            pnlPreviewTreeHeader.Name = "pnlPreviewTreeHeader";
            pnlPreviewTreeHeader.Size = new Size(217, 20);
            pnlPreviewTreeHeader.TabIndex = 12;
            // 
            // lblPreviewTreeHeader
            // 
            lblPreviewTreeHeader.AutoSize = true;
            lblPreviewTreeHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblPreviewTreeHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblPreviewTreeHeader.Location = new Point(3, 4);
            lblPreviewTreeHeader.Name = "lblPreviewTreeHeader";
            lblPreviewTreeHeader.Size = new Size(48, 13);
            lblPreviewTreeHeader.TabIndex = 0;
            lblPreviewTreeHeader.Text = "Folders";
            // 
            // bvccMigration
            // 
            bvccMigration.Appearance.BackColor = SystemColors.Control;
            bvccMigration.Appearance.Options.UseBackColor = true;
            bvccMigration.Controls.Add(tlpMigration);
            bvccMigration.Location = new Point(150, 0);
            bvccMigration.Margin = new Padding(0);
            bvccMigration.Name = "bvccMigration";
            bvccMigration.Size = new Size(816, 668);
            bvccMigration.TabIndex = 4;
            // 
            // tlpMigration
            // 
            tlpMigration.ColumnCount = 1;
            tlpMigration.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMigration.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpMigration.Controls.Add(pnlMigrationButtons, 0, 1);
            tlpMigration.Controls.Add(pnlMigration, 0, 0);
            tlpMigration.Dock = DockStyle.Fill;
            tlpMigration.Location = new Point(0, 0);
            tlpMigration.Margin = new Padding(0);
            tlpMigration.Name = "tlpMigration";
            tlpMigration.Padding = new Padding(6);
            tlpMigration.RowCount = 2;
            tlpMigration.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMigration.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpMigration.Size = new Size(816, 668);
            tlpMigration.TabIndex = 13;
            // 
            // pnlMigrationButtons
            // 
            pnlMigrationButtons.Appearance.BackColor = SystemColors.Control;
            pnlMigrationButtons.Appearance.Options.UseBackColor = true;
            pnlMigrationButtons.BorderStyle = BorderStyles.NoBorder;
            pnlMigrationButtons.Controls.Add(btnMigrateStop);
            pnlMigrationButtons.Dock = DockStyle.Fill;
            pnlMigrationButtons.Location = new Point(6, 622);
            pnlMigrationButtons.Margin = new Padding(0);
            pnlMigrationButtons.Name = "pnlMigrationButtons";
            pnlMigrationButtons.Size = new Size(804, 40);
            pnlMigrationButtons.TabIndex = 0;
            // 
            // btnMigrateStop
            // 
            btnMigrateStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnMigrateStop.Location = new Point(722, 12);
            btnMigrateStop.Name = "btnMigrateStop";
            btnMigrateStop.Size = new Size(74, 23);
            btnMigrateStop.TabIndex = 6;
            btnMigrateStop.Text = "Stop";
            btnMigrateStop.Click += BtnMigrateStop_Click;
            // 
            // pnlMigration
            // 
            pnlMigration.Appearance.BackColor = SystemColors.ControlLightLight;
            pnlMigration.Appearance.Options.UseBackColor = true;
            pnlMigration.BorderStyle = BorderStyles.NoBorder;
            pnlMigration.Controls.Add(pnlMigrationReport);
            pnlMigration.Controls.Add(pnlProgress);
            pnlMigration.Dock = DockStyle.Fill;
            pnlMigration.Location = new Point(6, 6);
            pnlMigration.Margin = new Padding(0);
            pnlMigration.Name = "pnlMigration";
            pnlMigration.Size = new Size(804, 616);
            pnlMigration.TabIndex = 1;
            // 
            // pnlMigrationReport
            // 
            pnlMigrationReport.Appearance.BackColor = SystemColors.Control;
            pnlMigrationReport.Appearance.Options.UseBackColor = true;
            pnlMigrationReport.BorderStyle = BorderStyles.NoBorder;
            pnlMigrationReport.Controls.Add(pnlMigrationReportHolder);
            pnlMigrationReport.Controls.Add(pnlMigrationReportHeader);
            pnlMigrationReport.Dock = DockStyle.Fill;
            pnlMigrationReport.Location = new Point(0, 144);
            pnlMigrationReport.Margin = new Padding(0);
            pnlMigrationReport.Name = "pnlMigrationReport";
            pnlMigrationReport.Padding = new Padding(0, 6, 0, 0);
            pnlMigrationReport.Size = new Size(804, 472);
            pnlMigrationReport.TabIndex = 13;
            // 
            // pnlMigrationReportHolder
            // 
            pnlMigrationReportHolder.BackColor = SystemColors.ControlLightLight;
            pnlMigrationReportHolder.Controls.Add(gcReport);
            pnlMigrationReportHolder.Dock = DockStyle.Fill;
            pnlMigrationReportHolder.Location = new Point(0, 36);
            pnlMigrationReportHolder.Margin = new Padding(0);
            pnlMigrationReportHolder.Name = "pnlMigrationReportHolder";
            pnlMigrationReportHolder.Padding = new Padding(6, 0, 0, 0);
            pnlMigrationReportHolder.Size = new Size(804, 436);
            pnlMigrationReportHolder.TabIndex = 8;
            // 
            // gcReport
            // 
            gcReport.Dock = DockStyle.Fill;
            gcReport.Location = new Point(6, 0);
            gcReport.MainView = gvReport;
            gcReport.Margin = new Padding(11, 3, 11, 3);
            gcReport.Name = "gcReport";
            gcReport.Size = new Size(798, 436);
            gcReport.TabIndex = 15;
            gcReport.ViewCollection.AddRange(new BaseView[] { gvReport });
            // 
            // gvReport
            // 
            gvReport.Appearance.EvenRow.BackColor = SystemColors.Control;
            gvReport.Appearance.EvenRow.Options.UseBackColor = true;
            gvReport.Appearance.OddRow.BackColor = SystemColors.ControlLightLight;
            gvReport.Appearance.OddRow.Options.UseBackColor = true;
            gvReport.BorderStyle = BorderStyles.NoBorder;
            gvReport.Columns.AddRange(new GridColumn[] { colId, colTime, colEvent, colSourceEntity, colTargetEntity, colDetails });
            gvReport.GridControl = gcReport;
            gvReport.Name = "gvReport";
            gvReport.OptionsCustomization.AllowGroup = false;
            gvReport.OptionsMenu.EnableColumnMenu = false;
            gvReport.OptionsMenu.EnableGroupPanelMenu = false;
            gvReport.OptionsSelection.MultiSelect = true;
            gvReport.OptionsView.EnableAppearanceEvenRow = true;
            gvReport.OptionsView.EnableAppearanceOddRow = true;
            gvReport.OptionsView.ShowGroupPanel = false;
            gvReport.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvReport.OptionsView.ShowIndicator = false;
            gvReport.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gvReport.PaintStyleName = "MixedXP";
            gvReport.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colId, DevExpress.Data.ColumnSortOrder.Ascending) });
            gvReport.CustomDrawCell += GvReport_CustomDrawCell;
            gvReport.MouseUp += GvReport_MouseUp;
            // 
            // colId
            // 
            colId.AppearanceHeader.ForeColor = Color.DimGray;
            colId.AppearanceHeader.Options.UseForeColor = true;
            colId.Caption = "Id";
            colId.FieldName = "Id";
            colId.Name = "colId";
            colId.OptionsColumn.AllowEdit = false;
            colId.OptionsColumn.AllowFocus = false;
            colId.OptionsColumn.AllowMove = false;
            colId.Visible = true;
            colId.VisibleIndex = 0;
            colId.Width = 51;
            // 
            // colTime
            // 
            colTime.AppearanceHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            colTime.AppearanceHeader.ForeColor = Color.DimGray;
            colTime.AppearanceHeader.Options.UseFont = true;
            colTime.AppearanceHeader.Options.UseForeColor = true;
            colTime.Caption = "Time";
            colTime.FieldName = "Time";
            colTime.Name = "colTime";
            colTime.OptionsColumn.AllowEdit = false;
            colTime.OptionsColumn.AllowFocus = false;
            colTime.OptionsColumn.AllowMove = false;
            colTime.Visible = true;
            colTime.VisibleIndex = 1;
            colTime.Width = 70;
            // 
            // colEvent
            // 
            colEvent.AppearanceHeader.ForeColor = Color.DimGray;
            colEvent.AppearanceHeader.Options.UseForeColor = true;
            colEvent.Caption = "Event";
            colEvent.FieldName = "Event";
            colEvent.Name = "colEvent";
            colEvent.OptionsColumn.AllowEdit = false;
            colEvent.OptionsColumn.AllowFocus = false;
            colEvent.OptionsColumn.AllowMove = false;
            colEvent.Visible = true;
            colEvent.VisibleIndex = 2;
            colEvent.Width = 218;
            // 
            // colSourceEntity
            // 
            colSourceEntity.AppearanceHeader.ForeColor = Color.DimGray;
            colSourceEntity.AppearanceHeader.Options.UseForeColor = true;
            colSourceEntity.Caption = "Source Entity";
            colSourceEntity.FieldName = "SourceEntity";
            colSourceEntity.Name = "colSourceEntity";
            colSourceEntity.OptionsColumn.AllowEdit = false;
            colSourceEntity.OptionsColumn.AllowFocus = false;
            colSourceEntity.OptionsColumn.AllowMove = false;
            colSourceEntity.Visible = true;
            colSourceEntity.VisibleIndex = 3;
            colSourceEntity.Width = 218;
            // 
            // colTargetEntity
            // 
            colTargetEntity.AppearanceHeader.ForeColor = Color.DimGray;
            colTargetEntity.AppearanceHeader.Options.UseForeColor = true;
            colTargetEntity.Caption = "Target Entity";
            colTargetEntity.FieldName = "TargetEntity";
            colTargetEntity.Name = "colTargetEntity";
            colTargetEntity.OptionsColumn.AllowEdit = false;
            colTargetEntity.OptionsColumn.AllowFocus = false;
            colTargetEntity.OptionsColumn.AllowMove = false;
            colTargetEntity.Visible = true;
            colTargetEntity.VisibleIndex = 4;
            colTargetEntity.Width = 218;
            // 
            // colDetails
            // 
            colDetails.AppearanceHeader.ForeColor = Color.DimGray;
            colDetails.AppearanceHeader.Options.UseForeColor = true;
            colDetails.Caption = "Details";
            colDetails.FieldName = "Details";
            colDetails.Name = "colDetails";
            colDetails.OptionsColumn.AllowEdit = false;
            colDetails.OptionsColumn.AllowFocus = false;
            colDetails.OptionsColumn.AllowMove = false;
            colDetails.Visible = true;
            colDetails.VisibleIndex = 5;
            colDetails.Width = 248;
            // 
            // pnlMigrationReportHeader
            // 
            pnlMigrationReportHeader.BackColor = SystemColors.ControlLightLight;
            pnlMigrationReportHeader.Controls.Add(lblMigrationReportHeader);
            pnlMigrationReportHeader.Dock = DockStyle.Top;
            pnlMigrationReportHeader.Location = new Point(0, 6);
            pnlMigrationReportHeader.Margin = new Padding(0);
            pnlMigrationReportHeader.Name = "pnlMigrationReportHeader";
            pnlMigrationReportHeader.Size = new Size(804, 30);
            pnlMigrationReportHeader.TabIndex = 11;
            // 
            // lblMigrationReportHeader
            // 
            lblMigrationReportHeader.AutoSize = true;
            lblMigrationReportHeader.Dock = DockStyle.Top;
            lblMigrationReportHeader.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblMigrationReportHeader.ForeColor = SystemColors.ActiveCaptionText;
            lblMigrationReportHeader.Location = new Point(0, 0);
            lblMigrationReportHeader.Name = "lblMigrationReportHeader";
            lblMigrationReportHeader.Padding = new Padding(2, 10, 2, 2);
            lblMigrationReportHeader.Size = new Size(50, 25);
            lblMigrationReportHeader.TabIndex = 0;
            lblMigrationReportHeader.Text = "Report";
            // 
            // pnlProgress
            // 
            pnlProgress.BorderStyle = BorderStyles.NoBorder;
            pnlProgress.Controls.Add(pnlProgressSeparator);
            pnlProgress.Controls.Add(lbProgressCaption);
            pnlProgress.Controls.Add(lbProgressText);
            pnlProgress.Controls.Add(lbProgressRemainingTimeValue);
            pnlProgress.Controls.Add(lbProgressElapsedTimeValue);
            pnlProgress.Controls.Add(lbProgressRemainingTimeCaption);
            pnlProgress.Controls.Add(lbProgressElapsedTimeCaption);
            pnlProgress.Controls.Add(pbMigrationProgress);
            pnlProgress.Dock = DockStyle.Top;
            pnlProgress.Location = new Point(0, 0);
            pnlProgress.Margin = new Padding(0);
            pnlProgress.Name = "pnlProgress";
            pnlProgress.Size = new Size(804, 144);
            pnlProgress.TabIndex = 12;
            // 
            // pnlProgressSeparator
            // 
            pnlProgressSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlProgressSeparator.Appearance.BackColor = Color.WhiteSmoke;
            pnlProgressSeparator.Appearance.Options.UseBackColor = true;
            pnlProgressSeparator.BorderStyle = BorderStyles.NoBorder;
            pnlProgressSeparator.Location = new Point(3, 75);
            pnlProgressSeparator.Name = "pnlProgressSeparator";
            pnlProgressSeparator.Size = new Size(798, 2);
            pnlProgressSeparator.TabIndex = 7;
            // 
            // lbProgressCaption
            // 
            lbProgressCaption.AutoSize = true;
            lbProgressCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lbProgressCaption.ForeColor = SystemColors.ActiveCaptionText;
            lbProgressCaption.Location = new Point(7, 5);
            lbProgressCaption.Name = "lbProgressCaption";
            lbProgressCaption.Size = new Size(57, 13);
            lbProgressCaption.TabIndex = 1;
            lbProgressCaption.Text = "Progress";
            // 
            // lbProgressText
            // 
            lbProgressText.Location = new Point(11, 86);
            lbProgressText.Name = "lbProgressText";
            lbProgressText.Size = new Size(12, 13);
            lbProgressText.TabIndex = 6;
            lbProgressText.Text = "...";
            // 
            // lbProgressRemainingTimeValue
            // 
            lbProgressRemainingTimeValue.Location = new Point(108, 51);
            lbProgressRemainingTimeValue.Name = "lbProgressRemainingTimeValue";
            lbProgressRemainingTimeValue.Size = new Size(12, 13);
            lbProgressRemainingTimeValue.TabIndex = 5;
            lbProgressRemainingTimeValue.Text = "...";
            // 
            // lbProgressElapsedTimeValue
            // 
            lbProgressElapsedTimeValue.Location = new Point(108, 30);
            lbProgressElapsedTimeValue.Name = "lbProgressElapsedTimeValue";
            lbProgressElapsedTimeValue.Size = new Size(12, 13);
            lbProgressElapsedTimeValue.TabIndex = 4;
            lbProgressElapsedTimeValue.Text = "...";
            // 
            // lbProgressRemainingTimeCaption
            // 
            lbProgressRemainingTimeCaption.Appearance.ForeColor = Color.DimGray;
            lbProgressRemainingTimeCaption.Location = new Point(10, 53);
            lbProgressRemainingTimeCaption.Name = "lbProgressRemainingTimeCaption";
            lbProgressRemainingTimeCaption.Size = new Size(78, 13);
            lbProgressRemainingTimeCaption.TabIndex = 3;
            lbProgressRemainingTimeCaption.Text = "Remaining Time:";
            // 
            // lbProgressElapsedTimeCaption
            // 
            lbProgressElapsedTimeCaption.Appearance.ForeColor = Color.DimGray;
            lbProgressElapsedTimeCaption.Location = new Point(10, 31);
            lbProgressElapsedTimeCaption.Name = "lbProgressElapsedTimeCaption";
            lbProgressElapsedTimeCaption.Size = new Size(66, 13);
            lbProgressElapsedTimeCaption.TabIndex = 2;
            lbProgressElapsedTimeCaption.Text = "Elapsed Time:";
            // 
            // pbMigrationProgress
            // 
            pbMigrationProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pbMigrationProgress.Location = new Point(10, 108);
            pbMigrationProgress.Name = "pbMigrationProgress";
            pbMigrationProgress.Size = new Size(783, 18);
            pbMigrationProgress.TabIndex = 0;
            // 
            // bvccReport
            // 
            bvccReport.Appearance.BackColor = SystemColors.Control;
            bvccReport.Appearance.BackColor2 = SystemColors.Control;
            bvccReport.Appearance.Options.UseBackColor = true;
            bvccReport.Controls.Add(tlpReport);
            bvccReport.Location = new Point(150, 0);
            bvccReport.Margin = new Padding(0);
            bvccReport.Name = "bvccReport";
            bvccReport.Size = new Size(816, 668);
            bvccReport.TabIndex = 5;
            // 
            // tlpReport
            // 
            tlpReport.ColumnCount = 1;
            tlpReport.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpReport.Controls.Add(pnlFinalReportHolder, 0, 1);
            tlpReport.Controls.Add(pnlFinalReportHeader, 0, 0);
            tlpReport.Controls.Add(pnlReportButtons, 0, 2);
            tlpReport.Dock = DockStyle.Fill;
            tlpReport.Location = new Point(0, 0);
            tlpReport.Margin = new Padding(0);
            tlpReport.Name = "tlpReport";
            tlpReport.Padding = new Padding(6);
            tlpReport.RowCount = 3;
            tlpReport.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tlpReport.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpReport.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpReport.Size = new Size(816, 668);
            tlpReport.TabIndex = 1;
            // 
            // pnlFinalReportHolder
            // 
            pnlFinalReportHolder.BackColor = SystemColors.ControlLightLight;
            tlpReport.SetColumnSpan(pnlFinalReportHolder, 2);
            pnlFinalReportHolder.Dock = DockStyle.Fill;
            pnlFinalReportHolder.Location = new Point(6, 34);
            pnlFinalReportHolder.Margin = new Padding(0);
            pnlFinalReportHolder.Name = "pnlFinalReportHolder";
            pnlFinalReportHolder.Padding = new Padding(6, 6, 0, 0);
            pnlFinalReportHolder.Size = new Size(804, 588);
            pnlFinalReportHolder.TabIndex = 13;
            // 
            // pnlFinalReportHeader
            // 
            pnlFinalReportHeader.BackColor = SystemColors.ControlLightLight;
            tlpReport.SetColumnSpan(pnlFinalReportHeader, 2);
            pnlFinalReportHeader.Controls.Add(lblFinalReport);
            pnlFinalReportHeader.Dock = DockStyle.Fill;
            pnlFinalReportHeader.Location = new Point(6, 6);
            pnlFinalReportHeader.Margin = new Padding(0);
            pnlFinalReportHeader.Name = "pnlFinalReportHeader";
            pnlFinalReportHeader.Size = new Size(804, 28);
            pnlFinalReportHeader.TabIndex = 12;
            // 
            // lblFinalReport
            // 
            lblFinalReport.AutoSize = true;
            lblFinalReport.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblFinalReport.ForeColor = SystemColors.ActiveCaptionText;
            lblFinalReport.Location = new Point(3, 4);
            lblFinalReport.Name = "lblFinalReport";
            lblFinalReport.Size = new Size(46, 13);
            lblFinalReport.TabIndex = 0;
            lblFinalReport.Text = "Report";
            // 
            // pnlReportButtons
            // 
            pnlReportButtons.Appearance.BackColor = SystemColors.Control;
            pnlReportButtons.Appearance.Options.UseBackColor = true;
            pnlReportButtons.BorderStyle = BorderStyles.NoBorder;
            pnlReportButtons.Controls.Add(btnShowInVaultExplorer);
            pnlReportButtons.Dock = DockStyle.Fill;
            pnlReportButtons.Location = new Point(6, 622);
            pnlReportButtons.Margin = new Padding(0);
            pnlReportButtons.Name = "pnlReportButtons";
            pnlReportButtons.Padding = new Padding(8, 11, 9, 6);
            pnlReportButtons.Size = new Size(804, 40);
            pnlReportButtons.TabIndex = 14;
            // 
            // btnShowInVaultExplorer
            // 
            btnShowInVaultExplorer.Dock = DockStyle.Right;
            btnShowInVaultExplorer.Location = new Point(649, 11);
            btnShowInVaultExplorer.Margin = new Padding(0);
            btnShowInVaultExplorer.Name = "btnShowInVaultExplorer";
            btnShowInVaultExplorer.Size = new Size(146, 23);
            btnShowInVaultExplorer.TabIndex = 2;
            btnShowInVaultExplorer.Text = "Show in Vault Explorer";
            btnShowInVaultExplorer.Click += BtnShowInVaultExplorer_Click;
            // 
            // bvtiSelectLibraries
            // 
            bvtiSelectLibraries.Appearance.BackColor = SystemColors.Control;
            bvtiSelectLibraries.Appearance.BackColor2 = SystemColors.Control;
            bvtiSelectLibraries.Appearance.ForeColor = Color.Black;
            bvtiSelectLibraries.Appearance.Options.UseBackColor = true;
            bvtiSelectLibraries.Appearance.Options.UseForeColor = true;
            bvtiSelectLibraries.AppearanceDisabled.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiSelectLibraries.AppearanceDisabled.ForeColor = SystemColors.ButtonShadow;
            bvtiSelectLibraries.AppearanceDisabled.Options.UseFont = true;
            bvtiSelectLibraries.AppearanceDisabled.Options.UseForeColor = true;
            bvtiSelectLibraries.AppearanceHover.BackColor = SystemColors.Control;
            bvtiSelectLibraries.AppearanceHover.Options.UseBackColor = true;
            bvtiSelectLibraries.AppearanceSelected.BackColor = SystemColors.Control;
            bvtiSelectLibraries.AppearanceSelected.BackColor2 = SystemColors.Control;
            bvtiSelectLibraries.AppearanceSelected.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiSelectLibraries.AppearanceSelected.ForeColor = Color.Black;
            bvtiSelectLibraries.AppearanceSelected.Options.UseBackColor = true;
            bvtiSelectLibraries.AppearanceSelected.Options.UseFont = true;
            bvtiSelectLibraries.AppearanceSelected.Options.UseForeColor = true;
            bvtiSelectLibraries.Caption = "1. Select Libraries";
            bvtiSelectLibraries.CaptionHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            bvtiSelectLibraries.ContentControl = bvccSelectLibraries;
            bvtiSelectLibraries.Name = "bvtiSelectLibraries";
            bvtiSelectLibraries.Selected = false;
            // 
            // bvtiConfigureMigration
            // 
            bvtiConfigureMigration.Appearance.ForeColor = Color.Black;
            bvtiConfigureMigration.Appearance.Options.UseForeColor = true;
            bvtiConfigureMigration.AppearanceDisabled.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiConfigureMigration.AppearanceDisabled.ForeColor = SystemColors.ButtonShadow;
            bvtiConfigureMigration.AppearanceDisabled.Options.UseFont = true;
            bvtiConfigureMigration.AppearanceDisabled.Options.UseForeColor = true;
            bvtiConfigureMigration.AppearanceSelected.BackColor = SystemColors.Control;
            bvtiConfigureMigration.AppearanceSelected.BackColor2 = SystemColors.Control;
            bvtiConfigureMigration.AppearanceSelected.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiConfigureMigration.AppearanceSelected.ForeColor = Color.Black;
            bvtiConfigureMigration.AppearanceSelected.Options.UseBackColor = true;
            bvtiConfigureMigration.AppearanceSelected.Options.UseFont = true;
            bvtiConfigureMigration.AppearanceSelected.Options.UseForeColor = true;
            bvtiConfigureMigration.Caption = "2. Configure Migration";
            bvtiConfigureMigration.CaptionHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            bvtiConfigureMigration.ContentControl = bvccConfigureMigration;
            bvtiConfigureMigration.Name = "bvtiConfigureMigration";
            bvtiConfigureMigration.Selected = true;
            // 
            // bvtiPreview
            // 
            bvtiPreview.Appearance.ForeColor = Color.Black;
            bvtiPreview.Appearance.Options.UseForeColor = true;
            bvtiPreview.AppearanceDisabled.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiPreview.AppearanceDisabled.ForeColor = SystemColors.ButtonShadow;
            bvtiPreview.AppearanceDisabled.Options.UseFont = true;
            bvtiPreview.AppearanceDisabled.Options.UseForeColor = true;
            bvtiPreview.AppearanceSelected.BackColor = SystemColors.Control;
            bvtiPreview.AppearanceSelected.BackColor2 = SystemColors.Control;
            bvtiPreview.AppearanceSelected.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiPreview.AppearanceSelected.ForeColor = Color.Black;
            bvtiPreview.AppearanceSelected.Options.UseBackColor = true;
            bvtiPreview.AppearanceSelected.Options.UseFont = true;
            bvtiPreview.AppearanceSelected.Options.UseForeColor = true;
            bvtiPreview.Caption = "3. Preview";
            bvtiPreview.CaptionHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            bvtiPreview.ContentControl = bvccPreview;
            bvtiPreview.Name = "bvtiPreview";
            bvtiPreview.Selected = false;
            // 
            // bvtiMigration
            // 
            bvtiMigration.Appearance.ForeColor = Color.Black;
            bvtiMigration.Appearance.Options.UseForeColor = true;
            bvtiMigration.AppearanceDisabled.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiMigration.AppearanceDisabled.ForeColor = SystemColors.ButtonShadow;
            bvtiMigration.AppearanceDisabled.Options.UseFont = true;
            bvtiMigration.AppearanceDisabled.Options.UseForeColor = true;
            bvtiMigration.AppearanceSelected.BackColor = SystemColors.Control;
            bvtiMigration.AppearanceSelected.BackColor2 = SystemColors.Control;
            bvtiMigration.AppearanceSelected.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiMigration.AppearanceSelected.ForeColor = Color.Black;
            bvtiMigration.AppearanceSelected.Options.UseBackColor = true;
            bvtiMigration.AppearanceSelected.Options.UseFont = true;
            bvtiMigration.AppearanceSelected.Options.UseForeColor = true;
            bvtiMigration.Caption = "4. Migration";
            bvtiMigration.CaptionHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            bvtiMigration.ContentControl = bvccMigration;
            bvtiMigration.Name = "bvtiMigration";
            bvtiMigration.Selected = false;
            // 
            // bvtiReport
            // 
            bvtiReport.Appearance.ForeColor = Color.Black;
            bvtiReport.Appearance.Options.UseForeColor = true;
            bvtiReport.AppearanceDisabled.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiReport.AppearanceDisabled.ForeColor = SystemColors.ButtonShadow;
            bvtiReport.AppearanceDisabled.Options.UseFont = true;
            bvtiReport.AppearanceDisabled.Options.UseForeColor = true;
            bvtiReport.AppearanceSelected.BackColor = SystemColors.Control;
            bvtiReport.AppearanceSelected.BackColor2 = SystemColors.Control;
            bvtiReport.AppearanceSelected.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            bvtiReport.AppearanceSelected.ForeColor = Color.Black;
            bvtiReport.AppearanceSelected.Options.UseBackColor = true;
            bvtiReport.AppearanceSelected.Options.UseFont = true;
            bvtiReport.AppearanceSelected.Options.UseForeColor = true;
            bvtiReport.Caption = "5. Report";
            bvtiReport.CaptionHorizontalAlignment = DevExpress.Utils.Drawing.ItemHorizontalAlignment.Center;
            bvtiReport.ContentControl = bvccReport;
            bvtiReport.Name = "bvtiReport";
            bvtiReport.Selected = false;
            // 
            // pnlStatus
            // 
            pnlStatus.BackColor = Color.White;
            pnlStatus.BorderStyle = BorderStyle.FixedSingle;
            pnlStatus.Controls.Add(pbcStatus);
            pnlStatus.Controls.Add(lblStatus);
            pnlStatus.Location = new Point(3, 543);
            pnlStatus.Name = "pnlStatus";
            pnlStatus.Size = new Size(400, 70);
            pnlStatus.TabIndex = 9;
            pnlStatus.Visible = false;
            // 
            // pbcStatus
            // 
            pbcStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pbcStatus.Location = new Point(8, 38);
            pbcStatus.Name = "pbcStatus";
            pbcStatus.Properties.EndColor = Color.Lime;
            pbcStatus.Properties.ProgressViewStyle = ProgressViewStyle.Solid;
            pbcStatus.Properties.StartColor = Color.Lime;
            pbcStatus.Size = new Size(382, 19);
            pbcStatus.TabIndex = 3;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Font = new Font("Tahoma", 8.25F);
            lblStatus.Location = new Point(8, 14);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(54, 13);
            lblStatus.TabIndex = 0;
            lblStatus.Text = "<Status>";
            // 
            // repositoryItemButtonEdit3
            // 
            repositoryItemButtonEdit3.AutoHeight = false;
            repositoryItemButtonEdit3.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repositoryItemButtonEdit3.Name = "repositoryItemButtonEdit3";
            // 
            // lblSave
            // 
            lblSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblSave.AutoSize = true;
            lblSave.BackColor = Color.FromArgb(235, 236, 239);
            lblSave.Cursor = Cursors.Hand;
            lblSave.Font = new Font("Tahoma", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            lblSave.ForeColor = Color.RoyalBlue;
            lblSave.Location = new Point(53, 646);
            lblSave.Name = "lblSave";
            lblSave.Size = new Size(44, 13);
            lblSave.TabIndex = 7;
            lblSave.Text = "Save...";
            lblSave.Visible = false;
            lblSave.Click += LblSave_Click;
            // 
            // lblLoad
            // 
            lblLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblLoad.AutoSize = true;
            lblLoad.BackColor = Color.FromArgb(235, 236, 239);
            lblLoad.Cursor = Cursors.Hand;
            lblLoad.Font = new Font("Tahoma", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            lblLoad.ForeColor = Color.RoyalBlue;
            lblLoad.Location = new Point(102, 646);
            lblLoad.Name = "lblLoad";
            lblLoad.Size = new Size(43, 13);
            lblLoad.TabIndex = 8;
            lblLoad.Text = "Load...";
            lblLoad.Visible = false;
            lblLoad.Click += LblLoad_Click;
            // 
            // ilModels
            // 
            ilModels.ImageStream = (ImageListStreamer)resources.GetObject("ilModels.ImageStream");
            ilModels.TransparentColor = Color.Transparent;
            ilModels.Images.SetKeyName(0, "Symbol.png");
            ilModels.Images.SetKeyName(1, "Footprint.png");
            ilModels.Images.SetKeyName(2, "");
            // 
            // ilState
            // 
            ilState.ImageStream = (ImageListStreamer)resources.GetObject("ilState.ImageStream");
            ilState.TransparentColor = Color.Transparent;
            ilState.Images.SetKeyName(0, "None.png");
            ilState.Images.SetKeyName(1, "Error.png");
            ilState.Images.SetKeyName(2, "Warning.png");
            // 
            // cmsReport
            // 
            cmsReport.Items.AddRange(new ToolStripItem[] { tsmiExportToFile, tsmiCopyToClipboard });
            cmsReport.Name = "cmsReport";
            cmsReport.ShowImageMargin = false;
            cmsReport.Size = new Size(145, 48);
            // 
            // tsmiExportToFile
            // 
            tsmiExportToFile.Name = "tsmiExportToFile";
            tsmiExportToFile.Size = new Size(144, 22);
            tsmiExportToFile.Text = "Export to file...";
            tsmiExportToFile.Click += TsmiExportToFile_Click;
            // 
            // tsmiCopyToClipboard
            // 
            tsmiCopyToClipboard.Name = "tsmiCopyToClipboard";
            tsmiCopyToClipboard.Size = new Size(144, 22);
            tsmiCopyToClipboard.Text = "Copy to clipboard";
            tsmiCopyToClipboard.Click += TsmiCopyToClipboard_Click;
            // 
            // sfdExportReport
            // 
            sfdExportReport.Filter = resources.GetString("sfdExportReport.Filter");
            sfdExportReport.RestoreDirectory = true;
            // 
            // gridView1
            // 
            gridView1.Name = "gridView1";
            // 
            // ilContentType
            // 
            ilContentType.ImageStream = (ImageListStreamer)resources.GetObject("ilContentType.ImageStream");
            ilContentType.TransparentColor = Color.Transparent;
            ilContentType.Images.SetKeyName(0, "Component.png");
            ilContentType.Images.SetKeyName(1, "Footprint.png");
            // 
            // cmsPreview
            // 
            cmsPreview.Items.AddRange(new ToolStripItem[] { tsmiRenameParameter, tsmiChangeParameterType, tsmiChangeComponentType, tsmiShowInLibraryPanel });
            cmsPreview.Name = "cmsPreview";
            cmsPreview.ShowImageMargin = false;
            cmsPreview.Size = new Size(191, 92);
            // 
            // tsmiRenameParameter
            // 
            tsmiRenameParameter.Name = "tsmiRenameParameter";
            tsmiRenameParameter.Size = new Size(190, 22);
            tsmiRenameParameter.Text = "Rename parameter...";
            tsmiRenameParameter.Click += TsmiRenameParameter_Click;
            // 
            // tsmiChangeParameterType
            // 
            tsmiChangeParameterType.Name = "tsmiChangeParameterType";
            tsmiChangeParameterType.Size = new Size(190, 22);
            tsmiChangeParameterType.Text = "Change parameter type...";
            tsmiChangeParameterType.Click += TsmiChangeParameterType_Click;
            // 
            // tsmiChangeComponentType
            // 
            tsmiChangeComponentType.Name = "tsmiChangeComponentType";
            tsmiChangeComponentType.Size = new Size(190, 22);
            tsmiChangeComponentType.Text = "Change component type...";
            tsmiChangeComponentType.Click += TsmiChangeComponentType_Click;
            // 
            // tsmiShowInLibraryPanel
            // 
            tsmiShowInLibraryPanel.Name = "tsmiShowInLibraryPanel";
            tsmiShowInLibraryPanel.Size = new Size(190, 22);
            tsmiShowInLibraryPanel.Text = "Show in library panel";
            tsmiShowInLibraryPanel.Click += TsmiShowInLibraryPanel_Click;
            // 
            // cmsPreviewTree
            // 
            cmsPreviewTree.Items.AddRange(new ToolStripItem[] { tsmiRenameFolder });
            cmsPreviewTree.Name = "cmsPreviewTree";
            cmsPreviewTree.ShowImageMargin = false;
            cmsPreviewTree.Size = new Size(136, 26);
            // 
            // tsmiRenameFolder
            // 
            tsmiRenameFolder.Name = "tsmiRenameFolder";
            tsmiRenameFolder.Size = new Size(135, 22);
            tsmiRenameFolder.Text = "Rename folder...";
            tsmiRenameFolder.Click += TsmiRenameFolder_Click;
            // 
            // ilModelStatus
            // 
            ilModelStatus.ImageStream = (ImageListStreamer)resources.GetObject("ilModelStatus.ImageStream");
            ilModelStatus.TransparentColor = Color.Transparent;
            ilModelStatus.Images.SetKeyName(0, "Present.png");
            ilModelStatus.Images.SetKeyName(1, "Absent.png");
            // 
            // cmsReportColumn
            // 
            cmsReportColumn.Items.AddRange(new ToolStripItem[] { tsmiReportColumnSelectColumns });
            cmsReportColumn.Name = "cmsReportColumnMenu";
            cmsReportColumn.ShowImageMargin = false;
            cmsReportColumn.Size = new Size(139, 26);
            // 
            // tsmiReportColumnSelectColumns
            // 
            tsmiReportColumnSelectColumns.Name = "tsmiReportColumnSelectColumns";
            tsmiReportColumnSelectColumns.Size = new Size(138, 22);
            tsmiReportColumnSelectColumns.Text = "Select columns...";
            tsmiReportColumnSelectColumns.Click += TsmiReportColumnSelectColumns_Click;
            // 
            // cmsPreviewComponentList
            // 
            cmsPreviewComponentList.Items.AddRange(new ToolStripItem[] { tsmiPreviewComponentListSelectColumns });
            cmsPreviewComponentList.Name = "cmsReportColumnMenu";
            cmsPreviewComponentList.ShowImageMargin = false;
            cmsPreviewComponentList.Size = new Size(139, 26);
            // 
            // tsmiPreviewComponentListSelectColumns
            // 
            tsmiPreviewComponentListSelectColumns.Name = "tsmiPreviewComponentListSelectColumns";
            tsmiPreviewComponentListSelectColumns.Size = new Size(138, 22);
            tsmiPreviewComponentListSelectColumns.Text = "Select columns...";
            tsmiPreviewComponentListSelectColumns.Click += TsmiPreviewComponentListSelectColumns_Click;
            // 
            // MigrationControl
            // 
            Appearance.BackColor = SystemColors.ControlLightLight;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlStatus);
            Controls.Add(lblLoad);
            Controls.Add(lblSave);
            Controls.Add(bvcMain);
            Name = "MigrationControl";
            Size = new Size(966, 668);
            ((ISupportInitialize)bvcMain).EndInit();
            bvcMain.ResumeLayout(false);
            bvccSelectLibraries.ResumeLayout(false);
            tlpSelectLibraries.ResumeLayout(false);
            ((ISupportInitialize)pnlDragDropLibrariesFrame).EndInit();
            pnlDragDropLibrariesFrame.ResumeLayout(false);
            ((ISupportInitialize)pnlDragDropLibraries).EndInit();
            pnlDragDropLibraries.ResumeLayout(false);
            ((ISupportInitialize)pnlAvailableLibraries).EndInit();
            pnlAvailableLibraries.ResumeLayout(false);
            ((ISupportInitialize)gcSelectLibraries).EndInit();
            ((ISupportInitialize)gvSelectLibraries).EndInit();
            ((ISupportInitialize)repositoryItemCheckBoxLibrary).EndInit();
            pnlAvailableLibrariesCaption.ResumeLayout(false);
            pnlAvailableLibrariesCaption.PerformLayout();
            ((ISupportInitialize)pnlAvailableLibrariesButtons).EndInit();
            pnlAvailableLibrariesButtons.ResumeLayout(false);
            bvccConfigureMigration.ResumeLayout(false);
            tlpConfigureMigration.ResumeLayout(false);
            ((ISupportInitialize)pnlConfigureMigrationButtons).EndInit();
            pnlConfigureMigrationButtons.ResumeLayout(false);
            pnlConfigureMigration.ResumeLayout(false);
            tlpConfigureMigrationLeft.ResumeLayout(false);
            pnlSelectedLibraries.ResumeLayout(false);
            ((ISupportInitialize)gcMigrateLibraries).EndInit();
            ((ISupportInitialize)gvMigrateLibraries).EndInit();
            pnlSelectedLibrariesHeader.ResumeLayout(false);
            pnlSelectedLibrariesHeader.PerformLayout();
            scConfigureMigration.ResumeLayout(false);
            scConfigureMigration.PerformLayout();
            tlpConfigureMigrationDetails.ResumeLayout(false);
            pnlComponentSettingsCaption.ResumeLayout(false);
            pnlComponentSettingsCaption.PerformLayout();
            pnlComponentType.ResumeLayout(false);
            ((ISupportInitialize)cbComponentType.Properties).EndInit();
            pnlComponentTypeHeader.ResumeLayout(false);
            pnlNamingTemplates.ResumeLayout(false);
            ((ISupportInitialize)gcNamingTemplates).EndInit();
            ((ISupportInitialize)gvNamingTemplates).EndInit();
            pnlNamingTemplatesHeader.ResumeLayout(false);
            pnlNamingTemplatesHeader.PerformLayout();
            pnlComponentTemplate.ResumeLayout(false);
            ((ISupportInitialize)cbComponentTemplate.Properties).EndInit();
            pnlComponentTemplateHeader.ResumeLayout(false);
            pnlManufacturingInformation.ResumeLayout(false);
            ((ISupportInitialize)pnlPartChoiceButtons).EndInit();
            pnlPartChoiceButtons.ResumeLayout(false);
            ((ISupportInitialize)gcManufacturerInformation).EndInit();
            ((ISupportInitialize)gvManufacturerInformation).EndInit();
            ((ISupportInitialize)ricbSupplyChainFieldList).EndInit();
            pnlPartChoiceFieldsInSourceLibrariesHeader.ResumeLayout(false);
            pnlPartChoiceFieldsInSourceLibrariesHeader.PerformLayout();
            pnlFolders.ResumeLayout(false);
            ((ISupportInitialize)cbFolderPath.Properties).EndInit();
            pnlFoldersHeader.ResumeLayout(false);
            pnlParameterMapping.ResumeLayout(false);
            pnlParameterMapping.PerformLayout();
            ((ISupportInitialize)gcParameterMapping).EndInit();
            ((ISupportInitialize)gvParameterMapping).EndInit();
            ((ISupportInitialize)riceIsImportParameter).EndInit();
            ((ISupportInitialize)ricbSourceParameter).EndInit();
            ((ISupportInitialize)ricbParameterType).EndInit();
            pnlParameterMappingHeader.ResumeLayout(false);
            pnlParameterMappingHeader.PerformLayout();
            pnlConfigureMigrationRight.ResumeLayout(false);
            ((ISupportInitialize)tlFolderStructurePreview).EndInit();
            pnlFolderStructurePreviewHeader.ResumeLayout(false);
            pnlFolderStructurePreviewHeader.PerformLayout();
            bvccPreview.ResumeLayout(false);
            tlpPreview.ResumeLayout(false);
            ((ISupportInitialize)pnlPreviewButtons).EndInit();
            pnlPreviewButtons.ResumeLayout(false);
            pnlPreview.ResumeLayout(false);
            pnlPreviewDetails.ResumeLayout(false);
            ((ISupportInitialize)pnlPreviewComponentList).EndInit();
            pnlPreviewComponentList.ResumeLayout(false);
            ((ISupportInitialize)gcPreviewComponentList).EndInit();
            ((ISupportInitialize)gvPreviewComponentList).EndInit();
            ((ISupportInitialize)riState).EndInit();
            ((ISupportInitialize)riContentType).EndInit();
            ((ISupportInitialize)repositoryItemPopupContainerEdit1).EndInit();
            ((ISupportInitialize)riFolderContentType).EndInit();
            pnlPreviewDetailsHeader.ResumeLayout(false);
            pnlPreviewDetailsHeader.PerformLayout();
            ((ISupportInitialize)tcComponentInfo).EndInit();
            tcComponentInfo.ResumeLayout(false);
            tpComponentDetails.ResumeLayout(false);
            ((ISupportInitialize)gcComponentDetails).EndInit();
            ((ISupportInitialize)gvComponentDetails).EndInit();
            ((ISupportInitialize)riComponentDetailsStateImage).EndInit();
            tpComponentPartChoices.ResumeLayout(false);
            ((ISupportInitialize)gcPartChoices).EndInit();
            ((ISupportInitialize)gvPartChoices).EndInit();
            ((ISupportInitialize)repositoryItemPictureEdit2).EndInit();
            ((ISupportInitialize)repositoryItemPictureEdit1).EndInit();
            tpComponentModels.ResumeLayout(false);
            ((ISupportInitialize)gcComponentModels).EndInit();
            ((ISupportInitialize)gvComponentModels).EndInit();
            ((ISupportInitialize)riComponentModelsStatusImage).EndInit();
            ((ISupportInitialize)riComponentModelsImage).EndInit();
            pnlPreviewTree.ResumeLayout(false);
            ((ISupportInitialize)tlPreview).EndInit();
            pnlPreviewTreeHeader.ResumeLayout(false);
            pnlPreviewTreeHeader.PerformLayout();
            bvccMigration.ResumeLayout(false);
            tlpMigration.ResumeLayout(false);
            ((ISupportInitialize)pnlMigrationButtons).EndInit();
            pnlMigrationButtons.ResumeLayout(false);
            ((ISupportInitialize)pnlMigration).EndInit();
            pnlMigration.ResumeLayout(false);
            ((ISupportInitialize)pnlMigrationReport).EndInit();
            pnlMigrationReport.ResumeLayout(false);
            pnlMigrationReportHolder.ResumeLayout(false);
            ((ISupportInitialize)gcReport).EndInit();
            ((ISupportInitialize)gvReport).EndInit();
            pnlMigrationReportHeader.ResumeLayout(false);
            pnlMigrationReportHeader.PerformLayout();
            ((ISupportInitialize)pnlProgress).EndInit();
            pnlProgress.ResumeLayout(false);
            pnlProgress.PerformLayout();
            ((ISupportInitialize)pnlProgressSeparator).EndInit();
            ((ISupportInitialize)pbMigrationProgress.Properties).EndInit();
            bvccReport.ResumeLayout(false);
            tlpReport.ResumeLayout(false);
            pnlFinalReportHeader.ResumeLayout(false);
            pnlFinalReportHeader.PerformLayout();
            ((ISupportInitialize)pnlReportButtons).EndInit();
            pnlReportButtons.ResumeLayout(false);
            pnlStatus.ResumeLayout(false);
            pnlStatus.PerformLayout();
            ((ISupportInitialize)pbcStatus.Properties).EndInit();
            ((ISupportInitialize)repositoryItemButtonEdit3).EndInit();
            cmsReport.ResumeLayout(false);
            ((ISupportInitialize)gridView1).EndInit();
            cmsPreview.ResumeLayout(false);
            cmsPreviewTree.ResumeLayout(false);
            cmsReportColumn.ResumeLayout(false);
            cmsPreviewComponentList.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}

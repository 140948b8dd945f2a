using System;

namespace LibraryMigrator.Classes
{
    #region "Enums"
    /// <summary>
    /// Library kind.
    /// </summary>
    public enum TLibraryKind
    {
        /// <summary>
        /// Component library.
        /// </summary>
        eComponent = 0,

        /// <summary>
        /// Model library.
        /// </summary>
        eModel = 1
    }

    /// <summary>
    /// Collection type.
    /// </summary>
    public  enum ContentType
    {
        /// <summary>
        /// Contains list of schematic library components
        /// </summary>
        SchLib = 0,

        /// <summary>
        /// Contains list of pcb components
        /// </summary>
        PcbLib = 1
    }

    /// <summary>
    /// Report data kind.
    /// </summary>
    public enum ReportDataKind
    {
        /// <summary>
        /// Just normal report message.
        /// </summary>
        rdkNormal = 0,

        /// <summary>
        /// Report warning.
        /// </summary>
        rdkWarning = 1,

        /// <summary>
        /// Report error.
        /// </summary>
        rdkError = 2
    }

    /// <summary>
    /// Report message type.
    /// </summary>
    public enum ReportMessageType
    {
        /// <summary>
        /// Report details.
        /// </summary>
        rmkDetails = 0,

        /// <summary>
        /// Report general.
        /// </summary>
        rmkGeneral = 1
    }

    /// <summary>
    /// Entity types for classification of library components
    /// </summary>
    public enum EntityType
    {

        /// <summary>
        /// Entity component.
        /// </summary>
        etComponent = 0,

        /// <summary>
        /// Component template.
        /// </summary>
        etComponentTemplate = 1,

        /// <summary>
        /// Symbol entity type.
        /// </summary>
        etSymbol = 2,

        /// <summary>
        /// Footprint entity type.
        /// </summary>
        etFootprint = 3,

        /// <summary>
        /// Simulation entity type.
        /// </summary>
        etSimulation = 4
    }

    /// <summary>
    /// Component template usage.
    /// </summary>
    public enum ComponentTemplateUsage
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        ctuUnknown = 0,

        /// <summary>
        /// Component template should not be created.
        /// </summary>
        ctuDoNotCreate = 1,

        /// <summary>
        /// Component template should be created.
        /// </summary>
        ctuCreateNew = 2,

        /// <summary>
        /// Use component template from library.
        /// </summary>
        ctuSameAsLibrary = 3
    }

    /// <summary>
    /// Settings kind.
    /// </summary>
    public enum SettingsKind
    {
        /// <summary>
        /// Default settings.
        /// </summary>
        skDefault = 0,

        /// <summary>
        /// Custom settings.
        /// </summary>
        skCustom = 1
    }

    /// <summary>
    /// Parameter mapping state.
    /// </summary>
    public enum ParameterMappingState
    {
        /// <summary>
        /// Normal state.
        /// </summary>
        pmsNormal = 0,

        /// <summary>
        /// Disabled state.
        /// </summary>
        pmsDisabled = 1,

        /// <summary>
        /// Modified state.
        /// </summary>
        pmsModified = 2,

        /// <summary>
        /// Error state.
        /// </summary>
        pmsError = 3
    }

    /// <summary>
    /// Task dialog icon.
    /// </summary>
    public enum TaskDialogIcon
    {
        /// <summary>
        /// Blank icon.
        /// </summary>
        tiBlank = 0,

        /// <summary>
        /// Warning icon.
        /// </summary>
        tiWarning = 1,

        /// <summary>
        /// Question icon.
        /// </summary>
        tiQuestion = 2,

        /// <summary>
        /// Error icon.
        /// </summary>
        tiError = 3,

        /// <summary>
        /// Information icon.
        /// </summary>
        tiInformation = 4,

        /// <summary>
        /// Not used icon.
        /// </summary>
        tiNotUsed = 5,

        /// <summary>
        /// Shield icon.
        /// </summary>
        tiShield = 6
    }

    #endregion

    #region "Delegates"

    /// <summary>
    /// Delegate for handling when library components (symbols and footprints) should be prepared.
    /// </summary>
    /// <param name="libraryName">The name of the library.</param>
    /// <param name="libraryIndex">The index of the  library.</param>
    public delegate void PrepareLibraryComponents(string libraryName, int libraryIndex);

    /// <summary>
    /// Delegate for handling when report data should be updated in Report Memo.
    /// </summary>
    /// <param name="data">New report data.</param>
    public delegate void ReportUpdated(ReportData data);

    /// <summary>
    /// Delegate for handling when migration progress should be reported with new progress data.
    /// </summary>
    public delegate void OnProgress(ProgressData data);

    /// <summary>
    /// Delegate for handling when vault data for a library model has been loaded, giving the
    /// request id, the item HRID and the folder path it belongs to.
    /// </summary>
    public delegate void LibraryModelVaultDataLoaded(string requestId, string itemHrid, string folderPath);

    /// <summary>
    /// Delegate for handling the result of a vault call; the result is passed untyped, so the
    /// handler must cast it to the type the call returns.
    /// </summary>
    public delegate void VaultCallbackHandler(object result);

    /// <summary>
    /// Delegate for handling when the status panel should be shown with the given text;
    /// maxProgressPosition sets the upper bound of the progress bar when showProgress is true.
    /// </summary>
    public delegate void ShowStatusPanelHandler(string text, bool showProgress, int maxProgressPosition);

    /// <summary>
    /// Delegate for handling when the status panel should move its progress to the given position
    /// and show new text; the position is expected to lie between zero and the maximum given when
    /// the panel was shown.
    /// </summary>
    public delegate void UpdateStatusPanelHandler(int position, string text);

    /// <summary>
    /// Delegate for handling when the status panel should be hidden once the work it tracks has
    /// finished.
    /// </summary>
    public delegate void HideStatusPanelHandler();
    #endregion
}

namespace Autodesk.Civil.Mx.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Global {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Global() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.Civil.Mx.Resources.Global", typeof(Global).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutLabelCopyright {
            get {
                return ResourceManager.GetString("AboutLabelCopyright", resourceCulture);
            }
        }
        
        internal static string AboutLabelCopyright2012 {
            get {
                return ResourceManager.GetString("AboutLabelCopyright2012", resourceCulture);
            }
        }
        
        internal static string AboutLabelCopyright2013 {
            get {
                return ResourceManager.GetString("AboutLabelCopyright2013", resourceCulture);
            }
        }
        
        internal static string AboutLabelTerms {
            get {
                return ResourceManager.GetString("AboutLabelTerms", resourceCulture);
            }
        }
        
        internal static string AboutLabelTrademarks {
            get {
                return ResourceManager.GetString("AboutLabelTrademarks", resourceCulture);
            }
        }
        
        internal static string AboutLabelTrademarksList {
            get {
                return ResourceManager.GetString("AboutLabelTrademarksList", resourceCulture);
            }
        }
        
        internal static string AboutLabelVersion {
            get {
                return ResourceManager.GetString("AboutLabelVersion", resourceCulture);
            }
        }
        
        internal static string AboutLabelVersion2012 {
            get {
                return ResourceManager.GetString("AboutLabelVersion2012", resourceCulture);
            }
        }
        
        internal static string AboutLabelVersion2013 {
            get {
                return ResourceManager.GetString("AboutLabelVersion2013", resourceCulture);
            }
        }
        
        internal static string ACMenuItemAdditionFailed {
            get {
                return ResourceManager.GetString("ACMenuItemAdditionFailed", resourceCulture);
            }
        }
        
        internal static string ACMenuItemMXImport {
            get {
                return ResourceManager.GetString("ACMenuItemMXImport", resourceCulture);
            }
        }
        
        internal static string ACMenuItemMXImportTooltip {
            get {
                return ResourceManager.GetString("ACMenuItemMXImportTooltip", resourceCulture);
            }
        }
        
        internal static string ACToolBarAdditionFailed {
            get {
                return ResourceManager.GetString("ACToolBarAdditionFailed", resourceCulture);
            }
        }
        
        internal static string AskLayerMaskFileNotExists {
            get {
                return ResourceManager.GetString("AskLayerMaskFileNotExists", resourceCulture);
            }
        }
        
        internal static string AskLayerNameEmpty {
            get {
                return ResourceManager.GetString("AskLayerNameEmpty", resourceCulture);
            }
        }
        
        internal static string AskPointFileFolderNotExists {
            get {
                return ResourceManager.GetString("AskPointFileFolderNotExists", resourceCulture);
            }
        }
        
        internal static string AskResetOptionsToDefaults {
            get {
                return ResourceManager.GetString("AskResetOptionsToDefaults", resourceCulture);
            }
        }
        
        internal static string AskSaveUnsavedDrawing {
            get {
                return ResourceManager.GetString("AskSaveUnsavedDrawing", resourceCulture);
            }
        }
        
        internal static string AskSelectXRecordEntity {
            get {
                return ResourceManager.GetString("AskSelectXRecordEntity", resourceCulture);
            }
        }
        
        internal static string AskSiteNameEmpty {
            get {
                return ResourceManager.GetString("AskSiteNameEmpty", resourceCulture);
            }
        }
        
        internal static string CFGMXDefaultSiteName {
            get {
                return ResourceManager.GetString("CFGMXDefaultSiteName", resourceCulture);
            }
        }
        
        internal static string CFGMXSurfaceStyleName {
            get {
                return ResourceManager.GetString("CFGMXSurfaceStyleName", resourceCulture);
            }
        }
        
        internal static string DefaultFormatDescription {
            get {
                return ResourceManager.GetString("DefaultFormatDescription", resourceCulture);
            }
        }
        
        internal static string ErrAlignmentException {
            get {
                return ResourceManager.GetString("ErrAlignmentException", resourceCulture);
            }
        }
        
        internal static string ErrCannotFindFileTitle {
            get {
                return ResourceManager.GetString("ErrCannotFindFileTitle", resourceCulture);
            }
        }
        
        internal static string ErrFailedToInitializeAcadApplication {
            get {
                return ResourceManager.GetString("ErrFailedToInitializeAcadApplication", resourceCulture);
            }
        }
        
        internal static string ErrFailedToInitializeAcadApplicationActiveDocumentModelSpace {
            get {
                return ResourceManager.GetString("ErrFailedToInitializeAcadApplicationActiveDocumentModelSpace", resourceCulture);
            }
        }
        
        internal static string ErrFailedToInitializeAeccXUiLandAeccApplication {
            get {
                return ResourceManager.GetString("ErrFailedToInitializeAeccXUiLandAeccApplication", resourceCulture);
            }
        }
        
        internal static string ErrFailedToInitializeGlobals {
            get {
                return ResourceManager.GetString("ErrFailedToInitializeGlobals", resourceCulture);
            }
        }
        
        internal static string ErrFileCannotFind {
            get {
                return ResourceManager.GetString("ErrFileCannotFind", resourceCulture);
            }
        }
        
        internal static string ErrFileDoesNotExist {
            get {
                return ResourceManager.GetString("ErrFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string ErrFileNotMX {
            get {
                return ResourceManager.GetString("ErrFileNotMX", resourceCulture);
            }
        }
        
        internal static string ErrFileOverwriteTitle {
            get {
                return ResourceManager.GetString("ErrFileOverwriteTitle", resourceCulture);
            }
        }
        
        internal static string ErrFileReadingFailed {
            get {
                return ResourceManager.GetString("ErrFileReadingFailed", resourceCulture);
            }
        }
        
        internal static string ErrNoModelsInFile {
            get {
                return ResourceManager.GetString("ErrNoModelsInFile", resourceCulture);
            }
        }
        
        internal static string ErrProfileException {
            get {
                return ResourceManager.GetString("ErrProfileException", resourceCulture);
            }
        }
        
        internal static string ErrSelectionErrorCaption {
            get {
                return ResourceManager.GetString("ErrSelectionErrorCaption", resourceCulture);
            }
        }
        
        internal static string ErrSelectionErrorNoneSelected {
            get {
                return ResourceManager.GetString("ErrSelectionErrorNoneSelected", resourceCulture);
            }
        }
        
        internal static string EUICheckInnerException {
            get {
                return ResourceManager.GetString("EUICheckInnerException", resourceCulture);
            }
        }
        
        internal static string EUIElementName {
            get {
                return ResourceManager.GetString("EUIElementName", resourceCulture);
            }
        }
        
        internal static string EUIFormCaption {
            get {
                return ResourceManager.GetString("EUIFormCaption", resourceCulture);
            }
        }
        
        internal static string EUILabelMessage {
            get {
                return ResourceManager.GetString("EUILabelMessage", resourceCulture);
            }
        }
        
        internal static string EUILabelSource {
            get {
                return ResourceManager.GetString("EUILabelSource", resourceCulture);
            }
        }
        
        internal static string EUIModelName {
            get {
                return ResourceManager.GetString("EUIModelName", resourceCulture);
            }
        }
        
        internal static string FBTitleDefaultPointFileFolder {
            get {
                return ResourceManager.GetString("FBTitleDefaultPointFileFolder", resourceCulture);
            }
        }
        
        internal static string MSGMXImportCommandline {
            get {
                return ResourceManager.GetString("MSGMXImportCommandline", resourceCulture);
            }
        }
        
        internal static string MSGMXImportFinished {
            get {
                return ResourceManager.GetString("MSGMXImportFinished", resourceCulture);
            }
        }
        
        internal static string OFDDefaultExtension {
            get {
                return ResourceManager.GetString("OFDDefaultExtension", resourceCulture);
            }
        }
        
        internal static string OFDDefaultLayerMaskExtension {
            get {
                return ResourceManager.GetString("OFDDefaultLayerMaskExtension", resourceCulture);
            }
        }
        
        internal static string OFDFilter {
            get {
                return ResourceManager.GetString("OFDFilter", resourceCulture);
            }
        }
        
        internal static string OFDImportFile {
            get {
                return ResourceManager.GetString("OFDImportFile", resourceCulture);
            }
        }
        
        internal static string OFDLayerMaskFilter {
            get {
                return ResourceManager.GetString("OFDLayerMaskFilter", resourceCulture);
            }
        }
        
        internal static string OFDLoadLayerMask {
            get {
                return ResourceManager.GetString("OFDLoadLayerMask", resourceCulture);
            }
        }
        
        internal static string StyleNone {
            get {
                return ResourceManager.GetString("StyleNone", resourceCulture);
            }
        }
        
        internal static string SUIAboutFormCaptionImporter {
            get {
                return ResourceManager.GetString("SUIAboutFormCaptionImporter", resourceCulture);
            }
        }
        
        internal static string SUIAboutFormCaptionImporter2012 {
            get {
                return ResourceManager.GetString("SUIAboutFormCaptionImporter2012", resourceCulture);
            }
        }
        
        internal static string SUIAboutFormCaptionImporter2013 {
            get {
                return ResourceManager.GetString("SUIAboutFormCaptionImporter2013", resourceCulture);
            }
        }
        
        internal static string SUIAlignmentLabelStyleLabel {
            get {
                return ResourceManager.GetString("SUIAlignmentLabelStyleLabel", resourceCulture);
            }
        }
        
        internal static string SUIAlignmentOptions {
            get {
                return ResourceManager.GetString("SUIAlignmentOptions", resourceCulture);
            }
        }
        
        internal static string SUIAlignmentSpiralTypeLabel {
            get {
                return ResourceManager.GetString("SUIAlignmentSpiralTypeLabel", resourceCulture);
            }
        }
        
        internal static string SUIAlignmentStyleLabel {
            get {
                return ResourceManager.GetString("SUIAlignmentStyleLabel", resourceCulture);
            }
        }
        
        internal static string SUIAlignmentStyles {
            get {
                return ResourceManager.GetString("SUIAlignmentStyles", resourceCulture);
            }
        }
        
        internal static string SUIAllModels {
            get {
                return ResourceManager.GetString("SUIAllModels", resourceCulture);
            }
        }
        
        internal static string SUIBuildingTriangle {
            get {
                return ResourceManager.GetString("SUIBuildingTriangle", resourceCulture);
            }
        }
        
        internal static string SUIButtonAbout {
            get {
                return ResourceManager.GetString("SUIButtonAbout", resourceCulture);
            }
        }
        
        internal static string SUIButtonCancel {
            get {
                return ResourceManager.GetString("SUIButtonCancel", resourceCulture);
            }
        }
        
        internal static string SUIButtonClose {
            get {
                return ResourceManager.GetString("SUIButtonClose", resourceCulture);
            }
        }
        
        internal static string SUIButtonDeselectElementsByMask {
            get {
                return ResourceManager.GetString("SUIButtonDeselectElementsByMask", resourceCulture);
            }
        }
        
        internal static string SUIButtonDeselectElementsByType {
            get {
                return ResourceManager.GetString("SUIButtonDeselectElementsByType", resourceCulture);
            }
        }
        
        internal static string SUIButtonHelp {
            get {
                return ResourceManager.GetString("SUIButtonHelp", resourceCulture);
            }
        }
        
        internal static string SUIButtonHideBadElements {
            get {
                return ResourceManager.GetString("SUIButtonHideBadElements", resourceCulture);
            }
        }
        
        internal static string SUIButtonHideBadModels {
            get {
                return ResourceManager.GetString("SUIButtonHideBadModels", resourceCulture);
            }
        }
        
        internal static string SUIButtonImport {
            get {
                return ResourceManager.GetString("SUIButtonImport", resourceCulture);
            }
        }
        
        internal static string SUIButtonOpen {
            get {
                return ResourceManager.GetString("SUIButtonOpen", resourceCulture);
            }
        }
        
        internal static string SUIButtonReset {
            get {
                return ResourceManager.GetString("SUIButtonReset", resourceCulture);
            }
        }
        
        internal static string SUIButtonSelectElementsByMask {
            get {
                return ResourceManager.GetString("SUIButtonSelectElementsByMask", resourceCulture);
            }
        }
        
        internal static string SUIButtonSelectElementsByType {
            get {
                return ResourceManager.GetString("SUIButtonSelectElementsByType", resourceCulture);
            }
        }
        
        internal static string SUIButtonSet {
            get {
                return ResourceManager.GetString("SUIButtonSet", resourceCulture);
            }
        }
        
        internal static string SUIColHeadElementContourLevel {
            get {
                return ResourceManager.GetString("SUIColHeadElementContourLevel", resourceCulture);
            }
        }
        
        internal static string SUIColHeadElementName {
            get {
                return ResourceManager.GetString("SUIColHeadElementName", resourceCulture);
            }
        }
        
        internal static string SUIColHeadElementSubref {
            get {
                return ResourceManager.GetString("SUIColHeadElementSubref", resourceCulture);
            }
        }
        
        internal static string SUIColHeadElementType {
            get {
                return ResourceManager.GetString("SUIColHeadElementType", resourceCulture);
            }
        }
        
        internal static string SUIColHeadEventDetails {
            get {
                return ResourceManager.GetString("SUIColHeadEventDetails", resourceCulture);
            }
        }
        
        internal static string SUIColHeadEventModelName {
            get {
                return ResourceManager.GetString("SUIColHeadEventModelName", resourceCulture);
            }
        }
        
        internal static string SUIColHeadModelElementCount {
            get {
                return ResourceManager.GetString("SUIColHeadModelElementCount", resourceCulture);
            }
        }
        
        internal static string SUIColHeadModelElementCountInvalid {
            get {
                return ResourceManager.GetString("SUIColHeadModelElementCountInvalid", resourceCulture);
            }
        }
        
        internal static string SUIColHeadModelElementCountUnsupported {
            get {
                return ResourceManager.GetString("SUIColHeadModelElementCountUnsupported", resourceCulture);
            }
        }
        
        internal static string SUICollectingElementsFor {
            get {
                return ResourceManager.GetString("SUICollectingElementsFor", resourceCulture);
            }
        }
        
        internal static string SUICurrentModel {
            get {
                return ResourceManager.GetString("SUICurrentModel", resourceCulture);
            }
        }
        
        internal static string SUIDefaultFolders {
            get {
                return ResourceManager.GetString("SUIDefaultFolders", resourceCulture);
            }
        }
        
        internal static string SUIElementUnsupportedType {
            get {
                return ResourceManager.GetString("SUIElementUnsupportedType", resourceCulture);
            }
        }
        
        internal static string SUIElementWasFountAt {
            get {
                return ResourceManager.GetString("SUIElementWasFountAt", resourceCulture);
            }
        }
        
        internal static string SUIErrorsDuringRead {
            get {
                return ResourceManager.GetString("SUIErrorsDuringRead", resourceCulture);
            }
        }
        
        internal static string SUIErrorsEncountered {
            get {
                return ResourceManager.GetString("SUIErrorsEncountered", resourceCulture);
            }
        }
        
        internal static string SUIFailedBuildException {
            get {
                return ResourceManager.GetString("SUIFailedBuildException", resourceCulture);
            }
        }
        
        internal static string SUIFormCaption {
            get {
                return ResourceManager.GetString("SUIFormCaption", resourceCulture);
            }
        }
        
        internal static string SUIGroupImportOptions {
            get {
                return ResourceManager.GetString("SUIGroupImportOptions", resourceCulture);
            }
        }
        
        internal static string SUIImportComplete {
            get {
                return ResourceManager.GetString("SUIImportComplete", resourceCulture);
            }
        }
        
        internal static string SUILabelFormatDescription {
            get {
                return ResourceManager.GetString("SUILabelFormatDescription", resourceCulture);
            }
        }
        
        internal static string SUILabelModels {
            get {
                return ResourceManager.GetString("SUILabelModels", resourceCulture);
            }
        }
        
        internal static string SUILabelPointLabelStyle {
            get {
                return ResourceManager.GetString("SUILabelPointLabelStyle", resourceCulture);
            }
        }
        
        internal static string SUILabelPointStyle {
            get {
                return ResourceManager.GetString("SUILabelPointStyle", resourceCulture);
            }
        }
        
        internal static string SUILabelStringName {
            get {
                return ResourceManager.GetString("SUILabelStringName", resourceCulture);
            }
        }
        
        internal static string SUILabelStrings {
            get {
                return ResourceManager.GetString("SUILabelStrings", resourceCulture);
            }
        }
        
        internal static string SUILabelStringType {
            get {
                return ResourceManager.GetString("SUILabelStringType", resourceCulture);
            }
        }
        
        internal static string SUILabelSurfaceDisplayStyle {
            get {
                return ResourceManager.GetString("SUILabelSurfaceDisplayStyle", resourceCulture);
            }
        }
        
        internal static string SUILayerButtonEdit {
            get {
                return ResourceManager.GetString("SUILayerButtonEdit", resourceCulture);
            }
        }
        
        internal static string SUILayerButtonLoad {
            get {
                return ResourceManager.GetString("SUILayerButtonLoad", resourceCulture);
            }
        }
        
        internal static string SUILayerColumnLayerColor {
            get {
                return ResourceManager.GetString("SUILayerColumnLayerColor", resourceCulture);
            }
        }
        
        internal static string SUILayerColumnLayerName {
            get {
                return ResourceManager.GetString("SUILayerColumnLayerName", resourceCulture);
            }
        }
        
        internal static string SUILayerColumnMask {
            get {
                return ResourceManager.GetString("SUILayerColumnMask", resourceCulture);
            }
        }
        
        internal static string SUILayerOptions {
            get {
                return ResourceManager.GetString("SUILayerOptions", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemDeselectAllElements {
            get {
                return ResourceManager.GetString("SUIMenuItemDeselectAllElements", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemDeselectAllModels {
            get {
                return ResourceManager.GetString("SUIMenuItemDeselectAllModels", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemDeselectAllStringsInModel {
            get {
                return ResourceManager.GetString("SUIMenuItemDeselectAllStringsInModel", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemSelectAllElements {
            get {
                return ResourceManager.GetString("SUIMenuItemSelectAllElements", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemSelectAllModels {
            get {
                return ResourceManager.GetString("SUIMenuItemSelectAllModels", resourceCulture);
            }
        }
        
        internal static string SUIMenuItemSelectAllStringsInModel {
            get {
                return ResourceManager.GetString("SUIMenuItemSelectAllStringsInModel", resourceCulture);
            }
        }
        
        internal static string SUINotAllElementsImported {
            get {
                return ResourceManager.GetString("SUINotAllElementsImported", resourceCulture);
            }
        }
        
        internal static string SUIOptimizingTriangle {
            get {
                return ResourceManager.GetString("SUIOptimizingTriangle", resourceCulture);
            }
        }
        
        internal static string SUIOptionAddXRecords {
            get {
                return ResourceManager.GetString("SUIOptionAddXRecords", resourceCulture);
            }
        }
        
        internal static string SUIOptionAddXRecordsToPoints {
            get {
                return ResourceManager.GetString("SUIOptionAddXRecordsToPoints", resourceCulture);
            }
        }
        
        internal static string SUIOptionIgnoreDuplicateStrings {
            get {
                return ResourceManager.GetString("SUIOptionIgnoreDuplicateStrings", resourceCulture);
            }
        }
        
        internal static string SUIOptionReportCommandLine {
            get {
                return ResourceManager.GetString("SUIOptionReportCommandLine", resourceCulture);
            }
        }
        
        internal static string SUIOptionsDefaultZ {
            get {
                return ResourceManager.GetString("SUIOptionsDefaultZ", resourceCulture);
            }
        }
        
        internal static string SUIPointFileDefaultFolder {
            get {
                return ResourceManager.GetString("SUIPointFileDefaultFolder", resourceCulture);
            }
        }
        
        internal static string SUIPointStyleOptions {
            get {
                return ResourceManager.GetString("SUIPointStyleOptions", resourceCulture);
            }
        }
        
        internal static string SUIProfileStyleLabel {
            get {
                return ResourceManager.GetString("SUIProfileStyleLabel", resourceCulture);
            }
        }
        
        internal static string SUIProfileStyles {
            get {
                return ResourceManager.GetString("SUIProfileStyles", resourceCulture);
            }
        }
        
        internal static string SUIProfileViewStyleLabel {
            get {
                return ResourceManager.GetString("SUIProfileViewStyleLabel", resourceCulture);
            }
        }
        
        internal static string SUIRadioLayerAssign {
            get {
                return ResourceManager.GetString("SUIRadioLayerAssign", resourceCulture);
            }
        }
        
        internal static string SUIRadioLayerFromLabels {
            get {
                return ResourceManager.GetString("SUIRadioLayerFromLabels", resourceCulture);
            }
        }
        
        internal static string SUIRadioLayerPreModelPost {
            get {
                return ResourceManager.GetString("SUIRadioLayerPreModelPost", resourceCulture);
            }
        }
        
        internal static string SUIRadioNamingPostfix {
            get {
                return ResourceManager.GetString("SUIRadioNamingPostfix", resourceCulture);
            }
        }
        
        internal static string SUIRadioNamingPrefix {
            get {
                return ResourceManager.GetString("SUIRadioNamingPrefix", resourceCulture);
            }
        }
        
        internal static string SUIRadioNamingPrefixAndPostfix {
            get {
                return ResourceManager.GetString("SUIRadioNamingPrefixAndPostfix", resourceCulture);
            }
        }
        
        internal static string SUIRadioSiteAssign {
            get {
                return ResourceManager.GetString("SUIRadioSiteAssign", resourceCulture);
            }
        }
        
        internal static string SUIRadioSiteSiteless {
            get {
                return ResourceManager.GetString("SUIRadioSiteSiteless", resourceCulture);
            }
        }
        
        internal static string SUIRadioSitesPreModelPost {
            get {
                return ResourceManager.GetString("SUIRadioSitesPreModelPost", resourceCulture);
            }
        }
        
        internal static string SUIRadioSurfaceByBreaklines {
            get {
                return ResourceManager.GetString("SUIRadioSurfaceByBreaklines", resourceCulture);
            }
        }
        
        internal static string SUIRadioSurfaceByPointFiles {
            get {
                return ResourceManager.GetString("SUIRadioSurfaceByPointFiles", resourceCulture);
            }
        }
        
        internal static string SUIReadComplete {
            get {
                return ResourceManager.GetString("SUIReadComplete", resourceCulture);
            }
        }
        
        internal static string SUIReadingElement {
            get {
                return ResourceManager.GetString("SUIReadingElement", resourceCulture);
            }
        }
        
        internal static string SUIRegenerating {
            get {
                return ResourceManager.GetString("SUIRegenerating", resourceCulture);
            }
        }
        
        internal static string SUIScanComplete {
            get {
                return ResourceManager.GetString("SUIScanComplete", resourceCulture);
            }
        }
        
        internal static string SUIScanningLine {
            get {
                return ResourceManager.GetString("SUIScanningLine", resourceCulture);
            }
        }
        
        internal static string SUISelectedElementsInModel {
            get {
                return ResourceManager.GetString("SUISelectedElementsInModel", resourceCulture);
            }
        }
        
        internal static string SUISelectingElements {
            get {
                return ResourceManager.GetString("SUISelectingElements", resourceCulture);
            }
        }
        
        internal static string SUISitesOptions {
            get {
                return ResourceManager.GetString("SUISitesOptions", resourceCulture);
            }
        }
        
        internal static string SUISkipBuild {
            get {
                return ResourceManager.GetString("SUISkipBuild", resourceCulture);
            }
        }
        
        internal static string SUISurfaceCreationOptions {
            get {
                return ResourceManager.GetString("SUISurfaceCreationOptions", resourceCulture);
            }
        }
        
        internal static string SUISurfaceOptions {
            get {
                return ResourceManager.GetString("SUISurfaceOptions", resourceCulture);
            }
        }
        
        internal static string SUITabOptions {
            get {
                return ResourceManager.GetString("SUITabOptions", resourceCulture);
            }
        }
        
        internal static string SUITabSelection {
            get {
                return ResourceManager.GetString("SUITabSelection", resourceCulture);
            }
        }
        
        internal static string SUIToolTipElementType {
            get {
                return ResourceManager.GetString("SUIToolTipElementType", resourceCulture);
            }
        }
        
        internal static string SUIToolTipSelection {
            get {
                return ResourceManager.GetString("SUIToolTipSelection", resourceCulture);
            }
        }
        
        internal static string SUIToolTipSelectionMask {
            get {
                return ResourceManager.GetString("SUIToolTipSelectionMask", resourceCulture);
            }
        }
        
        internal static string SUIWarningImporterMissingTableFile {
            get {
                return ResourceManager.GetString("SUIWarningImporterMissingTableFile", resourceCulture);
            }
        }
        
        internal static string SUIXRecordOptions {
            get {
                return ResourceManager.GetString("SUIXRecordOptions", resourceCulture);
            }
        }
    }
}

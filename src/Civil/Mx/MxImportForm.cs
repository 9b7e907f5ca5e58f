/*
 * Runs a two-tab import dialog. The options tab collects how imported geometry is named, styled,
 * layered and placed. The selection tab lists the models and elements found in a chosen file so
 * the user can tick which ones to import. Opening a file builds an ImportOptions from the
 * controls, assigns it to the reader and scans the file; the reader's events become rows in
 * lvEvents, status text and progress-bar updates, with Application.DoEvents keeping the window
 * painted. Selection state lives on the reader's model and element objects, which cache their own
 * ListViewItem, and the form keeps icons, check boxes and per-model flags in step with it. Import
 * validates the options, saves them under the current-user registry hive and has the reader read
 * the data while ReadEventHandler asks the import builder to build each element; allowFormClosing
 * blocks closing and tab changes while a scan or import runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.CVE.Data.Mx;
using Autodesk.Civil.Mx.Properties;
namespace Autodesk.Civil.Mx
{
    /// <summary>
    /// Description of MxImportForm form.
    /// </summary>
    public class MxImportForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Image indices into ilEvents. They must match the key order loaded into that list in
        /// InitializeComponent: error first, warning last. LogEvent and LogReaderEvent pick the row
        /// icon with them, and the error index also turns a reader row pink.
        /// </summary>
        const int imageIndexEventError = 0;
        const int imageIndexEventFound = 1;
        const int imageIndexEventPart = 2;
        const int imageIndexEventDupe = 3;
        const int imageIndexEventOk = 4;
        const int imageIndexEventWarning = 5;
        /// <summary>
        /// Image indices into ilModels. Each "selected" image sits one index above its plain image
        /// (4 above mixed 3, 6 above ok 5). GetModelListItem and UpdateModelSelectionStatus rely on
        /// that to mark a model as selected by adding 1 to ImageIndex and to unmark it by
        /// subtracting 1. Index 4 has no constant because it is only reached that way.
        /// </summary>
        const int imageIndexModelEmpty = 0;
        const int imageIndexModelInvalid = 1;
        const int imageIndexModelUnsupported = 2;
        const int imageIndexModelMixed = 3;
        const int imageIndexModelOk = 5;
        /// <summary>
        /// Image indices into ilElements. OkSelected is exactly one above Ok, so
        /// lvElements_ItemCheck can flip an element's icon with ++ and --. Only valid, supported
        /// elements ever move between those two.
        /// </summary>
        const int imageIndexElementInvalid = 0;
        const int imageIndexElementUnsupported = 1;
        const int imageIndexElementOk = 2;
        const int imageIndexElementOkSelected = 3;

        /// <summary>
        /// Page indices of tcMain. The selection page is added to tcMain first in
        /// InitializeComponent, so it is index 0; Read later removes the options page, which leaves
        /// index 0 pointing at selection.
        /// </summary>
        const int tabSelection = 0;
        const int tabOptions = 1;
        /// <summary>
        /// The index of the "current model" entry in tscbSelection.
        /// </summary>
        const int selectionCurrentModel = 0;

        /// <summary>
        /// Scans and reads the file, holds the scanned models in Data and raises the events that
        /// drive the dialog. Subscribed in Initialize and unsubscribed in MxImportForm_FormClosing
        /// with the same handler methods.
        /// </summary>
        readonly MxReader reader;
        /// <summary>
        /// Called by ReadEventHandler to build each element as the reader reports it, and by Read
        /// to reposition profile views once reading ends.
        /// </summary>
        readonly MxImport importBuilder;
        /// <summary>
        /// Model behind the highlighted row of lvModels, or null when no row is highlighted. It is
        /// the target of every "current model" action and of the per-model status refresh in
        /// lvElements_ItemCheck.
        /// </summary>
        MxModel selectedModel;
        /// <summary>
        /// Options last applied to the reader with Assign. tsbOpen_Click and
        /// tcMain_SelectedIndexChanged pass freshly built options to its RequiresScan to decide
        /// whether the file must be scanned again.
        /// </summary>
        ImportOptions importOptions;
        /// <summary>
        /// Column sorters. Each is built in Initialize with one comparer type per column of its
        /// list view.
        /// </summary>
        SimpleListViewSorter lvSortModels;
        SimpleListViewSorter lvSortElements;
        /// <summary>
        /// Incremented by ReadEventHandler for each element it skips as unbuildable. Read uses it
        /// to report how many of the selected elements were not imported.
        /// </summary>
        int warningElements;
        /// <summary>
        /// Set by reader error events and by failed builds; reset at the start of each scan and import.
        /// </summary>
        bool errorsEncountered;
        /// <summary>
        /// When true, FillModels leaves invalid models out of lvModels, and tsbHideBadModels_Click
        /// adds or removes exactly those rows on each toggle.
        /// </summary>
        bool hideBadModels;
        /// <summary>
        /// Passed to MxModel.GetElementListItems by FillElements, so the hidden or shown state of
        /// invalid and unsupported elements carries over when another model is chosen.
        /// </summary>
        bool hideBadElements;
        /// <summary>
        /// Set while code fills lvElements or sets check boxes in bulk. lvElements_ItemCheck
        /// ignores events while it is true; otherwise each programmatic check would be treated as a
        /// user click and would shift the icon index a second time.
        /// </summary>
        bool updatingElements;
        /// <summary>
        /// Container that owns the image lists and context menus; it is disposed in Dispose.
        /// </summary>
        System.ComponentModel.IContainer components;
        StatusStrip statusStrip;
        /// <summary>
        /// Single status line. Its text and colour are overwritten by progress events, by model and
        /// element selection (black for details, blue for unsupported or empty, red for errors) and
        /// by StatusClear.
        /// </summary>
        ToolStripStatusLabel statusLabel;
        /// <summary>
        /// Set from each progress event's Percentage and put back to 0 after a scan or read
        /// finishes.
        /// </summary>
        ToolStripProgressBar progressBar;
        ImageList ilEvents;
        ImageList ilModels;
        ImageList ilElements;
        ContextMenuStrip ctmModels;
        ToolStripMenuItem miSelectAllModels;
        ToolStripMenuItem miDeselectAllModels;
        ContextMenuStrip ctmElements;
        ToolStripMenuItem miSelectAllElements;
        ToolStripMenuItem miDeselectAllElements;
        TabControl tcMain;
        TabPage tpOptions;
        TabPage tpSelection;
        SplitContainer scMain;
        ListView lvElements;
        ColumnHeader chElementName;
        ColumnHeader chElementSubref;
        ColumnHeader chElementType;
        ColumnHeader chElementContourLevel;
        ToolStrip toolStrip;
        ToolStripButton tsbOpen;
        ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Item 0 is "current model" (matching selectionCurrentModel) and item 1 is "all models".
        /// The toolbar select and deselect handlers branch on SelectedIndex.
        /// </summary>
        ToolStripComboBox tscbSelection;
        ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Holds MxElementType values rather than strings. The by-type handlers cast SelectedItem
        /// back to MxElementType, and the designer sets Sorted, so the display order comes from the
        /// values' text.
        /// </summary>
        ToolStripComboBox tscbElementType;
        ToolStripButton tsbSelectElementsByType;
        ToolStripButton tsbDeselectElementsByType;
        ToolStripSeparator toolStripSeparator3;
        ToolStripLabel toolStripLabelStringName;
        /// <summary>
        /// Upper-cased and limited to four characters by the designer. Its text goes to
        /// RegexFromMask, and an empty mask makes the mask buttons do nothing.
        /// </summary>
        ToolStripTextBox tstbElementMask;
        ToolStripButton tsbSelectElementsByMask;
        ToolStripButton tsbDeselectElementsByMask;
        ToolStripButton tsbHideBadElements;
        ToolStripLabel toolStripLabelStrings;
        ToolStripButton tsbHideBadModels;
        ToolStripLabel toolStripLabelModels;
        ImageList ilTabs;
        /// <summary>
        /// Model list, one row per scanned model. Each row's Tag is its MxModel and each row is the
        /// cached MxModel.ListItem.
        /// </summary>
        ListView lvModels;
        ColumnHeader chModelName;
        ColumnHeader chModelElementCount;
        ColumnHeader chModelElementCountInvalid;
        ColumnHeader chModelElementCountUnsupported;
        GroupBox gbOptions;
        CheckBox cbReportProgressCommandLine;
        Label labelDefaultZ;
        NumericUpDown nudDefaultZ;
        /// <summary>
        /// Log of scan and import events. Every Log* method appends a row here and scrolls it into
        /// view.
        /// </summary>
        ListView lvEvents;
        ColumnHeader chEventModelName;
        ColumnHeader chEventElementName;
        ColumnHeader chEventElementType;
        ColumnHeader chEventDetails;
        SplitContainer scEvents;
        Button btnImport;
        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so clicking it closes the dialog
        /// through MxImportForm_FormClosing. Read relabels it as Close when the import ends.
        /// </summary>
        Button btnCancel;
        Button btnHelp;
        GroupBox gbSurfaceCreation;
        RadioButton rbSurfacesFromPointFiles;
        ComboBox cbSurfaceStyle;
        GroupBox gbLayers;
        RadioButton rbLayersFromLabels;
        RadioButton rbLayersAssign;
        RadioButton rbLayersPreModelPost;
        /// <summary>
        /// Editable combo box, not a drop-down list, so a layer name that is not yet in the drawing
        /// can be typed or restored from the registry.
        /// </summary>
        ComboBox cbLayers;
        TextBox tbLayerPostfix;
        TextBox tbLayerPrefix;
        /// <summary>
        /// Tag holds the full path of the layer label mask file and Text a shortened copy for
        /// display. Code reads the path from Tag only.
        /// </summary>
        Label lblLayerLabelMaskFile;
        Button btnLayersLoad;
        ListView lvLayerMasks;
        Button btnLayersEdit;
        ColumnHeader chLayerLabelMask;
        ColumnHeader chLayerLabelMaskName;
        GroupBox gbSurfaces;
        RadioButton rbSurfacesPrefixAndPostfix;
        RadioButton rbSurfacesPostfixUniqueNumber;
        RadioButton rbSurfacesPrefixModelName;
        ColumnHeader chLayerLabelMaskColor;
        ToolStripSeparator toolStripSeparator4;
        ToolStripMenuItem miSelectAllStringsInModel;
        ToolStripMenuItem miDeselectAllStringsInModel;
        Label labelSurfaceDisplayStyle;
        GroupBox gbXRecords;
        CheckBox cbAddXRecords;
        CheckBox cbAddXRecordsToPoints;
        GroupBox gbSites;
        /// <summary>
        /// Editable like cbLayers, so a site name that is not in the document can be kept.
        /// </summary>
        ComboBox cbSites;
        TextBox tbSitePostfix;
        TextBox tbSitePrefix;
        RadioButton rbSitesAssign;
        RadioButton rbSitesPreModelPost;
        GroupBox gbAlignmentOptions;
        Label labelAlignmentLabelStyle;
        ComboBox cbAlignmentLabelStyle;
        Label labelAlignmentStyle;
        ComboBox cbAlignmentStyle;
        Label labelProfileStyle;
        ComboBox cbProfileStyle;
        Label labelProfileViewStyle;
        ComboBox cbProfileViewStyle;
        GroupBox gbAlignmentStyles;
        Label labelAlignmentSpiralType;
        ComboBox cbAlignmentSpiralType;
        GroupBox gbDefaultFolders;
        Label labelDefaultPointFileFolder;
        Button btnSetPointFileFolder;
        /// <summary>
        /// Tag holds the full point-files folder and Text a shortened copy. ValidateOptions and
        /// GetImportOptions read Tag.
        /// </summary>
        Label lblPointFilesFolder;
        RadioButton rbSitesSiteless;
        RadioButton rbSurfacesFromBreaklines;
        Button btnReset;
        GroupBox gbPointStyleOptions;
        Label labelPointStyle;
        ComboBox cbPointStyle;
        TextBox tbFormatDescription;
        Label labelFormatDescription;
        Label labelPointLabelStyle;
        ComboBox cbPointLabelStyle;
        GroupBox gbProfileStyles;
        ToolStripLabel toolStripLabelStringType;
        // registry
        string AppRegistryPath = HostApplicationServices.Current.MachineRegistryProductRootKey + @"\Extension for GENIO" + "\\Model File Import";
        /// <summary>
        /// Subkey under HKLM where ShowHelp looks for the help file folder.
        /// </summary>
        string HelpRegistryPath = HostApplicationServices.Current.MachineRegistryProductRootKey + @"\Extension for GENIO";
        // progress
        readonly HighResTimer highTimer = new HighResTimer();
        /// <summary>
        /// False while a scan or import runs. MxImportForm_FormClosing then cancels the close and
        /// tcMain_SelectedIndexChanged forces the selection tab back.
        /// </summary>
        bool allowFormClosing = true;

        /// <summary>Constructor.</summary>
        public MxImportForm(MxReader reader, MxImport importBuilder)
        {
            // Both collaborators are stored before Initialize runs, because Initialize subscribes
            // to reader events and other methods call the builder.
            this.reader = reader;
            this.importBuilder = importBuilder;
            // Builds controls, applies saved options and hooks reader events; the dialog stays in
            // its "no file" state until Open is used.
            Initialize();
        }
        /// <summary>Method Initialize.</summary>
        void Initialize()
        {
            // Must run first: every later step reads or writes controls that it creates.
            InitializeComponent();
            // Replaces the designer's fixed captions with localized text before any list is
            // filled.
            LocalizeUI();
            // One comparer per lvModels column: the name as case-insensitive text, then the valid,
            // invalid and unsupported counts as integers, so "10" sorts after "9".
            this.lvSortModels = new SimpleListViewSorter(this.lvModels, new System.Type[] {
                        typeof(SimpleListViewTextCaseInsensitiveSort),
                        typeof(SimpleListViewIntegerSort),
                        typeof(SimpleListViewIntegerSort),
                        typeof(SimpleListViewIntegerSort)});
            // One comparer per lvElements column: label, sub reference and type as text, and
            // contour level as a floating-point number.
            this.lvSortElements = new SimpleListViewSorter(this.lvElements, new System.Type[] {
                        typeof(SimpleListViewTextCaseInsensitiveSort),
                        typeof(SimpleListViewTextCaseInsensitiveSort),
                        typeof(SimpleListViewTextCaseInsensitiveSort),
                        typeof(SimpleListViewFloatSort)});
            // Defaults must be set before the registry is read. A value missing from the registry
            // then leaves its default in place, and a first run with no saved key keeps all
            // defaults.
            this.InitializeOptions();
            this.ImportOptionsFromRegistry();
            // Nothing can be selected or imported until a scan succeeds, so the selection tools
            // start disabled.
            this.EnableSelectionControls(false); 
            // Matches the enabled inputs to whichever layer and site radio buttons the registry
            // restored.
            EnableDisableOptionControls();
            // Snapshot of the restored options. GetImportOptions also reads the layer mask file,
            // which the next line shows in lvLayerMasks.
            this.importOptions = this.GetImportOptions();
            importOptions.LayerMatcher.FillListView(this.lvLayerMasks);
            // Publishes the snapshot as the shared import options and blanks its file name, so no
            // file counts as chosen until Open is used.
            Gio.OptionsImport = this.importOptions;
            Gio.OptionsImport.FileName = string.Empty;
            // Hooks every reader event the form reacts to. Each handler updates the UI and pumps
            // messages; all six must be removed with the same methods on close.
            this.reader.OnModelFound += new EventHandler<MxScanItemEventArgs>(this.ModelFoundEventHandler);
            this.reader.OnScanProgress += new EventHandler<MxProgressEventArgs>(this.ScanProgressEventHandler);
            this.reader.OnError += new EventHandler<MxErrorEventArgs>(this.ErrorEventHandler);
            this.reader.OnReadProgress += new EventHandler<MxProgressEventArgs>(this.ReadProgressEventHandler);
            this.reader.OnElementRead += new EventHandler<MxReadEventArgs>(this.ReadEventHandler);
            this.reader.OnTriangleOptimization += new EventHandler<MxTriangleOptimizerEventArgs>(this.TriangleOptimizationEventHandler);
        }
        /// <summary>
        /// Returns a display copy of path with an ellipsis inserted so it fits 80% of the given
        /// width. With ModifyString, TextRenderer.MeasureText rewrites the measured string in
        /// place. string.Copy gives it a private buffer, so the caller's string (which may be
        /// shared or interned) is never changed. Example: a label 269 pixels wide gives a limit of
        /// (int)(269 * 0.80) = 215 pixels.
        /// </summary>
        static string PathShortener(string path, int width, Font font, TextFormatFlags formatFlags)
        {
            string restored = string.Copy(path);
            TextRenderer.MeasureText(restored, font, new Size((int)(width * 0.80), 0), formatFlags | TextFormatFlags.ModifyString);
            return restored;
        }
        /// <summary>
        /// Refills every option list from the active document's style, site and layer collections
        /// and puts every control back to its default. Initialize and btnReset_Click both use it.
        /// Each `SelectedIndex = 0` assumes its collection yields at least one entry.
        /// </summary>
        void InitializeOptions()
        {
            // Order matters: "current model" must be at index 0 to match selectionCurrentModel.
            this.tscbSelection.Items.Clear();
            this.tscbSelection.Items.Add(Localizer.GetString("SUICurrentModel"));
            this.tscbSelection.Items.Add(Localizer.GetString("SUIAllModels"));
            this.tscbSelection.SelectedIndex = 0;
            // The enum values themselves are added, so the by-type handlers can cast SelectedItem
            // straight back to MxElementType.
            this.tscbElementType.Items.Clear();
            this.tscbElementType.Items.Add(MxElementType.Alignment);
            this.tscbElementType.Items.Add(MxElementType.Boundary);
            this.tscbElementType.Items.Add(MxElementType.Breakline);
            this.tscbElementType.Items.Add(MxElementType.BreaklineClosed);
            this.tscbElementType.Items.Add(MxElementType.CogoPoint);
            this.tscbElementType.Items.Add(MxElementType.CogoPointBareInitialization);
            this.tscbElementType.Items.Add(MxElementType.CreateCogoPoint);
            this.tscbElementType.Items.Add(MxElementType.CrossSection);
            this.tscbElementType.Items.Add(MxElementType.Flowline);
            this.tscbElementType.Items.Add(MxElementType.FlowlineClosed);
            this.tscbElementType.Items.Add(MxElementType.FreeformString);
            this.tscbElementType.Items.Add(MxElementType.FreeformStringClosed);
            this.tscbElementType.Items.Add(MxElementType.GeodeticPoint);
            this.tscbElementType.Items.Add(MxElementType.GeodeticPointBareInitialization);
            this.tscbElementType.Items.Add(MxElementType.GeographicDataFile);
            this.tscbElementType.Items.Add(MxElementType.HardLine);
            this.tscbElementType.Items.Add(MxElementType.Profile);
            this.tscbElementType.Items.Add(MxElementType.Shot);
            this.tscbElementType.Items.Add(MxElementType.Triangulation);
            this.tscbElementType.SelectedIndex = 0;
            // The localized default surface style is always offered first, even when the document
            // has no style by that name. Document styles that match it are skipped to avoid a
            // duplicate.
            this.cbSurfaceStyle.Items.Clear();
            string defaultStyle = Localizer.GetString("CFGMXSurfaceStyleName");
            this.cbSurfaceStyle.Items.Add(defaultStyle);
            // Add all existing surface styles except default one - in case someone creates a style named as default one, we will recreate it
            for (int i = 0; i < Gio.AeccDoc.SurfaceStyles.Count; i++)
            {
                // Case-insensitive invariant comparison: a document style whose name differs from
                // the default only in letter case is treated as the same style and not listed
                // twice.
                if (string.Compare(defaultStyle, Gio.AeccDoc.SurfaceStyles[i].Name, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    this.cbSurfaceStyle.Items.Add(Gio.AeccDoc.SurfaceStyles[i].Name);
                }
            }
            // Selecting by item rather than by index is needed because the combo box is sorted, so
            // the default may not be first.
            this.cbSurfaceStyle.SelectedItem = defaultStyle;
            // Point style and point label style lists get a localized "none" entry added to the
            // document's styles.
            this.cbPointStyle.Items.Clear();
            this.cbPointStyle.Items.Add(Localizer.GetString("StyleNone"));
            for (int i = 0; i < Gio.AeccDoc.PointStyles.Count; i++)
            {
                this.cbPointStyle.Items.Add(Gio.AeccDoc.PointStyles[i].Name);
            }
            this.cbPointStyle.SelectedIndex = 0;
            this.cbPointLabelStyle.Items.Clear();
            this.cbPointLabelStyle.Items.Add(Localizer.GetString("StyleNone"));
            for (int i = 0; i < Gio.AeccDoc.PointLabelStyles.Count; i++)
            {
                this.cbPointLabelStyle.Items.Add(Gio.AeccDoc.PointLabelStyles[i].Name);
            }
            this.cbPointLabelStyle.SelectedIndex = 0;
            // Alignment, alignment label, profile and profile view lists have no "none" entry.
            // Their combo boxes are sorted, so index 0 selects the alphabetically first style.
            this.cbAlignmentStyle.Items.Clear();
            for (int i = 0; i < Gio.AeccDoc.AlignmentStyles.Count; i++)
            {
                this.cbAlignmentStyle.Items.Add(Gio.AeccDoc.AlignmentStyles[i].Name);
            }
            this.cbAlignmentStyle.SelectedIndex = 0;
            this.cbAlignmentLabelStyle.Items.Clear();
            for (int i = 0; i < Gio.AeccDoc.AlignmentLabelStyleSets.Count; i++)
            {
                this.cbAlignmentLabelStyle.Items.Add(Gio.AeccDoc.AlignmentLabelStyleSets[i].Name);
            }
            this.cbAlignmentLabelStyle.SelectedIndex = 0;
            // profiles
            this.cbProfileStyle.Items.Clear();
            for (int i = 0; i < Gio.AeccDoc.LandProfileStyles.Count; i++)
            {
                this.cbProfileStyle.Items.Add(Gio.AeccDoc.LandProfileStyles[i].Name);
            }
            this.cbProfileStyle.SelectedIndex = 0;
            this.cbProfileViewStyle.Items.Clear();
            for (int i = 0; i < Gio.AeccDoc.ProfileViewStyles.Count; i++)
            {
                this.cbProfileViewStyle.Items.Add(Gio.AeccDoc.ProfileViewStyles[i].Name);
            }
            this.cbProfileViewStyle.SelectedIndex = 0;
            // Spiral types are stored as the enum names' text. GetImportOptions maps the text back
            // to the enum, and the registry saves the text. This list is not sorted, so index 0 is
            // Clothoid.
            this.cbAlignmentSpiralType.Items.Clear();
            this.cbAlignmentSpiralType.Items.AddRange(new string[] {
                AlignmentSpiralTypes.Clothoid.ToString(),
                AlignmentSpiralTypes.JapCubic.ToString(),
                AlignmentSpiralTypes.SineHalfWave.ToString(),
                AlignmentSpiralTypes.Bloss.ToString(),
                AlignmentSpiralTypes.CubicParabola.ToString(),
                AlignmentSpiralTypes.Sinusoidal.ToString(),
                AlignmentSpiralTypes.BiQuadratic.ToString()});
            this.cbAlignmentSpiralType.SelectedIndex = 0;
            // Sites follow the same pattern as surface styles: the localized default name first,
            // then document sites that differ from it ignoring case.
            this.cbSites.Items.Clear();
            string defaultSiteName = Localizer.GetString("CFGMXDefaultSiteName");
            this.cbSites.Items.Add(defaultSiteName);
            for (int i = 0; i < Gio.AeccDoc.Sites.Count; i++)
            {
                if (string.Compare(defaultSiteName, Gio.AeccDoc.Sites.Item(i).Name, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    this.cbSites.Items.Add(Gio.AeccDoc.Sites.Item(i).Name);
                }
            }
            this.cbSites.SelectedItem = defaultSiteName;
            // Layers come from the drawing's layer table, and the sorted list selects the
            // alphabetically first one by default.
            this.cbLayers.Items.Clear();
            for (int i = 0; i < Gio.AcadDoc.Layers.Count; i++)
            {
                this.cbLayers.Items.Add(Gio.AcadDoc.Layers.Item(i).Name);
            }
            this.cbLayers.SelectedIndex = 0;
            // The widest possible range lets any elevation saved in the registry be restored
            // without a range exception.
            this.nudDefaultZ.Maximum = decimal.MaxValue;
            this.nudDefaultZ.Minimum = decimal.MinValue;
            this.nudDefaultZ.Value = 0;
            this.tbFormatDescription.Text = Localizer.GetString("DefaultFormatDescription");
            // These repeat the designer's initial texts so that Reset restores them after the user
            // or the registry has changed them.
            this.tbLayerPrefix.Text = "GENIO [";
            this.tbLayerPostfix.Text = "]";
            this.tbSitePrefix.Text = "GENIO [";
            this.tbSitePostfix.Text = "]";
            // The layer mask file comes from the machine-wide registry value if one is set;
            // otherwise it is Default.tbl beside this assembly.
            string layerLabelMaskFile = string.Empty;
            RegistryKey reg = Registry.LocalMachine.OpenSubKey(this.AppRegistryPath);
            if (reg != null)
            {
                // The cast assumes the value, when present, is a string.
                layerLabelMaskFile = (string)reg.GetValue("LayerLabelMaskFile");
            }
            if (string.IsNullOrEmpty(layerLabelMaskFile))
            {
                layerLabelMaskFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Default.tbl");
            }
            // Shows the shortened path but keeps the full path in Tag, which is what
            // GetImportOptions, ValidateOptions and the registry code read.
            this.lblLayerLabelMaskFile.Text = MxImportForm.PathShortener(layerLabelMaskFile, this.lblLayerLabelMaskFile.Width, this.lblLayerLabelMaskFile.Font, TextFormatFlags.PathEllipsis);
            this.lblLayerLabelMaskFile.Tag = layerLabelMaskFile;
            // The point-files folder defaults to the active document's path.
            this.lblPointFilesFolder.Text = MxImportForm.PathShortener(Gio.AeccDoc.Path, this.lblPointFilesFolder.Width, this.lblPointFilesFolder.Font, TextFormatFlags.PathEllipsis);
            this.lblPointFilesFolder.Tag = Gio.AeccDoc.Path;
            // Default choices. Radio buttons in one group box uncheck each other, so the explicit
            // false assignments only make the intended defaults plain.
            this.cbReportProgressCommandLine.Checked = false;
            this.rbLayersPreModelPost.Checked = true;
            this.rbLayersAssign.Checked = false;
            this.rbLayersFromLabels.Checked = false;
            this.rbSitesPreModelPost.Checked = true;
            this.rbSitesSiteless.Checked = false;
            this.rbSitesAssign.Checked = false;
            this.cbAddXRecords.Checked = true;
            this.cbAddXRecordsToPoints.Checked = true;
            this.rbSurfacesPrefixModelName.Checked = false;
            this.rbSurfacesPostfixUniqueNumber.Checked = false;
            this.rbSurfacesPrefixAndPostfix.Checked = true;
            // Breaklines become the default surface source here, overriding the designer's initial
            // choice of point files.
            this.rbSurfacesFromBreaklines.Checked = true;
            this.rbSurfacesFromPointFiles.Checked = false;
        }
        /// <summary>
        /// Toggles everything that needs scanned data, Import included. Open and Cancel are left to
        /// EnableProcessControls so the two groups can be switched separately during a scan.
        /// </summary>
        void EnableSelectionControls(bool flag)
        {
            this.btnImport.Enabled = flag;
            this.tsbSelectElementsByType.Enabled = flag;
            this.tsbSelectElementsByMask.Enabled = flag;
            this.tsbDeselectElementsByType.Enabled = flag;
            this.tsbDeselectElementsByMask.Enabled = flag;
            this.tsbHideBadElements.Enabled = flag;
            this.tsbHideBadModels.Enabled = flag;
            this.tstbElementMask.Enabled = flag;
            this.tscbSelection.Enabled = flag;
            this.tscbElementType.Enabled = flag;
            this.toolStripLabelStrings.Enabled = flag;
            this.toolStripLabelModels.Enabled = flag;
            this.toolStripLabelStringName.Enabled = flag;
            this.lvElements.Enabled = flag;
            this.lvModels.Enabled = flag;
        }
        /// <summary>
        /// Open and Cancel are disabled while a scan or import runs and re-enabled when it ends or
        /// fails.
        /// </summary>
        void EnableProcessControls(bool flag)
        {
            this.btnCancel.Enabled = flag;
            this.tsbOpen.Enabled = flag;
        }
        /// <summary>
        /// Enables only the inputs that belong to the checked layer option and the checked site
        /// option. If no radio button in a group is checked, that group's inputs keep their current
        /// state.
        /// </summary>
        void EnableDisableOptionControls()
        {
            if (rbLayersPreModelPost.Checked)
            {
                this.tbLayerPrefix.Enabled = true;
                this.tbLayerPostfix.Enabled = true;
                this.cbLayers.Enabled = false;
                this.lblLayerLabelMaskFile.Enabled = false;
                this.lvLayerMasks.Enabled = false;
                this.btnLayersLoad.Enabled = false;
                this.btnLayersEdit.Enabled = false;
            }
            else if (rbLayersAssign.Checked)
            {
                this.tbLayerPrefix.Enabled = false;
                this.tbLayerPostfix.Enabled = false;
                this.cbLayers.Enabled = true;
                this.lblLayerLabelMaskFile.Enabled = false;
                this.lvLayerMasks.Enabled = false;
                this.btnLayersLoad.Enabled = false;
                this.btnLayersEdit.Enabled = false;
            }
            else if (rbLayersFromLabels.Checked)
            {
                this.tbLayerPrefix.Enabled = false;
                this.tbLayerPostfix.Enabled = false;
                this.cbLayers.Enabled = false;
                this.lblLayerLabelMaskFile.Enabled = true;
                this.lvLayerMasks.Enabled = true;
                this.btnLayersLoad.Enabled = true;
                this.btnLayersEdit.Enabled = true;
            }
            if (rbSitesPreModelPost.Checked)
            {
                this.tbSitePrefix.Enabled = true;
                this.tbSitePostfix.Enabled = true;
                this.cbSites.Enabled = false;
            }
            else if (rbSitesAssign.Checked)
            {
                this.tbSitePrefix.Enabled = false;
                this.tbSitePostfix.Enabled = false;
                this.cbSites.Enabled = true;
            }
            else if (rbSitesSiteless.Checked)
            {
                this.tbSitePrefix.Enabled = false;
                this.tbSitePostfix.Enabled = false;
                this.cbSites.Enabled = false;
            }
        }
        /// <summary>
        /// Every visible caption, tooltip and column header comes from Localizer; the designer
        /// texts are only placeholders.
        /// </summary>
        void LocalizeUI()
        {
            this.Text = Localizer.GetString("SUIFormCaption");
            this.tpOptions.Text = Localizer.GetString("SUITabOptions");
            this.tpSelection.Text = Localizer.GetString("SUITabSelection");
            this.tsbOpen.Text = Localizer.GetString("SUIButtonOpen");
            this.btnImport.Text = Localizer.GetString("SUIButtonImport");
            this.btnCancel.Text = Localizer.GetString("SUIButtonCancel");
            this.btnHelp.Text = Localizer.GetString("SUIButtonHelp");
            this.btnReset.Text = Localizer.GetString("SUIButtonReset");
            this.tsbSelectElementsByType.Text = Localizer.GetString("SUIButtonSelectElementsByType");
            this.tsbDeselectElementsByType.Text = Localizer.GetString("SUIButtonDeselectElementsByType");
            this.tsbSelectElementsByMask.Text = Localizer.GetString("SUIButtonSelectElementsByMask");
            this.tsbDeselectElementsByMask.Text = Localizer.GetString("SUIButtonDeselectElementsByMask");
            this.tsbHideBadElements.Text = Localizer.GetString("SUIButtonHideBadElements");
            this.tsbHideBadModels.Text = Localizer.GetString("SUIButtonHideBadModels");
            this.toolStripLabelStrings.Text = Localizer.GetString("SUILabelStrings");
            this.toolStripLabelModels.Text = Localizer.GetString("SUILabelModels");
            this.toolStripLabelStringName.Text = Localizer.GetString("SUILabelStringName");
            this.toolStripLabelStringType.Text = Localizer.GetString("SUILabelStringType");
            this.tscbSelection.ToolTipText = Localizer.GetString("SUIToolTipSelection");
            this.tscbElementType.ToolTipText = Localizer.GetString("SUIToolTipElementType");
            this.tstbElementMask.ToolTipText = Localizer.GetString("SUIToolTipSelectionMask");
            this.chModelElementCount.Text = Localizer.GetString("SUIColHeadModelElementCount");
            this.chModelElementCountUnsupported.Text = Localizer.GetString("SUIColHeadModelElementCountUnsupported");
            this.chModelElementCountInvalid.Text = Localizer.GetString("SUIColHeadModelElementCountInvalid");
            this.chElementName.Text = Localizer.GetString("SUIColHeadElementName");
            this.chElementSubref.Text = Localizer.GetString("SUIColHeadElementSubref");
            this.chElementType.Text = Localizer.GetString("SUIColHeadElementType");
            this.chElementContourLevel.Text = Localizer.GetString("SUIColHeadElementContourLevel");
            this.chEventModelName.Text = Localizer.GetString("SUIColHeadEventModelName");
            this.chEventElementName.Text = Localizer.GetString("SUIColHeadElementName");
            this.chEventElementType.Text = Localizer.GetString("SUIColHeadElementType");
            this.chEventDetails.Text = Localizer.GetString("SUIColHeadEventDetails");
            this.miSelectAllModels.Text = Localizer.GetString("SUIMenuItemSelectAllModels");
            this.miDeselectAllModels.Text = Localizer.GetString("SUIMenuItemDeselectAllModels");
            this.miSelectAllStringsInModel.Text = Localizer.GetString("SUIMenuItemSelectAllStringsInModel");
            this.miDeselectAllStringsInModel.Text = Localizer.GetString("SUIMenuItemDeselectAllStringsInModel");
            this.miSelectAllElements.Text = Localizer.GetString("SUIMenuItemSelectAllElements");
            this.miDeselectAllElements.Text = Localizer.GetString("SUIMenuItemDeselectAllElements");
            this.gbDefaultFolders.Text = Localizer.GetString("SUIDefaultFolders");
            this.labelDefaultPointFileFolder.Text = Localizer.GetString("SUIPointFileDefaultFolder");
            this.btnSetPointFileFolder.Text = Localizer.GetString("SUIButtonSet");
            this.gbSites.Text = Localizer.GetString("SUISitesOptions");
            this.rbSitesPreModelPost.Text = Localizer.GetString("SUIRadioSitesPreModelPost");
            this.rbSitesAssign.Text = Localizer.GetString("SUIRadioSiteAssign");
            this.rbSitesSiteless.Text = Localizer.GetString("SUIRadioSiteSiteless");
            this.gbPointStyleOptions.Text = Localizer.GetString("SUIPointStyleOptions");
            this.labelPointStyle.Text = Localizer.GetString("SUILabelPointStyle");
            this.labelPointLabelStyle.Text = Localizer.GetString("SUILabelPointLabelStyle");
            this.labelFormatDescription.Text = Localizer.GetString("SUILabelFormatDescription");
            // The format description default is also set by InitializeOptions; a saved registry
            // value can later replace both.
            this.tbFormatDescription.Text = Localizer.GetString("DefaultFormatDescription");
            this.gbLayers.Text = Localizer.GetString("SUILayerOptions");
            this.rbLayersPreModelPost.Text = Localizer.GetString("SUIRadioLayerPreModelPost");
            this.rbLayersAssign.Text = Localizer.GetString("SUIRadioLayerAssign");
            this.rbLayersFromLabels.Text = Localizer.GetString("SUIRadioLayerFromLabels");
            this.btnLayersLoad.Text = Localizer.GetString("SUILayerButtonLoad");
            this.btnLayersEdit.Text = Localizer.GetString("SUILayerButtonEdit");
            this.chLayerLabelMask.Text = Localizer.GetString("SUILayerColumnMask");
            this.chLayerLabelMaskName.Text = Localizer.GetString("SUILayerColumnLayerName");
            this.chLayerLabelMaskColor.Text = Localizer.GetString("SUILayerColumnLayerColor");
            this.gbOptions.Text = Localizer.GetString("SUIGroupImportOptions");
            this.labelDefaultZ.Text = Localizer.GetString("SUIOptionsDefaultZ");
            this.cbReportProgressCommandLine.Text = Localizer.GetString("SUIOptionReportCommandLine");
            this.gbSurfaces.Text = Localizer.GetString("SUISurfaceOptions");
            this.rbSurfacesPrefixModelName.Text = Localizer.GetString("SUIRadioNamingPrefix");
            this.rbSurfacesPostfixUniqueNumber.Text = Localizer.GetString("SUIRadioNamingPostfix");
            this.rbSurfacesPrefixAndPostfix.Text = Localizer.GetString("SUIRadioNamingPrefixAndPostfix");
            this.labelSurfaceDisplayStyle.Text = Localizer.GetString("SUILabelSurfaceDisplayStyle");
            this.gbSurfaceCreation.Text = Localizer.GetString("SUISurfaceCreationOptions");
            this.rbSurfacesFromPointFiles.Text = Localizer.GetString("SUIRadioSurfaceByPointFiles");
            this.rbSurfacesFromBreaklines.Text = Localizer.GetString("SUIRadioSurfaceByBreaklines");
            this.gbXRecords.Text = Localizer.GetString("SUIXRecordOptions");
            this.cbAddXRecords.Text = Localizer.GetString("SUIOptionAddXRecords");
            this.cbAddXRecordsToPoints.Text = Localizer.GetString("SUIOptionAddXRecordsToPoints");
            this.gbAlignmentOptions.Text = Localizer.GetString("SUIAlignmentOptions");
            this.labelAlignmentSpiralType.Text = Localizer.GetString("SUIAlignmentSpiralTypeLabel");
            this.gbAlignmentStyles.Text = Localizer.GetString("SUIAlignmentStyles");
            this.labelAlignmentStyle.Text = Localizer.GetString("SUIAlignmentStyleLabel");
            this.labelAlignmentLabelStyle.Text = Localizer.GetString("SUIAlignmentLabelStyleLabel");
            this.gbProfileStyles.Text = Localizer.GetString("SUIProfileStyles");
            this.labelProfileStyle.Text = Localizer.GetString("SUIProfileStyleLabel");
            this.labelProfileViewStyle.Text = Localizer.GetString("SUIProfileViewStyleLabel");
        }
        /// <summary>
        /// While a scan or import runs the close is cancelled. Otherwise the reader events are
        /// unhooked; removing a new delegate works because delegates compare by target and method.
        /// The lines after the if/else run in both cases: options are saved, a row is logged,
        /// messages are pumped so the row paints, and the drawing view is zoomed to its extents.
        /// </summary>
        void MxImportForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!this.allowFormClosing)
            {
                e.Cancel = true;
            }
            else
            {
                this.reader.OnModelFound -= new EventHandler<MxScanItemEventArgs>(this.ModelFoundEventHandler);
                this.reader.OnScanProgress -= new EventHandler<MxProgressEventArgs>(this.ScanProgressEventHandler);
                this.reader.OnError -= new EventHandler<MxErrorEventArgs>(this.ErrorEventHandler);
                this.reader.OnReadProgress -= new EventHandler<MxProgressEventArgs>(this.ReadProgressEventHandler);
                this.reader.OnElementRead -= new EventHandler<MxReadEventArgs>(this.ReadEventHandler);
                this.reader.OnTriangleOptimization -= new EventHandler<MxTriangleOptimizerEventArgs>(this.TriangleOptimizationEventHandler);
            }
            ImportOptionsToRegistry();
            LogEvent(Localizer.GetString("SUIRegenerating"), imageIndexEventOk);
            Application.DoEvents();
            Gio.AppAcad.ZoomExtents();
        }
        /// <summary>
        /// Single-argument form: rows logged this way get the error icon.
        /// </summary>
        void LogEvent(string eventText)
        {
            LogEvent(eventText, imageIndexEventError);
        }
        /// <summary>
        /// Appends a row and scrolls it into view, so the newest event is always visible during
        /// long scans.
        /// </summary>
        void LogEvent(string eventText, int imageIndex)
        {
            ListViewItem lvi = new ListViewItem(eventText);
            lvi.ImageIndex = imageIndex;
            this.lvEvents.Items.Add(lvi);
            this.lvEvents.EnsureVisible(lvEvents.Items.Count - 1);
        }
        /// <summary>
        /// Puts the model name in the first column and the time stamp in the fourth (details)
        /// column, leaving the element name and type columns blank.
        /// </summary>
        void LogModelFoundEvent(string name, string timeStampString)
        {
            ListViewItem lvi = new ListViewItem(name);
            lvi.ImageIndex = imageIndexEventFound;
            lvi.SubItems.Add(string.Empty);
            lvi.SubItems.Add(string.Empty);
            lvi.SubItems.Add(timeStampString);
            this.lvEvents.Items.Add(lvi);
            this.lvEvents.EnsureVisible(lvEvents.Items.Count - 1);
        }
        /// <summary>
        /// One row per reader event: model, element, type and details. Rows with the error icon
        /// also get a pink background.
        /// </summary>
        void LogReaderEvent(string modelName, string elementName, MxElementType elementType, string details, int imageIndex)
        {
            ListViewItem lvi = new ListViewItem(modelName);
            if (imageIndex == imageIndexEventError)
            {
                lvi.BackColor = Color.Pink;
            }
            lvi.ImageIndex = imageIndex;
            lvi.SubItems.Add(elementName);
            lvi.SubItems.Add(elementType.ToString());
            lvi.SubItems.Add(details);
            this.lvEvents.Items.Add(lvi);
            this.lvEvents.EnsureVisible(lvEvents.Items.Count - 1);
        }
        /// <summary>
        /// Builds a new ImportOptions from the current control values. It also has side effects: it
        /// sets the reader's OptimizedTriangleReading flag and rereads the layer mask file on every
        /// call. FileName is taken from Gio.FileName, and callers that know a newer name overwrite
        /// it.
        /// </summary>
        ImportOptions GetImportOptions()
        {
            ImportOptions options = new ImportOptions();
            options.ReportProgressOnCommandLine = this.cbReportProgressCommandLine.Checked;
            options.DefaultZ = (double)this.nudDefaultZ.Value;
            options.FileName = Gio.FileName;
            // Relies on Tag having been set by InitializeOptions or the registry code; a null Tag
            // would throw here.
            options.PointFilesPath = this.lblPointFilesFolder.Tag.ToString();
            options.AddXRecordData = this.cbAddXRecords.Checked;
            options.AddXRecordDataToPoints = this.cbAddXRecordsToPoints.Checked;
            options.SurfaceStyleName = this.cbSurfaceStyle.Text;
            options.AlignmentStyleName = this.cbAlignmentStyle.Text;
            options.AlignmentLabelStyleName = this.cbAlignmentLabelStyle.Text;
            options.ProfileStyleName = this.cbProfileStyle.Text;
            options.ProfileViewStyleName = this.cbProfileViewStyle.Text;
            options.FormatDescription = tbFormatDescription.Text;
            options.PointStyle = this.cbPointStyle.Text;
            options.PointLabelStyle = this.cbPointLabelStyle.Text;
            // If no surface naming radio button is checked, SurfaceNaming keeps whatever value a
            // new ImportOptions starts with.
            if (rbSurfacesPrefixModelName.Checked)
            {
                options.SurfaceNaming = ElementNaming.PrefixModelName;
            }
            else if (rbSurfacesPostfixUniqueNumber.Checked)
            {
                options.SurfaceNaming = ElementNaming.PostfixUniqueNumber;
            }
            else if (rbSurfacesPrefixAndPostfix.Checked)
            {
                options.SurfaceNaming = ElementNaming.PrefixModelNameAndPostfixUniqueNumber;
            }
            // Point-file surfaces turn on the reader's optimized triangle reading; breakline
            // surfaces turn it off. If neither button is checked the reader flag is left
            // unchanged.
            if (this.rbSurfacesFromPointFiles.Checked)
            {
                options.SurfaceCreation = SurfaceCreationType.PointFiles;
                this.reader.OptimizedTriangleReading = true;
            }
            else if (this.rbSurfacesFromBreaklines.Checked)
            {
                options.SurfaceCreation = SurfaceCreationType.Breaklines;
                this.reader.OptimizedTriangleReading = false;
            }
            // The matcher reads its table from the file shown on the options tab. This happens on
            // every call, so edits to the file are picked up the next time options are built.
            options.LayerMatcher.ConfigurationFile = lblLayerLabelMaskFile.Tag.ToString();
            options.LayerMatcher.ReadConfiguration(options.LayerMatcher.ConfigurationFile);
            // Only the fields for the chosen layer mode are filled: prefix and postfix, a single
            // layer name, or nothing extra for label-based layers.
            if (this.rbLayersPreModelPost.Checked)
            {
                options.LayerAssignment = LayerAssignments.PrefixModelNamePostfix;
                options.LayerPrefix = this.tbLayerPrefix.Text;
                options.LayerPostfix = this.tbLayerPostfix.Text;
            }
            else if (this.rbLayersAssign.Checked)
            {
                options.LayerAssignment = LayerAssignments.Assignment;
                options.LayerToAssign = this.cbLayers.Text;
            }
            else if (this.rbLayersFromLabels.Checked)
            {
                options.LayerAssignment = LayerAssignments.FromStringLabels;
            }
            // Site fields follow the same rule as layers. The siteless option fills no name
            // fields.
            if (this.rbSitesPreModelPost.Checked)
            {
                options.SiteAssignment = SiteAssignments.PrefixModelNamePostfix;
                options.SitePrefix = this.tbSitePrefix.Text;
                options.SitePostfix = this.tbSitePostfix.Text;
            }
            else if (this.rbSitesAssign.Checked)
            {
                options.SiteAssignment = SiteAssignments.Assignment;
                options.SiteToAssign = this.cbSites.Text;
            }
            else if (this.rbSitesSiteless.Checked)
            {
                options.SiteAssignment = SiteAssignments.Siteless;
            }
            // Maps the combo box text back to the enum by case-insensitive invariant comparison.
            // Text that matches none of the seven names leaves AlignmentSpiralType at its initial
            // value.
            if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.Clothoid.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Clothoid;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.JapCubic.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.JapCubic;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.SineHalfWave.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.SineHalfWave;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.Bloss.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Bloss;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.CubicParabola.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.CubicParabola;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.Sinusoidal.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.Sinusoidal;
            }
            else if (string.Compare(this.cbAlignmentSpiralType.Text, AlignmentSpiralTypes.BiQuadratic.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                options.AlignmentSpiralType = AlignmentSpiralTypes.BiQuadratic;
            }
            return options;
        }
        /// <summary>
        /// Converts a check state to the 1 or 0 stored as a registry DWORD.
        /// </summary>
        int RegKeyBooleanToInt(bool flag)
        {
            if (flag)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Only a value whose text parses to exactly 1 counts as true. Null throws inside the try
        /// and gives false, as do "0", "2" and non-numeric text.
        /// </summary>
        bool RegKeyObjectToBoolean(object keyValue)
        {
            try
            {
                if (System.Int32.Parse(keyValue.ToString()) == 1)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Selects the first item that matches ignoring case and returns true. When nothing matches
        /// it returns false and leaves the current selection alone, which lets callers add the
        /// missing name themselves.
        /// </summary>
        bool RegKeySetComboBoxItem(string item, ComboBox cb)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (string.Compare(cb.Items[i].ToString(), item, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    cb.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Saves every option under HKCU, one value per radio button so each group's choice can be
        /// restored exactly. The whole block sits in one try, so the first failed write silently
        /// skips all writes after it.
        /// </summary>
        void ImportOptionsToRegistry()
        {
            RegistryHive regHive = RegistryHive.HKCU;
            string regPath = this.AppRegistryPath;
            try
            {
                // Remembers the folder of the last opened file so the next Open dialog starts
                // there.
                RegistryAccess.SetValueString(regHive, regPath, "MXPath", Gio.MxPath);
                RegistryAccess.SetValueDWORD(regHive, regPath, "ReportProgressCommandLine", this.RegKeyBooleanToInt(this.cbReportProgressCommandLine.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "LayersPreModelPost", this.RegKeyBooleanToInt(this.rbLayersPreModelPost.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "LayersAssign", this.RegKeyBooleanToInt(this.rbLayersAssign.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "LayersFromLabels", this.RegKeyBooleanToInt(this.rbLayersFromLabels.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SitesPreModelPost", this.RegKeyBooleanToInt(this.rbSitesPreModelPost.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SitesSiteless", this.RegKeyBooleanToInt(this.rbSitesSiteless.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SitesAssign", this.RegKeyBooleanToInt(this.rbSitesAssign.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "AddXRecords", this.RegKeyBooleanToInt(this.cbAddXRecords.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "AddXRecordsToPoints", this.RegKeyBooleanToInt(this.cbAddXRecordsToPoints.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SurfacesPrefixModelName", this.RegKeyBooleanToInt(this.rbSurfacesPrefixModelName.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SurfacesPostfixUniqueNumber", this.RegKeyBooleanToInt(this.rbSurfacesPostfixUniqueNumber.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SurfacesPrefixAndPostfix", this.RegKeyBooleanToInt(this.rbSurfacesPrefixAndPostfix.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SurfacesFromBreaklines", this.RegKeyBooleanToInt(this.rbSurfacesFromBreaklines.Checked));
                RegistryAccess.SetValueDWORD(regHive, regPath, "SurfacesFromPointFiles", this.RegKeyBooleanToInt(this.rbSurfacesFromPointFiles.Checked));
                // DefaultZ is written with current-culture formatting and read back with
                // decimal.Parse under the same culture.
                RegistryAccess.SetValueString(regHive, regPath, "DefaultZ", this.nudDefaultZ.Value.ToString());
                RegistryAccess.SetValueString(regHive, regPath, "LayerPrefix", this.tbLayerPrefix.Text);
                RegistryAccess.SetValueString(regHive, regPath, "LayerPostfix", this.tbLayerPostfix.Text);
                RegistryAccess.SetValueString(regHive, regPath, "SitePrefix", this.tbSitePrefix.Text);
                RegistryAccess.SetValueString(regHive, regPath, "SitePostfix", this.tbSitePostfix.Text);
                RegistryAccess.SetValueString(regHive, regPath, "FormatDescription", this.tbFormatDescription.Text);
                // The full paths come from the labels' Tag, not their shortened Text.
                RegistryAccess.SetValueString(regHive, regPath, "LayerLabelMaskFile", this.lblLayerLabelMaskFile.Tag.ToString());
                RegistryAccess.SetValueString(regHive, regPath, "PointFilesFolder", this.lblPointFilesFolder.Tag.ToString());
                RegistryAccess.SetValueString(regHive, regPath, "Layers", this.cbLayers.Text);
                RegistryAccess.SetValueString(regHive, regPath, "Sites", this.cbSites.Text);
                RegistryAccess.SetValueString(regHive, regPath, "AlignmentSpiralType", this.cbAlignmentSpiralType.Text);
                RegistryAccess.SetValueString(regHive, regPath, "ProfileStyle", this.cbProfileStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "ProfileViewStyle", this.cbProfileViewStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "SurfaceStyle", this.cbSurfaceStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "AlignmentStyle", this.cbAlignmentStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "AlignmentLabelStyle", this.cbAlignmentLabelStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "PointStyle", this.cbPointStyle.Text);
                RegistryAccess.SetValueString(regHive, regPath, "PointLabelStyle", this.cbPointLabelStyle.Text);
            }
            catch { }
        }
        /// <summary>
        /// Restores options saved by ImportOptionsToRegistry. With no saved key it returns at once
        /// and the defaults stay.
        /// </summary>
        void ImportOptionsFromRegistry()
        {
            RegistryHive regHive = RegistryHive.HKCU;
            string regPath = this.AppRegistryPath;
            if (!RegistryAccess.IsKey(regHive, regPath))
            {
                return;
            }
            // All reads share one try. The first missing or unreadable value aborts the rest, so
            // values read earlier are applied and later ones keep their defaults. Example: if
            // "Sites" is missing, DefaultZ is never restored.
            try
            {
                Gio.MxPath = RegistryAccess.GetValue(regHive, regPath, "MXPath").ToString();
                this.cbReportProgressCommandLine.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "ReportProgressCommandLine"));
                // Setting a radio button's Checked raises CheckedChanged, which calls
                // EnableDisableOptionControls, so enabling follows the restore.
                this.rbLayersPreModelPost.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "LayersPreModelPost"));
                this.rbLayersAssign.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "LayersAssign"));
                this.rbLayersFromLabels.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "LayersFromLabels"));
                this.rbSitesPreModelPost.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SitesPreModelPost"));
                this.rbSitesSiteless.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SitesSiteless"));
                this.rbSitesAssign.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SitesAssign"));
                this.cbAddXRecords.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "AddXRecords"));
                this.cbAddXRecordsToPoints.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "AddXRecordsToPoints"));
                this.rbSurfacesPrefixModelName.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SurfacesPrefixModelName"));
                this.rbSurfacesPostfixUniqueNumber.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SurfacesPostfixUniqueNumber"));
                this.rbSurfacesPrefixAndPostfix.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SurfacesPrefixAndPostfix"));
                this.rbSurfacesFromBreaklines.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SurfacesFromBreaklines"));
                this.rbSurfacesFromPointFiles.Checked = this.RegKeyObjectToBoolean(RegistryAccess.GetValue(regHive, regPath, "SurfacesFromPointFiles"));
                this.tbLayerPrefix.Text = RegistryAccess.GetValue(regHive, regPath, "LayerPrefix").ToString();
                this.tbLayerPostfix.Text = RegistryAccess.GetValue(regHive, regPath, "LayerPostfix").ToString();
                this.tbSitePrefix.Text = RegistryAccess.GetValue(regHive, regPath, "SitePrefix").ToString();
                this.tbSitePostfix.Text = RegistryAccess.GetValue(regHive, regPath, "SitePostfix").ToString();
                this.tbFormatDescription.Text = RegistryAccess.GetValue(regHive, regPath, "FormatDescription").ToString();
                // Tag is set before Text so the full path is stored even though only a shortened
                // form is displayed.
                string layerLabelMaskFile = RegistryAccess.GetValue(regHive, regPath, "LayerLabelMaskFile").ToString();
                this.lblLayerLabelMaskFile.Tag = layerLabelMaskFile;
                this.lblLayerLabelMaskFile.Text = MxImportForm.PathShortener(layerLabelMaskFile, this.lblLayerLabelMaskFile.Width, this.lblLayerLabelMaskFile.Font, TextFormatFlags.PathEllipsis);
                string pointFilesFolder = RegistryAccess.GetValue(regHive, regPath, "PointFilesFolder").ToString();
                this.lblPointFilesFolder.Tag = pointFilesFolder;
                this.lblPointFilesFolder.Text = MxImportForm.PathShortener(pointFilesFolder, this.lblPointFilesFolder.Width, this.lblPointFilesFolder.Font, TextFormatFlags.PathEllipsis);
                // Style names absent from the current document are silently ignored, and the combo
                // box keeps the default set by InitializeOptions.
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "AlignmentSpiralType").ToString(), this.cbAlignmentSpiralType);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "ProfileStyle").ToString(), this.cbProfileStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "ProfileViewStyle").ToString(), this.cbProfileViewStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "SurfaceStyle").ToString(), this.cbSurfaceStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "AlignmentStyle").ToString(), this.cbAlignmentStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "AlignmentLabelStyle").ToString(), this.cbAlignmentLabelStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "PointStyle").ToString(), this.cbPointStyle);
                RegKeySetComboBoxItem(RegistryAccess.GetValue(regHive, regPath, "PointLabelStyle").ToString(), this.cbPointLabelStyle);
                // A saved layer name missing from this drawing is added to the list and shown, so
                // an assignment layer carries across drawings.
                string layerName = RegistryAccess.GetValue(regHive, regPath, "Layers").ToString();
                if (!string.IsNullOrEmpty(layerName))
                {
                    if (!RegKeySetComboBoxItem(layerName, this.cbLayers))
                    {
                        this.cbLayers.Items.Add(layerName);
                        this.cbLayers.Text = layerName;
                    }
                }
                // Sites get the same treatment as layers: a saved site name missing from the
                // document is added and shown.
                string siteName = RegistryAccess.GetValue(regHive, regPath, "Sites").ToString();
                if (!string.IsNullOrEmpty(siteName))
                {
                    if (!RegKeySetComboBoxItem(siteName, this.cbSites))
                    {
                        this.cbSites.Items.Add(siteName);
                        this.cbSites.Text = siteName;
                    }
                }
                // Parsed last, so any earlier failure leaves the default elevation of 0.
                this.nudDefaultZ.Value = decimal.Parse(RegistryAccess.GetValue(regHive, regPath, "DefaultZ").ToString());
            }
            catch { }
        }
        /// <summary>
        /// Checks the chosen options before an import and returns false to stop it. A missing
        /// point-files folder only asks, and answering Yes continues. Label-based layers need an
        /// existing mask file. Single-layer and single-site modes need a non-empty name.
        /// </summary>
        bool ValidateOptions()
        {
            if (this.rbSurfacesFromPointFiles.Checked)
            {
                if (!Directory.Exists(lblPointFilesFolder.Tag.ToString()))
                {
                    DialogResult result = MessageBox.Show(Localizer.GetString("AskPointFileFolderNotExists"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            if (this.rbLayersFromLabels.Checked)
            {
                if (!File.Exists(lblLayerLabelMaskFile.Tag.ToString()))
                {
                    MessageBox.Show(Localizer.GetString("AskLayerMaskFileNotExists"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            if (this.rbLayersAssign.Checked)
            {
                if (string.IsNullOrEmpty(cbLayers.Text))
                {
                    MessageBox.Show(Localizer.GetString("AskLayerNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            if (this.rbSitesAssign.Checked)
            {
                if (string.IsNullOrEmpty(cbSites.Text))
                {
                    MessageBox.Show(Localizer.GetString("AskSiteNameEmpty"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clears both lists and disables all tools, then scans only if the file exists and the
        /// reader recognizes its format. On either failure Open and Cancel are re-enabled so
        /// another file can be picked, and the reason is logged as an error.
        /// </summary>
        void StartFileScan()
        {
            this.lvModels.Items.Clear();
            this.lvElements.Items.Clear();
            this.EnableSelectionControls(false);
            this.EnableProcessControls(false);
            if (!File.Exists(this.importOptions.FileName))
            {
                EnableProcessControls(true);
                LogEvent(Localizer.GetString("ErrFileDoesNotExist"));
                return;
            }
            if (!this.reader.IsMxModelFile(this.importOptions.FileName))
            {
                EnableProcessControls(true);
                LogEvent(Localizer.GetString("ErrFileNotMX"));
                return;
            }
            // Closing and tab switching are blocked for the duration of the scan. The finally
            // block restores them even if Scan throws.
            this.allowFormClosing = false;
            try
            {
                lvEvents.Items.Clear();
                this.Scan();
            }
            finally
            {
                this.allowFormClosing = true;
                this.EnableProcessControls(true);
            }
            // A file with no models leaves selection disabled again, because Scan enabled it
            // unconditionally.
            if (this.reader.Data.ModelCount == 0)
            {
                this.LogEvent(Localizer.GetString("ErrNoModelsInFile"));
                this.EnableSelectionControls(false);
            }
        }
        /// <summary>
        /// Reads the file's structure and fills the model list. Reader exceptions close the file
        /// and show a dialog, but the method still goes on to list whatever Data holds. Throughput
        /// is bytes read over elapsed seconds. Example: 5,000,000 bytes in 2.5 s gives 2,000,000
        /// bytes/s.
        /// </summary>
        void Scan()
        {
            // Reset so that only errors raised by this scan's ErrorEventHandler calls are
            // reported.
            this.errorsEncountered = false;
            long bytesRead = 0;
            try
            {
                this.highTimer.Start();
                bytesRead = this.reader.ReadContent();
                this.highTimer.Stop();
            }
            catch (MxException ex)
            {
                this.reader.CloseFile();
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                this.reader.CloseFile();
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            this.progressBar.Value = 0;
            float seconds = (float)this.highTimer.ElapsedTime.TotalSeconds;
            long bytesPerSecond = (long)(bytesRead / seconds);
            this.statusLabel.Text = string.Format(Localizer.GetString("SUIScanComplete"), seconds, bytesPerSecond);
            if (this.errorsEncountered)
            {
                this.LogEvent(Localizer.GetString("SUIErrorsEncountered"));
            }
            // Creates and caches a list item for every model and element up front. The selection
            // methods write through elm.ListItem and mdl.ListItem directly, so those items must
            // exist even for models never displayed.
            for (int i = 0; i < this.reader.Data.ModelCount; i++)
            {
                MxModel model = this.reader.Data[i];
                MxImportForm.GetModelListItem(model);
                for (int j = 0; j < model.ElementCount; j++)
                {
                    MxImportForm.GetElementListItem(model[j]);

                }
            }
            this.FillModels();
            this.EnableSelectionControls(true);
            if (this.reader.Data.ModelCount != 0)
            {
                // Selecting the first row raises lvModels_SelectedIndexChanged, which fills the
                // element list. Because lvModels is sorted, this is the alphabetically first
                // model.
                this.lvModels.Items[0].Selected = true;
            }
        }
        /// <summary>
        /// Imports the selected elements. It locks the dialog, removes the options tab for the rest
        /// of the dialog's life, enlarges the event pane, and has the reader read the file.
        /// ReadEventHandler builds each element as it arrives. Afterwards it logs a summary, frees
        /// the data when the reader does not keep it, and turns Cancel into Close.
        /// </summary>
        void Read()
        {
            // Options are rebuilt from the controls so the import uses exactly what is on screen
            // now.
            Gio.OptionsImport = GetImportOptions();
            this.lvModels.Items.Clear();
            this.lvElements.Items.Clear();
            this.lvEvents.Items.Clear();
            this.EnableSelectionControls(false);
            this.EnableProcessControls(false);
            this.allowFormClosing = false;
            statusLabel.ForeColor = System.Drawing.Color.Black;
            this.scEvents.SplitterDistance = 80;
            tcMain.TabPages.Remove(this.tpOptions);
            LogEvent("Importing selected geometry. Please wait...", imageIndexEventOk);
            // The selected count is taken before reading, so the summary compares against what the
            // user chose.
            int numOfSelectedElements = this.reader.NumberOfSelectedElements;
            int elementsImported = 0;
            this.errorsEncountered = false;
            try
            {
                Gio.AppAcad.ZoomExtents();
                this.highTimer.Start();
                elementsImported = this.reader.ReadData(Gio.FileName);
                this.highTimer.Stop();
                this.progressBar.Value = 0;
                float seconds = (float)this.highTimer.ElapsedTime.TotalSeconds;
                // Example: 1,200 elements in 4 s gives 300 elements per second.
                int elementsPerSecond = (int)(elementsImported / seconds);
                this.statusLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIReadComplete"), seconds, elementsPerSecond);
                this.importBuilder.RepositionProfileViews();
            }
            catch (MxException ex)
            {
                this.reader.CloseFile();
                this.EnableProcessControls(true);
                this.allowFormClosing = true;
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                this.reader.CloseFile();
                this.allowFormClosing = true;
                this.EnableProcessControls(true);
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            // Restored on every path, including success.
            this.allowFormClosing = true;
            if (this.errorsEncountered)
            {
                this.LogEvent(string.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIErrorsDuringRead"), elementsImported, numOfSelectedElements));
            }
            if (this.warningElements != 0)
            {
                // Reports imported minus skipped against selected. Example: 10 selected, ReadData
                // returns 10 and 2 were skipped, so the message shows 8 of 10.
                this.LogEvent(string.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUINotAllElementsImported"), elementsImported - warningElements, numOfSelectedElements), imageIndexEventWarning);
            }
            // Success is logged only when every selected element was counted as imported with no
            // build errors and no skipped elements.
            if (numOfSelectedElements == elementsImported && !this.errorsEncountered && warningElements == 0)
            {
                this.LogEvent(Localizer.GetString("SUIImportComplete"), imageIndexEventOk);
            }
            // When the reader keeps no data, the lists and data are cleared and the reader is
            // disposed. A full collection then runs so the memory is reclaimed before the dialog
            // closes.
            if (!this.reader.KeepDataInMemory)
            {
                this.lvModels.Items.Clear();
                this.lvElements.Items.Clear();
                this.reader.Data.Clear();
                this.reader.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // Echoes completion, with the file name, to the editor's command line.
            Gio.ActiveEditor.WriteMessage(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\n" + Localizer.GetString("MSGMXImportFinished") + "\n", Gio.FileName));
            this.btnCancel.Enabled = true;
            this.btnCancel.Text = Localizer.GetString("SUIButtonClose");
        }
        /// <summary>
        /// Logs the file offset and condition as an error row and sets errorsEncountered, which
        /// Scan and Read check for their summaries.
        /// </summary>
        void ErrorEventHandler(object sender, MxErrorEventArgs e)
        {
            this.LogEvent(e.FileOffset + ": " + e.ErrorCondition);
            this.errorsEncountered = true;
            Application.DoEvents();
        }
        /// <summary>
        /// One row per model found during a scan. DoEvents lets the row appear while the scan
        /// continues.
        /// </summary>
        void ModelFoundEventHandler(object sender, MxScanItemEventArgs e)
        {
            this.LogModelFoundEvent(e.Name, e.TimeStampString);
            Application.DoEvents();
        }
        void ScanProgressEventHandler(object sender, MxProgressEventArgs e)
        {
            this.statusLabel.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIScanningLine"), e.FileOffset);
            this.progressBar.Value = e.Percentage;
            Application.DoEvents();
        }
        void ReadProgressEventHandler(object sender, MxProgressEventArgs e)
        {
            this.statusLabel.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIReadingElement"), e.ModelName, e.FileOffset);
            this.progressBar.Value = e.Percentage;
            Application.DoEvents();
        }
        /// <summary>
        /// Both counts at zero mean a triangle is being built rather than optimized, so a different
        /// status message is shown.
        /// </summary>
        void TriangleOptimizationEventHandler(object sender, MxTriangleOptimizerEventArgs e)
        {
            if (e.TotalPoints == 0 && e.CurrentPoints == 0)
            {
                this.statusLabel.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIBuildingTriangle"), e.ModelName, e.ElementName);
            }
            else
            {
                this.statusLabel.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("SUIOptimizingTriangle"), e.ModelName, e.ElementName, e.TotalPoints, e.CurrentPoints);
            }
            Application.DoEvents();
        }
        /// <summary>
        /// Called for each element the reader reads. The element is built only when it can be built
        /// for the drawing target and Gio.BuildGeometry is set; a failed build marks the import as
        /// errored and logs a pink row. Otherwise the element is counted in warningElements with
        /// its CannotBuildReason, so with BuildGeometry off every element counts as skipped.
        /// </summary>
        void ReadEventHandler(object sender, MxReadEventArgs e)
        {
            MxElement element = e.Model[e.ElementIndex];
            if (element.CanBuild(MxBuildTarget.AutoCAD) && Gio.BuildGeometry)
            {
                if (!this.importBuilder.BuildDispatch(e.Model, e.ElementIndex, this.reader))
                {
                    this.errorsEncountered = true;
                    this.LogReaderEvent(e.Model.Name, element.Name, element.ElementType, Localizer.GetString("SUIFailedBuildException"), imageIndexEventError);
                    Application.DoEvents();
                }
            }
            else
            {
                this.warningElements++;
                this.LogReaderEvent(e.Model.Name, element.Name, element.ElementType, Localizer.GetString("SUISkipBuild") + element.CannotBuildReason, imageIndexEventWarning);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Empties the status line and resets its colour, which selection handlers may have made
        /// red or blue.
        /// </summary>
        void StatusClear()
        {
            this.statusLabel.Text = string.Empty;
            this.statusLabel.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Shows the model's selected-element count and name in black.
        /// </summary>
        void StatusModelDetails(MxModel mdl)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat(Localizer.GetString("SUISelectedElementsInModel"), mdl.SelectedElementCount, mdl.Name);
            this.statusLabel.Text = sb.ToString();
            this.statusLabel.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Returns the model's cached row, building it on first use. The row shows the name and the
        /// valid, invalid and unsupported counts, is grayed when the model is invalid, and takes
        /// its icon from Status; a status not listed keeps the item's default icon. A selected
        /// model's icon is moved up one. Example: Ok gives 5, and a selected Ok model gives 6, the
        /// selected image.
        /// </summary>
        static ListViewItem GetModelListItem(MxModel mdl)
        {
            if (mdl.ListItem != null)
            {
                return mdl.ListItem;
            }
            ListViewItem lvi = new ListViewItem(mdl.Name);
            lvi.SubItems.Add(mdl.ValidSupportedElementCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
            lvi.SubItems.Add(mdl.InvalidElementCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
            lvi.SubItems.Add(mdl.UnsupportedElementCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
            lvi.Tag = mdl;
            if (!mdl.IsValid)
            {
                lvi.ForeColor = Color.LightGray;
            }
            switch (mdl.Status)
            {
                case MxModelStatus.Incomplete:
                    lvi.ImageIndex = imageIndexModelInvalid;
                    break;
                case MxModelStatus.OkNoValidElements:
                    lvi.ImageIndex = imageIndexModelUnsupported;
                    // Models with no valid elements get a mid-gray that overrides the light gray
                    // set above for invalid models.
                    lvi.ForeColor = Color.FromArgb(100, 100, 100);
                    break;
                case MxModelStatus.Empty:
                    lvi.ImageIndex = imageIndexModelEmpty;
                    break;
                case MxModelStatus.OkMixed:
                    lvi.ImageIndex = imageIndexModelMixed;
                    break;
                case MxModelStatus.Ok:
                    lvi.ImageIndex = imageIndexModelOk;
                    break;
            }
            if (mdl.IsSelected)
            {
                lvi.ImageIndex++;
            }
            // Caching on the model means later calls return the same object, so removing and
            // re-adding rows keeps their state.
            mdl.ListItem = lvi;
            return lvi;
        }
        /// <summary>
        /// Rebuilds lvModels from the cached rows. When hideBadModels is set, invalid models are
        /// left out. BeginUpdate and EndUpdate stop the list repainting on each add.
        /// </summary>
        void FillModels()
        {
            this.StatusClear();
            this.lvModels.BeginUpdate();
            this.lvModels.Items.Clear();
            for (int i = 0; i < this.reader.Data.ModelCount; i++)
            {
                MxModel mdl = this.reader.Data[i];
                if (this.hideBadModels)
                {
                    if (mdl.IsValid)
                    {
                        this.lvModels.Items.Add(MxImportForm.GetModelListItem(mdl));
                    }
                }
                else
                {
                    this.lvModels.Items.Add(MxImportForm.GetModelListItem(mdl));
                }
            }
            this.lvModels.EndUpdate();
        }
        /// <summary>
        /// A model counts as selected exactly when at least one of its elements is selected. The
        /// icon moves only when that state changes, so repeated calls never drift. Example: 0 to 3
        /// selected sets IsSelected and moves the icon 5 to 6; a later call with 2 selected changes
        /// nothing. Requires mdl.ListItem, which Scan creates.
        /// </summary>
        void UpdateModelSelectionStatus(MxModel mdl)
        {
            if (mdl != null)
            {
                if (mdl.SelectedElementCount == 0)
                {
                    if (mdl.IsSelected)
                    {
                        mdl.IsSelected = false;
                        mdl.ListItem.ImageIndex--;
                    }
                }
                else 
                {
                    if (!mdl.IsSelected)
                    {
                        mdl.IsSelected = true;
                        mdl.ListItem.ImageIndex++;
                    }
                }
                this.StatusModelDetails(mdl);
            }
        }
        /// <summary>
        /// Delegates to the sorter built in Initialize, which knows each column's value type.
        /// </summary>
        void lvModels_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            this.lvSortModels.Sort(e.Column);
        }
        /// <summary>
        /// WinForms raises this once when the old row is deselected and again when the new one is
        /// selected, so the list may clear and then refill. An invalid model shows its error
        /// condition: blue for empty or no-valid-element models, red for anything else.
        /// </summary>
        void lvModels_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lvModels.SelectedItems.Count == 0)
            {
                this.StatusClear();
                this.selectedModel = null;
                this.lvElements.Items.Clear();
            }
            else
            {
                this.selectedModel = this.lvModels.SelectedItems[0].Tag as MxModel;
                if (this.selectedModel != null)
                {
                    this.FillElements(this.selectedModel);
                    if (!this.selectedModel.IsValid)
                    {
                        this.statusLabel.Text = this.selectedModel.ErrorCondition;
                        switch (this.selectedModel.Status)
                        {
                            case MxModelStatus.Empty:
                            case MxModelStatus.OkNoValidElements:
                                this.statusLabel.ForeColor = System.Drawing.Color.Blue;
                                break;
                            default:
                                this.statusLabel.ForeColor = System.Drawing.Color.Red;
                                break;
                        }
                    }
                    else
                    {
                        this.StatusModelDetails(this.selectedModel);
                    }
                }
            }
        }
        /// <summary>
        /// Double-clicking toggles the whole current model: a selected model has all its valid
        /// elements unticked, an unselected one has them all ticked.
        /// </summary>
        void lvModels_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.selectedModel != null)
            {
                if (this.selectedModel.IsSelected)
                {
                    this.SelectElements(this.selectedModel, false, imageIndexElementOk);
                }
                else
                {
                    this.SelectElements(this.selectedModel, true, imageIndexElementOkSelected);
                }
                this.UpdateModelSelectionStatus(this.selectedModel);
                this.StatusModelDetails(this.selectedModel);
            }
        }
        /// <summary>
        /// Applies to every valid model through the all-models overload.
        /// </summary>
        void miSelectAllModels_Click(object sender, System.EventArgs e)
        {
            this.SelectElements(true, imageIndexElementOkSelected);
        }
        void miDeselectAllModels_Click(object sender, System.EventArgs e)
        {
            this.SelectElements(false, imageIndexElementOk);
        }
        /// <summary>
        /// The model-list context menu acts on the highlighted model only. Nothing happens if no
        /// model is highlighted.
        /// </summary>
        void miSelectAllStringsInModel_Click(object sender, System.EventArgs e)
        {
            if (this.selectedModel != null)
            {
                this.SelectElements(this.selectedModel, true, imageIndexElementOkSelected);
                this.UpdateModelSelectionStatus(this.selectedModel);
                this.StatusModelDetails(this.selectedModel);
            }
        }
        void miDeselectAllStringsInModel_Click(object sender, System.EventArgs e)
        {
            if (this.selectedModel != null)
            {
                this.SelectElements(this.selectedModel, false, imageIndexElementOk);
                this.UpdateModelSelectionStatus(this.selectedModel);
                this.StatusModelDetails(this.selectedModel);
            }
        }
        /// <summary>
        /// Turns a selection mask into a regular expression anchored to the whole name: # becomes
        /// one digit, ? one character, * any run. A mask without wildcards is also wrapped in \b.
        /// Other characters pass through as regex syntax. Examples: "AB*" gives ^AB.*$ and matches
        /// "ABC1"; "M#" matches "M5" but not "M55"; "ABC" matches only "ABC". An empty mask gives
        /// an empty pattern, which matches every name.
        /// </summary>
        internal static System.Text.RegularExpressions.Regex RegexFromMask(string characterMask)
        {
            if (string.IsNullOrEmpty(characterMask))
            {
                return new System.Text.RegularExpressions.Regex(string.Empty);
            }
            var mask = "^" + characterMask + "$";
            if (mask.IndexOf('#') == -1 && mask.IndexOf('*') == -1 && mask.IndexOf('?') == -1)
            {
                return new System.Text.RegularExpressions.Regex(@"\b" + mask + @"\b");
            }
            else
            {
                return new System.Text.RegularExpressions.Regex(mask.Replace("#", "\\d").Replace("?", ".").Replace("*", ".*"));
            }
        }
        /// <summary>
        /// Returns the element's cached row, building it on first use. Columns are name, sub
        /// reference, type text and contour level. Triangulations show their face count and no sub
        /// reference or level. Other types show their dimension, "nD" when it is 0 (e.g. "Breakline
        /// (3D)"). Only breaklines show a contour level.
        /// </summary>
        static ListViewItem GetElementListItem(MxElement elm)
        {
            if (elm.ListItem != null)
            {
                return elm.ListItem;
            }
            ListViewItem lvi = new ListViewItem(elm.Name);
            lvi.Tag = elm;
            string typeStr = elm.ElementType.ToString() + " (";
            if (elm.ElementType == MxElementType.Triangulation)
            {
                lvi.SubItems.Add(string.Empty);
                MxTriangulation mxt = (elm as MxTriangulation);
                if (mxt != null)
                {
                    typeStr += mxt.NumRecords.ToString(System.Globalization.CultureInfo.InvariantCulture) + " faces)";
                    lvi.SubItems.Add(typeStr);
                }
                else
                {
                    // Shown when the element reports the triangulation type but is not an
                    // MxTriangulation object.
                    lvi.SubItems.Add(typeStr + "null)");
                }
                lvi.SubItems.Add(string.Empty);
            }
            else
            {
                lvi.SubItems.Add(elm.SubReference);
                if (elm.Dimension == 0)
                {
                    typeStr += "nD)";
                }
                else
                {
                    typeStr += elm.Dimension.ToString(System.Globalization.CultureInfo.InvariantCulture) + "D)";
                }
                lvi.SubItems.Add(typeStr);
                if (elm.ElementType == MxElementType.Breakline)
                {
                    lvi.SubItems.Add(elm.ContourLevel.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    lvi.SubItems.Add(string.Empty);
                }
            }
            // Icon priority: invalid overrides unsupported, and selected overrides both. Grayed
            // text marks elements that cannot be ticked.
            lvi.ImageIndex = imageIndexElementOk;
            if (!elm.IsSupported)
            {
                lvi.ForeColor = Color.LightGray;
                lvi.ImageIndex = imageIndexElementUnsupported;
            }
            if (!elm.IsValid)
            {
                lvi.ForeColor = Color.LightGray;
                lvi.ImageIndex = imageIndexElementInvalid;
            }
            if (elm.IsSelected)
            {
                lvi.Checked = true;
                lvi.ImageIndex = imageIndexElementOkSelected;
            }
            else
            {
                lvi.Checked = false;
            }
            elm.ListItem = lvi;
            return lvi;
        }
        /// <summary>
        /// Refills lvElements with the model's rows. updatingElements is set because adding checked
        /// items raises ItemCheck, which must not change selection here. The status text and
        /// DoEvents let the message paint before a possibly long fill.
        /// </summary>
        void FillElements(MxModel mdl)
        {
            try
            {
                this.updatingElements = true;
                this.statusLabel.Text = Localizer.GetString("SUICollectingElementsFor") + mdl.Name + "...";
                Application.DoEvents();
                this.lvElements.BeginUpdate();
                this.lvElements.Items.Clear();
                ListViewItem[] items = mdl.GetElementListItems(this.hideBadElements);
                if (items != null && items.Length != 0)
                {
                    this.lvElements.Items.AddRange(items);
                }
                this.lvElements.EndUpdate();
                this.updatingElements = false;
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Delegates to the element sorter built in Initialize.
        /// </summary>
        void lvElements_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.lvSortElements.Sort(e.Column);
        }
        /// <summary>
        /// Runs before the check changes, so CurrentValue is the old state: Unchecked means the
        /// user is ticking the element, and its icon moves up one; Checked means unticking, and the
        /// icon moves down one. Invalid or unsupported elements are forced to stay unchecked.
        /// Ignored while updatingElements is set. The refresh afterwards applies to the selected
        /// model, whose elements are the ones listed.
        /// </summary>
        void lvElements_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!this.updatingElements)
            {
                try
                {
                    ListViewItem lvi = this.lvElements.Items[e.Index];
                    MxElement elm = lvi.Tag as MxElement;
                    if (elm != null)
                    {
                        if (elm.IsValid && elm.IsSupported)
                        {
                            if (e.CurrentValue == CheckState.Unchecked)
                            {
                                elm.IsSelected = true;
                                lvi.ImageIndex++;
                            }
                            else if (e.CurrentValue == CheckState.Checked)
                            {
                                elm.IsSelected = false;
                                lvi.ImageIndex--;
                            }
                            this.UpdateModelSelectionStatus(this.selectedModel);
                        }
                        else
                        {
                            e.NewValue = CheckState.Unchecked;
                        }
                    }
                }
                catch (MxException ex)
                {
                    MxExceptionForm frm = new MxExceptionForm(ex);
                    frm.ShowDialog();
                }
                catch (Exception ex)
                {
                    MxExceptionForm frm = new MxExceptionForm(ex);
                    frm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Only a single highlighted element updates the status. It shows the error in red, the
        /// unsupported notice in blue, or the name and data offset in black.
        /// </summary>
        void lvElements_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.lvElements.SelectedItems.Count == 1)
                {
                    MxElement elm = this.lvElements.SelectedItems[0].Tag as MxElement;
                    if (elm != null)
                    {
                        if (!elm.IsValid)
                        {
                            this.statusLabel.Text = elm.ErrorCondition;
                            this.statusLabel.ForeColor = System.Drawing.Color.Red;
                        }
                        else if (!elm.IsSupported)
                        {
                            this.statusLabel.Text = Localizer.GetString("SUIElementUnsupportedType");
                            this.statusLabel.ForeColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            sb.AppendFormat(Localizer.GetString("SUIElementWasFountAt"), elm.Name, elm.DataOffset);
                            this.statusLabel.Text = sb.ToString();
                            this.statusLabel.ForeColor = System.Drawing.Color.Black;
                        }
                    }
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// The element-list context menu acts on the current model only. SelectElements refreshes
        /// the model's selection state itself, so only the status needs updating here.
        /// </summary>
        void miSelectAllElements_Click(object sender, System.EventArgs e)
        {
            if (this.selectedModel != null)
            {
                this.SelectElements(this.selectedModel, true, imageIndexElementOkSelected);
                this.StatusModelDetails(this.selectedModel);
            }
        }
        void miDeselectAllElements_Click(object sender, System.EventArgs e)
        {
            if (this.selectedModel != null)
            {
                this.SelectElements(this.selectedModel, false, imageIndexElementOk);
                this.StatusModelDetails(this.selectedModel);
            }
        }
        /// <summary>
        /// Sets every valid, supported element in every valid model. Invalid models are skipped
        /// entirely.
        /// </summary>
        void SelectElements(bool flag, int imageIndex)
        {
            statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                for (int i = 0; i < this.reader.Data.ModelCount; i++)
                {
                    MxModel mdl = this.reader.Data[i];
                    if (mdl.IsValid)
                    {
                        this.SelectElements(mdl, flag, imageIndex);
                        this.UpdateModelSelectionStatus(mdl);
                    }
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Sets the element's IsSelected, check box and icon together for every valid, supported
        /// element of the model. updatingElements stops lvElements_ItemCheck from applying the
        /// change a second time. Works through elm.ListItem, so the rows need not be on screen.
        /// </summary>
        void SelectElements(MxModel mdl, bool flag, int imageIndex)
        {
            this.statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                this.updatingElements = true;
                this.lvElements.BeginUpdate();
                for (int i = 0; i < mdl.ElementCount; i++)
                {
                    MxElement elm = mdl[i];
                    if (elm.IsValid && elm.IsSupported)
                    {
                        elm.IsSelected = flag;
                        elm.ListItem.Checked = flag;
                        elm.ListItem.ImageIndex = imageIndex;
                    }
                }
                this.lvElements.EndUpdate();
                this.updatingElements = false;
                this.UpdateModelSelectionStatus(mdl);
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Same as the all-models overload, but only elements of the given type change.
        /// </summary>
        void SelectElements(MxElementType elementType, bool flag, int imageIndex)
        {
            statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                for (int i = 0; i < this.reader.Data.ModelCount; i++)
                {
                    MxModel mdl = this.reader.Data[i];
                    if (mdl.IsValid)
                    {
                        this.SelectElements(mdl, elementType, flag, imageIndex);
                        this.UpdateModelSelectionStatus(mdl);
                    }
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Elements must be valid, supported and of exactly the given type to change.
        /// </summary>
        void SelectElements(MxModel mdl, MxElementType elementType, bool flag, int imageIndex)
        {
            statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                this.updatingElements = true;
                this.lvElements.BeginUpdate();
                for (int i = 0; i < mdl.ElementCount; i++)
                {
                    MxElement elm = mdl[i];
                    if (elm.IsValid && elm.IsSupported && elm.ElementType == elementType)
                    {
                        elm.IsSelected = flag;
                        elm.ListItem.Checked = flag;
                        elm.ListItem.ImageIndex = imageIndex;
                    }
                }
                this.lvElements.EndUpdate();
                this.updatingElements = false;
                this.UpdateModelSelectionStatus(mdl);
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Applies a name mask across every valid model.
        /// </summary>
        void SelectElements(string mask, bool flag, int imageIndex)
        {
            statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                for (int i = 0; i < this.reader.Data.ModelCount; i++)
                {
                    MxModel mdl = this.reader.Data[i];
                    if (mdl.IsValid)
                    {
                        this.SelectElements(mdl, mask, flag, imageIndex);
                        this.UpdateModelSelectionStatus(mdl);
                    }
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// An element changes only if it is valid, supported and its name matches the regex built
        /// from the mask.
        /// </summary>
        void SelectElements(MxModel mdl, string mask, bool flag, int imageIndex)
        {
            statusLabel.Text = Localizer.GetString("SUISelectingElements");
            Application.DoEvents();
            try
            {
                this.updatingElements = true;
                this.lvElements.BeginUpdate();
                for (int i = 0; i < mdl.ElementCount; i++)
                {
                    MxElement elm = mdl[i];
                    if (elm.IsValid && elm.IsSupported)
                    {
                        if (RegexFromMask(mask).IsMatch(elm.Name))
                        {
                            elm.IsSelected = flag;
                            elm.ListItem.Checked = flag;
                            elm.ListItem.ImageIndex = imageIndex;
                        }
                    }
                }
                this.lvElements.EndUpdate();
                this.updatingElements = false;
                this.UpdateModelSelectionStatus(mdl);
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Toggles hiding invalid models. Showing adds their cached rows back, and the sorted list
        /// places them in order. Hiding removes them by identity, which works because
        /// GetModelListItem always returns the same cached row. The button image shows the new
        /// state.
        /// </summary>
        void tsbHideBadModels_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.hideBadModels)
                {
                    this.lvModels.BeginUpdate();
                    for (int i = 0; i < this.reader.Data.ModelCount; i++)
                    {
                        MxModel mdl = this.reader.Data[i];
                        if (!mdl.IsValid)
                        {
                            this.lvModels.Items.Add(MxImportForm.GetModelListItem(mdl));
                        }
                    }
                    this.lvModels.EndUpdate();
                    this.hideBadModels = false;
                    this.tsbHideBadModels.Image = Properties.Resources.Invalid_Show;
                }
                else
                {
                    this.lvModels.BeginUpdate();
                    for (int i = 0; i < this.reader.Data.ModelCount; i++)
                    {
                        MxModel mdl = this.reader.Data[i];
                        if (!mdl.IsValid)
                        {
                            this.lvModels.Items.Remove(MxImportForm.GetModelListItem(mdl));
                        }
                    }
                    this.lvModels.EndUpdate();
                    this.hideBadModels = true;
                    this.tsbHideBadModels.Image = Properties.Resources.Invalid_Hide;
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Toggles hiding invalid and unsupported elements in the current list. The flag is also
        /// kept for FillElements, so the choice applies to models opened later even when no model
        /// is highlighted now.
        /// </summary>
        void tsbHideBadElements_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.hideBadElements)
                {
                    if (this.selectedModel != null)
                    {
                        this.lvElements.BeginUpdate();
                        for (int i = 0; i < this.selectedModel.ElementCount; i++)
                        {
                            MxElement elm = this.selectedModel[i];
                            if (!elm.IsValid || !elm.IsSupported)
                            {
                                this.lvElements.Items.Add(MxImportForm.GetElementListItem(elm));
                            }
                        }
                        this.lvElements.EndUpdate();
                    }
                    this.hideBadElements = false;
                    this.tsbHideBadElements.Image = Properties.Resources.Invalid_Show;
                }
                else
                {
                    if (this.selectedModel != null)
                    {
                        this.lvElements.BeginUpdate();
                        for (int i = 0; i < this.selectedModel.ElementCount; i++)
                        {
                            MxElement elm = this.selectedModel[i];
                            if (!elm.IsValid || !elm.IsSupported)
                            {
                                this.lvElements.Items.Remove(MxImportForm.GetElementListItem(elm));
                            }
                        }
                        this.lvElements.EndUpdate();
                    }
                    this.hideBadElements = true;
                    this.tsbHideBadElements.Image = Properties.Resources.Invalid_Hide;
                }
            }
            catch (MxException ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MxExceptionForm frm = new MxExceptionForm(ex);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// "Current model" needs a highlighted model and does nothing without one; "all models"
        /// covers every valid model.
        /// </summary>
        void tsbSelectElementsByType_Click(object sender, System.EventArgs e)
        {
            if (this.tscbSelection.SelectedIndex == selectionCurrentModel)
            {
                if (this.selectedModel != null)
                {
                    this.SelectElements(this.selectedModel, (MxElementType)this.tscbElementType.SelectedItem, true, imageIndexElementOkSelected);
                }
            }
            else
            {
                this.SelectElements((MxElementType)this.tscbElementType.SelectedItem, true, imageIndexElementOkSelected);
            }
        }
        void tsbDeselectElementsByType_Click(object sender, System.EventArgs e)
        {
            if (this.tscbSelection.SelectedIndex == selectionCurrentModel)
            {
                if (this.selectedModel != null)
                {
                    this.SelectElements(this.selectedModel, (MxElementType)this.tscbElementType.SelectedItem, false, imageIndexElementOk);
                }
            }
            else
            {
                this.SelectElements((MxElementType)this.tscbElementType.SelectedItem, false, imageIndexElementOk);
            }
        }
        /// <summary>
        /// An empty mask does nothing, so it can never select every element by accident.
        /// </summary>
        void tsbSelectElementsByMask_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(tstbElementMask.Text))
            {
                if (this.tscbSelection.SelectedIndex == selectionCurrentModel)
                {
                    if (this.selectedModel != null)
                    {
                        this.SelectElements(this.selectedModel, this.tstbElementMask.Text, true, imageIndexElementOkSelected);
                    }
                }
                else
                {
                    this.SelectElements(this.tstbElementMask.Text, true, imageIndexElementOkSelected);
                }
            }
        }
        void tsbDeselectElementsByMask_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(tstbElementMask.Text))
            {
                if (this.tscbSelection.SelectedIndex == selectionCurrentModel)
                {
                    if (this.selectedModel != null)
                    {
                        this.SelectElements(this.selectedModel, tstbElementMask.Text, false, imageIndexElementOk);
                    }
                }
                else
                {
                    this.SelectElements(tstbElementMask.Text, false, imageIndexElementOk);
                }
            }
        }
        /// <summary>
        /// Lets the user pick a file and remembers its name and folder globally. A scan runs only
        /// when the new options need one or no models are listed. importOptions is replaced and
        /// pushed to the reader before the tab switch, because the switch raises
        /// tcMain_SelectedIndexChanged, which then compares against the new options.
        /// </summary>
        void tsbOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Gio.MxPath;
            ofd.DefaultExt = Localizer.GetString("OFDDefaultExtension");
            ofd.Title = Localizer.GetString("OFDImportFile");
            ofd.Filter = Localizer.GetString("OFDFilter");
            // The reader's own comment says this index selects the all-files filter.
            ofd.FilterIndex = 0; // all files
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ImportOptions options = this.GetImportOptions();
                options.FileName = ofd.FileName;
                Gio.FileName = ofd.FileName;
                Gio.MxPath = System.IO.Path.GetDirectoryName(ofd.FileName);
                if (this.importOptions.RequiresScan(options) || this.lvModels.Items.Count == 0)
                {
                    // The file name is shown in the caption as soon as a scan is started for it.
                    this.Text = Localizer.GetString("SUIFormCaption") + " : " + System.IO.Path.GetFileName(Gio.FileName);
                    this.importOptions = options;
                    this.importOptions.Assign(this.reader);
                    Gio.OptionsImport = this.importOptions;
                    this.tcMain.SelectedIndex = tabSelection;
                    this.StartFileScan();
                }
            }
        }
        /// <summary>
        /// Runs the checks in order: option validation, a prompt if the shared options' mask file
        /// is missing (any layer mode), saving options, then a refusal when nothing is selected.
        /// Only then does Read start.
        /// </summary>
        void btnImport_Click(object sender, System.EventArgs e)
        {
            if (!this.ValidateOptions())
            {
                return;
            }
            // Checked against the shared options, so even non-label layer modes ask before
            // importing without a mask table.
            if (!File.Exists(Gio.OptionsImport.LayerMatcher.ConfigurationFile))
            {
                DialogResult result = MessageBox.Show(Localizer.GetString("SUIWarningImporterMissingTableFile"), Localizer.GetString("SUIWarningImporter"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            // Options are saved before the selection check, so they persist even when the import
            // is refused.
            ImportOptionsToRegistry();
            if (this.reader.NumberOfSelectedElements == 0)
            {
                MessageBox.Show(Localizer.GetString("ErrSelectionErrorNoneSelected"), Localizer.GetString("ErrSelectionErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Read();
        }
        /// <summary>
        /// Looks for the help file folder in the machine-wide registry, falling back to this
        /// assembly's folder. If the file is not there, it shows a message naming the path instead
        /// of opening help. Registry errors are swallowed so the fallback is always tried.
        /// </summary>
        void ShowHelp()
        {
            string keyName = "HelpFilePath";
            string fileName = "";
            string fileNameWithPath = string.Empty;
            try
            {
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(HelpRegistryPath);
                if (reg != null)
                {
                    object regVal = reg.GetValue(keyName);
                    if (regVal != null)
                    {
                        fileNameWithPath = System.IO.Path.Combine(regVal.ToString(), fileName);
                    }
                    reg.Close();
                }
            }
            catch { }
            if (string.IsNullOrEmpty(fileNameWithPath))
            {
                fileNameWithPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
            }
            if (!File.Exists(fileNameWithPath))
            {
                MessageBox.Show(string.Format(System.Globalization.CultureInfo.InvariantCulture, Localizer.GetString("ErrFileCannotFind"), fileNameWithPath), Localizer.GetString("ErrCannotFindFileTitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Help.ShowHelp(this, fileNameWithPath);
        }
        /// <summary>
        /// Handles F1 and the caption help button. Marking the event handled stops it from passing
        /// on to parent controls.
        /// </summary>
        void MxImportForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            this.ShowHelp();
            hlpevent.Handled = true;
        }
        void btnHelp_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }
        /// <summary>
        /// After confirmation, restores every option default, updates which inputs are enabled,
        /// takes a fresh snapshot and saves it. The saved defaults then replace any earlier
        /// registry values.
        /// </summary>
        void btnReset_Click(object sender, System.EventArgs e)
        {
            DialogResult dr = MessageBox.Show(Localizer.GetString("AskResetOptionsToDefaults"), Localizer.GetString("SUITabOptions"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                this.InitializeOptions();
                this.EnableDisableOptionControls();
                this.importOptions = this.GetImportOptions();
                this.ImportOptionsToRegistry();
            }

        }
        /// <summary>
        /// Each site and layer radio button rechecks which inputs are enabled when its state
        /// changes.
        /// </summary>
        void rbLayersPreModelPost_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        void rbLayersAssign_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        void rbLayersFromLabels_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        void rbSitesPreModelPost_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        void rbSitesAssign_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        void rbSitesSiteless_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableOptionControls();
        }
        /// <summary>
        /// Lets the user pick another mask table, starting in the current table's folder. The
        /// options and mask list are rebuilt even when the dialog is cancelled, which rereads the
        /// current file.
        /// </summary>
        void btnLayersLoad_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = Localizer.GetString("OFDDefaultLayerMaskExtension");
            ofd.Title = Localizer.GetString("OFDLoadLayerMask");
            ofd.Filter = Localizer.GetString("OFDLayerMaskFilter");
            ofd.FilterIndex = 0;
            ofd.InitialDirectory = System.IO.Path.GetDirectoryName(this.lblLayerLabelMaskFile.Tag.ToString());
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.lblLayerLabelMaskFile.Tag = ofd.FileName;
                this.lblLayerLabelMaskFile.Text = MxImportForm.PathShortener(ofd.FileName, this.lblLayerLabelMaskFile.Width, this.lblLayerLabelMaskFile.Font, TextFormatFlags.PathEllipsis);
            }
            this.importOptions = this.GetImportOptions();
            importOptions.LayerMatcher.FillListView(this.lvLayerMasks);
            Gio.OptionsImport = this.importOptions;
        }
        /// <summary>
        /// Stores the chosen folder in Tag with a shortened label. The shared options are rebuilt
        /// even when the dialog is cancelled.
        /// </summary>
        void btnSetPointFileFolder_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            fbd.Description = Localizer.GetString("FBTitleDefaultPointFileFolder");
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.lblPointFilesFolder.Tag = fbd.SelectedPath;
                this.lblPointFilesFolder.Text = MxImportForm.PathShortener(fbd.SelectedPath, this.lblPointFilesFolder.Width, this.lblPointFilesFolder.Font, TextFormatFlags.PathEllipsis);
            }
            this.importOptions = this.GetImportOptions();
            Gio.OptionsImport = this.importOptions;
        }
        /// <summary>
        /// Opens the mask table with its associated program and blocks until that program exits. It
        /// then rereads the table into the options and the list. Any failure, such as a missing
        /// file association, is ignored.
        /// </summary>
        void btnLayersEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = importOptions.LayerMatcher.ConfigurationFile;
                process.StartInfo.UseShellExecute = true;
                process.Start();
                process.WaitForExit();
                this.importOptions = this.GetImportOptions();
                this.importOptions.LayerMatcher.FillListView(this.lvLayerMasks);
                Gio.OptionsImport = this.importOptions;
            }
            catch { }
        }
        /// <summary>
        /// While busy, any tab change is forced back to selection; setting the same index again
        /// raises no further event. Entering the selection tab with a file already chosen rebuilds
        /// the options and rescans only when RequiresScan reports that the options changed since
        /// the last scan.
        /// </summary>
        void tcMain_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!allowFormClosing)
            {
                tcMain.SelectedIndex = tabSelection;
                return;
            }
            if (tcMain.SelectedIndex == tabSelection)
            {
                string filePath = this.importOptions.FileName;
                if (!string.IsNullOrEmpty(filePath))
                {
                    ImportOptions options = this.GetImportOptions();
                    options.FileName = filePath;
                    if (this.importOptions.RequiresScan(options))
                    {
                        this.importOptions = options;
                        this.importOptions.Assign(this.reader);
                        Gio.OptionsImport = this.importOptions;
                        this.StartFileScan();
                    }
                }
            }
        }
        /// <summary>
        /// Standard form disposal: the component container holding the image lists and menus is
        /// disposed only on an explicit Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. It fixes the image list key order that the icon constants index into,
        /// the tab page order, the mask box limits, Cancel's DialogResult and every event hookup
        /// used above.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Autodesk.Civil.Mx.MxImportForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.ctmModels = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSelectAllStringsInModel = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeselectAllStringsInModel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miSelectAllModels = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeselectAllModels = new System.Windows.Forms.ToolStripMenuItem();
            this.ilModels = new System.Windows.Forms.ImageList(this.components);
            this.ilEvents = new System.Windows.Forms.ImageList(this.components);
            this.ctmElements = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSelectAllElements = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeselectAllElements = new System.Windows.Forms.ToolStripMenuItem();
            this.ilElements = new System.Windows.Forms.ImageList(this.components);
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpSelection = new System.Windows.Forms.TabPage();
            this.scEvents = new System.Windows.Forms.SplitContainer();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.lvModels = new System.Windows.Forms.ListView();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chModelElementCount = new System.Windows.Forms.ColumnHeader();
            this.chModelElementCountInvalid = new System.Windows.Forms.ColumnHeader();
            this.chModelElementCountUnsupported = new System.Windows.Forms.ColumnHeader();
            this.lvElements = new System.Windows.Forms.ListView();
            this.chElementName = new System.Windows.Forms.ColumnHeader();
            this.chElementSubref = new System.Windows.Forms.ColumnHeader();
            this.chElementType = new System.Windows.Forms.ColumnHeader();
            this.chElementContourLevel = new System.Windows.Forms.ColumnHeader();
            this.lvEvents = new System.Windows.Forms.ListView();
            this.chEventModelName = new System.Windows.Forms.ColumnHeader();
            this.chEventElementName = new System.Windows.Forms.ColumnHeader();
            this.chEventElementType = new System.Windows.Forms.ColumnHeader();
            this.chEventDetails = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tscbSelection = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelStringType = new System.Windows.Forms.ToolStripLabel();
            this.tscbElementType = new System.Windows.Forms.ToolStripComboBox();
            this.tsbSelectElementsByType = new System.Windows.Forms.ToolStripButton();
            this.tsbDeselectElementsByType = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelStringName = new System.Windows.Forms.ToolStripLabel();
            this.tstbElementMask = new System.Windows.Forms.ToolStripTextBox();
            this.tsbSelectElementsByMask = new System.Windows.Forms.ToolStripButton();
            this.tsbDeselectElementsByMask = new System.Windows.Forms.ToolStripButton();
            this.tsbHideBadElements = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelStrings = new System.Windows.Forms.ToolStripLabel();
            this.tsbHideBadModels = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelModels = new System.Windows.Forms.ToolStripLabel();
            this.tpOptions = new System.Windows.Forms.TabPage();
            this.gbProfileStyles = new System.Windows.Forms.GroupBox();
            this.labelProfileStyle = new System.Windows.Forms.Label();
            this.labelProfileViewStyle = new System.Windows.Forms.Label();
            this.cbProfileViewStyle = new System.Windows.Forms.ComboBox();
            this.cbProfileStyle = new System.Windows.Forms.ComboBox();
            this.gbPointStyleOptions = new System.Windows.Forms.GroupBox();
            this.tbFormatDescription = new System.Windows.Forms.TextBox();
            this.labelFormatDescription = new System.Windows.Forms.Label();
            this.labelPointLabelStyle = new System.Windows.Forms.Label();
            this.cbPointLabelStyle = new System.Windows.Forms.ComboBox();
            this.labelPointStyle = new System.Windows.Forms.Label();
            this.cbPointStyle = new System.Windows.Forms.ComboBox();
            this.gbDefaultFolders = new System.Windows.Forms.GroupBox();
            this.labelDefaultPointFileFolder = new System.Windows.Forms.Label();
            this.btnSetPointFileFolder = new System.Windows.Forms.Button();
            this.lblPointFilesFolder = new System.Windows.Forms.Label();
            this.gbAlignmentStyles = new System.Windows.Forms.GroupBox();
            this.labelAlignmentStyle = new System.Windows.Forms.Label();
            this.cbAlignmentStyle = new System.Windows.Forms.ComboBox();
            this.cbAlignmentLabelStyle = new System.Windows.Forms.ComboBox();
            this.labelAlignmentLabelStyle = new System.Windows.Forms.Label();
            this.gbAlignmentOptions = new System.Windows.Forms.GroupBox();
            this.labelAlignmentSpiralType = new System.Windows.Forms.Label();
            this.cbAlignmentSpiralType = new System.Windows.Forms.ComboBox();
            this.gbSites = new System.Windows.Forms.GroupBox();
            this.rbSitesSiteless = new System.Windows.Forms.RadioButton();
            this.cbSites = new System.Windows.Forms.ComboBox();
            this.tbSitePostfix = new System.Windows.Forms.TextBox();
            this.tbSitePrefix = new System.Windows.Forms.TextBox();
            this.rbSitesAssign = new System.Windows.Forms.RadioButton();
            this.rbSitesPreModelPost = new System.Windows.Forms.RadioButton();
            this.gbXRecords = new System.Windows.Forms.GroupBox();
            this.cbAddXRecordsToPoints = new System.Windows.Forms.CheckBox();
            this.cbAddXRecords = new System.Windows.Forms.CheckBox();
            this.gbSurfaces = new System.Windows.Forms.GroupBox();
            this.rbSurfacesPrefixAndPostfix = new System.Windows.Forms.RadioButton();
            this.rbSurfacesPostfixUniqueNumber = new System.Windows.Forms.RadioButton();
            this.rbSurfacesPrefixModelName = new System.Windows.Forms.RadioButton();
            this.gbLayers = new System.Windows.Forms.GroupBox();
            this.btnLayersEdit = new System.Windows.Forms.Button();
            this.lvLayerMasks = new System.Windows.Forms.ListView();
            this.chLayerLabelMask = new System.Windows.Forms.ColumnHeader();
            this.chLayerLabelMaskName = new System.Windows.Forms.ColumnHeader();
            this.chLayerLabelMaskColor = new System.Windows.Forms.ColumnHeader();
            this.btnLayersLoad = new System.Windows.Forms.Button();
            this.lblLayerLabelMaskFile = new System.Windows.Forms.Label();
            this.cbLayers = new System.Windows.Forms.ComboBox();
            this.tbLayerPostfix = new System.Windows.Forms.TextBox();
            this.tbLayerPrefix = new System.Windows.Forms.TextBox();
            this.rbLayersFromLabels = new System.Windows.Forms.RadioButton();
            this.rbLayersAssign = new System.Windows.Forms.RadioButton();
            this.rbLayersPreModelPost = new System.Windows.Forms.RadioButton();
            this.gbSurfaceCreation = new System.Windows.Forms.GroupBox();
            this.rbSurfacesFromBreaklines = new System.Windows.Forms.RadioButton();
            this.labelSurfaceDisplayStyle = new System.Windows.Forms.Label();
            this.cbSurfaceStyle = new System.Windows.Forms.ComboBox();
            this.rbSurfacesFromPointFiles = new System.Windows.Forms.RadioButton();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.labelDefaultZ = new System.Windows.Forms.Label();
            this.cbReportProgressCommandLine = new System.Windows.Forms.CheckBox();
            this.nudDefaultZ = new System.Windows.Forms.NumericUpDown();
            this.ilTabs = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip.SuspendLayout();
            this.ctmModels.SuspendLayout();
            this.ctmElements.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpSelection.SuspendLayout();
            this.scEvents.Panel1.SuspendLayout();
            this.scEvents.Panel2.SuspendLayout();
            this.scEvents.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tpOptions.SuspendLayout();
            this.gbProfileStyles.SuspendLayout();
            this.gbPointStyleOptions.SuspendLayout();
            this.gbDefaultFolders.SuspendLayout();
            this.gbAlignmentStyles.SuspendLayout();
            this.gbAlignmentOptions.SuspendLayout();
            this.gbSites.SuspendLayout();
            this.gbXRecords.SuspendLayout();
            this.gbSurfaces.SuspendLayout();
            this.gbLayers.SuspendLayout();
            this.gbSurfaceCreation.SuspendLayout();
            this.gbOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultZ)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 607);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip.Size = new System.Drawing.Size(882, 22);
            this.statusStrip.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(613, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.AutoSize = false;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(252, 16);
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // ctmModels
            // 
            this.ctmModels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSelectAllStringsInModel,
            this.miDeselectAllStringsInModel,
            this.toolStripSeparator4,
            this.miSelectAllModels,
            this.miDeselectAllModels});
            this.ctmModels.Name = "ctmModels";
            this.ctmModels.Size = new System.Drawing.Size(284, 98);
            // 
            // miSelectAllStringsInModel
            // 
            this.miSelectAllStringsInModel.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Add;
            this.miSelectAllStringsInModel.Name = "miSelectAllStringsInModel";
            this.miSelectAllStringsInModel.Size = new System.Drawing.Size(283, 22);
            this.miSelectAllStringsInModel.Text = "Select all strings in the selected model";
            this.miSelectAllStringsInModel.Click += new System.EventHandler(this.miSelectAllStringsInModel_Click);
            // 
            // miDeselectAllStringsInModel
            // 
            this.miDeselectAllStringsInModel.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Remove;
            this.miDeselectAllStringsInModel.Name = "miDeselectAllStringsInModel";
            this.miDeselectAllStringsInModel.Size = new System.Drawing.Size(283, 22);
            this.miDeselectAllStringsInModel.Text = "Deselect all strings in the selected model";
            this.miDeselectAllStringsInModel.Click += new System.EventHandler(this.miDeselectAllStringsInModel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(280, 6);
            // 
            // miSelectAllModels
            // 
            this.miSelectAllModels.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_All;
            this.miSelectAllModels.Name = "miSelectAllModels";
            this.miSelectAllModels.Size = new System.Drawing.Size(283, 22);
            this.miSelectAllModels.Text = "Select all models and strings";
            this.miSelectAllModels.Click += new System.EventHandler(this.miSelectAllModels_Click);
            // 
            // miDeselectAllModels
            // 
            this.miDeselectAllModels.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_None;
            this.miDeselectAllModels.Name = "miDeselectAllModels";
            this.miDeselectAllModels.Size = new System.Drawing.Size(283, 22);
            this.miDeselectAllModels.Text = "Deselect all models and strings";
            this.miDeselectAllModels.Click += new System.EventHandler(this.miDeselectAllModels_Click);
            // 
            // ilModels
            // 
            this.ilModels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilModels.ImageStream")));
            this.ilModels.TransparentColor = System.Drawing.Color.Transparent;
            this.ilModels.Images.SetKeyName(0, "Model_Complete_Empty.ico");
            this.ilModels.Images.SetKeyName(1, "Model_Complete_Invalid.ico");
            this.ilModels.Images.SetKeyName(2, "Model_Complete_Unsupported.ico");
            this.ilModels.Images.SetKeyName(3, "Model_Mixed.ico");
            this.ilModels.Images.SetKeyName(4, "Model_Mixed_Selected.ico");
            this.ilModels.Images.SetKeyName(5, "Model_OK.ico");
            this.ilModels.Images.SetKeyName(6, "Model_OK_Selected.ico");
            // 
            // ilEvents
            // 
            this.ilEvents.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilEvents.ImageStream")));
            this.ilEvents.TransparentColor = System.Drawing.Color.Transparent;
            this.ilEvents.Images.SetKeyName(0, "Event_Error.ico");
            this.ilEvents.Images.SetKeyName(1, "Event_Found.ico");
            this.ilEvents.Images.SetKeyName(2, "Event_Found_Part.ico");
            this.ilEvents.Images.SetKeyName(3, "Event_Found_Dupe.ico");
            this.ilEvents.Images.SetKeyName(4, "Event_OK.ico");
            this.ilEvents.Images.SetKeyName(5, "Event_Warning.ico");
            // 
            // ctmElements
            // 
            this.ctmElements.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSelectAllElements,
            this.miDeselectAllElements});
            this.ctmElements.Name = "ctmModels";
            this.ctmElements.Size = new System.Drawing.Size(171, 48);
            // 
            // miSelectAllElements
            // 
            this.miSelectAllElements.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_All;
            this.miSelectAllElements.Name = "miSelectAllElements";
            this.miSelectAllElements.Size = new System.Drawing.Size(170, 22);
            this.miSelectAllElements.Text = "Select all strings";
            this.miSelectAllElements.Click += new System.EventHandler(this.miSelectAllElements_Click);
            // 
            // miDeselectAllElements
            // 
            this.miDeselectAllElements.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_None;
            this.miDeselectAllElements.Name = "miDeselectAllElements";
            this.miDeselectAllElements.Size = new System.Drawing.Size(170, 22);
            this.miDeselectAllElements.Text = "Deselect all strings";
            this.miDeselectAllElements.Click += new System.EventHandler(this.miDeselectAllElements_Click);
            // 
            // ilElements
            // 
            this.ilElements.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilElements.ImageStream")));
            this.ilElements.TransparentColor = System.Drawing.Color.Transparent;
            this.ilElements.Images.SetKeyName(0, "Element_Is_Invalid.ico");
            this.ilElements.Images.SetKeyName(1, "Element_Is_Unsupported.ico");
            this.ilElements.Images.SetKeyName(2, "Element_OK.ico");
            this.ilElements.Images.SetKeyName(3, "Element_OK_Selected.ico");
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpSelection);
            this.tcMain.Controls.Add(this.tpOptions);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.ImageList = this.ilTabs;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Multiline = true;
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(882, 607);
            this.tcMain.TabIndex = 3;
            this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
            // 
            // tpSelection
            // 
            this.tpSelection.Controls.Add(this.scEvents);
            this.tpSelection.Controls.Add(this.toolStrip);
            this.tpSelection.ImageIndex = 1;
            this.tpSelection.Location = new System.Drawing.Point(4, 23);
            this.tpSelection.Name = "tpSelection";
            this.tpSelection.Padding = new System.Windows.Forms.Padding(3);
            this.tpSelection.Size = new System.Drawing.Size(874, 580);
            this.tpSelection.TabIndex = 1;
            this.tpSelection.Text = "GENIO Import Selection";
            this.tpSelection.UseVisualStyleBackColor = true;
            // 
            // scEvents
            // 
            this.scEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scEvents.Location = new System.Drawing.Point(3, 28);
            this.scEvents.Name = "scEvents";
            this.scEvents.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scEvents.Panel1
            // 
            this.scEvents.Panel1.Controls.Add(this.scMain);
            this.scEvents.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scEvents.Panel1MinSize = 60;
            // 
            // scEvents.Panel2
            // 
            this.scEvents.Panel2.Controls.Add(this.lvEvents);
            this.scEvents.Panel2.Controls.Add(this.btnCancel);
            this.scEvents.Panel2.Controls.Add(this.btnImport);
            this.scEvents.Panel2.Controls.Add(this.btnHelp);
            this.scEvents.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scEvents.Panel2MinSize = 60;
            this.scEvents.Size = new System.Drawing.Size(868, 549);
            this.scEvents.SplitterDistance = 361;
            this.scEvents.TabIndex = 4;
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.lvModels);
            this.scMain.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scMain.Panel1MinSize = 100;

            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.lvElements);
            this.scMain.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scMain.Panel2MinSize = 100;
            this.scMain.Size = new System.Drawing.Size(868, 361);
            this.scMain.SplitterDistance = 456;
            this.scMain.TabIndex = 3;
            // 
            // lvModels
            // 
            this.lvModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chModelName,
            this.chModelElementCount,
            this.chModelElementCountInvalid,
            this.chModelElementCountUnsupported});
            this.lvModels.ContextMenuStrip = this.ctmModels;
            this.lvModels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvModels.FullRowSelect = true;
            this.lvModels.HideSelection = false;
            this.lvModels.Location = new System.Drawing.Point(0, 0);
            this.lvModels.MultiSelect = false;
            this.lvModels.Name = "lvModels";
            this.lvModels.Size = new System.Drawing.Size(456, 361);
            this.lvModels.SmallImageList = this.ilModels;
            this.lvModels.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvModels.TabIndex = 2;
            this.lvModels.UseCompatibleStateImageBehavior = false;
            this.lvModels.View = System.Windows.Forms.View.Details;
            this.lvModels.SelectedIndexChanged += new System.EventHandler(this.lvModels_SelectedIndexChanged);
            this.lvModels.DoubleClick += new System.EventHandler(this.lvModels_DoubleClick);
            this.lvModels.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvModels_ColumnClick);
            // 
            // chModelName
            // 
            this.chModelName.Text = "Model Name";
            this.chModelName.Width = 240;
            // 
            // chModelElementCount
            // 
            this.chModelElementCount.Text = "Valid";
            this.chModelElementCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chModelElementCount.Width = 55;
            // 
            // chModelElementCountInvalid
            // 
            this.chModelElementCountInvalid.Text = "Invalid";
            this.chModelElementCountInvalid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chModelElementCountInvalid.Width = 55;
            // 
            // chModelElementCountUnsupported
            // 
            this.chModelElementCountUnsupported.Text = "Unsupported";
            this.chModelElementCountUnsupported.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chModelElementCountUnsupported.Width = 85;
            // 
            // lvElements
            // 
            this.lvElements.CheckBoxes = true;
            this.lvElements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chElementName,
            this.chElementSubref,
            this.chElementType,
            this.chElementContourLevel});
            this.lvElements.ContextMenuStrip = this.ctmElements;
            this.lvElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvElements.FullRowSelect = true;
            this.lvElements.HideSelection = false;
            this.lvElements.Location = new System.Drawing.Point(0, 0);
            this.lvElements.Name = "lvElements";
            this.lvElements.Size = new System.Drawing.Size(408, 361);
            this.lvElements.SmallImageList = this.ilElements;
            this.lvElements.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvElements.TabIndex = 2;
            this.lvElements.UseCompatibleStateImageBehavior = false;
            this.lvElements.View = System.Windows.Forms.View.Details;
            this.lvElements.SelectedIndexChanged += new System.EventHandler(this.lvElements_SelectedIndexChanged);
            this.lvElements.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvElements_ItemCheck);
            this.lvElements.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvElements_ColumnClick);
            // 
            // chElementName
            // 
            this.chElementName.Text = "String Label";
            this.chElementName.Width = 80;
            // 
            // chElementSubref
            // 
            this.chElementSubref.Text = "Sub Ref";
            this.chElementSubref.Width = 55;
            // 
            // chElementType
            // 
            this.chElementType.Text = "String Type";
            this.chElementType.Width = 165;
            // 
            // chElementContourLevel
            // 
            this.chElementContourLevel.Text = "Contour Level";
            this.chElementContourLevel.Width = 85;
            // 
            // lvEvents
            // 
            this.lvEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEventModelName,
            this.chEventElementName,
            this.chEventElementType,
            this.chEventDetails});
            this.lvEvents.FullRowSelect = true;
            this.lvEvents.Location = new System.Drawing.Point(0, 0);
            this.lvEvents.MultiSelect = false;
            this.lvEvents.Name = "lvEvents";
            this.lvEvents.Size = new System.Drawing.Size(868, 155);
            this.lvEvents.SmallImageList = this.ilEvents;
            this.lvEvents.TabIndex = 5;
            this.lvEvents.UseCompatibleStateImageBehavior = false;
            this.lvEvents.View = System.Windows.Forms.View.Details;
            // 
            // chEventModelName
            // 
            this.chEventModelName.Text = "Model";
            this.chEventModelName.Width = 285;
            // 
            // chEventElementName
            // 
            this.chEventElementName.Text = "String";
            this.chEventElementName.Width = 80;
            // 
            // chEventElementType
            // 
            this.chEventElementType.Text = "Type";
            this.chEventElementType.Width = 170;
            // 
            // chEventDetails
            // 
            this.chEventDetails.Text = "Defails";
            this.chEventDetails.Width = 310;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(693, 161);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(607, 161);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(80, 23);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(779, 161);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpen,
            this.toolStripSeparator1,
            this.tscbSelection,
            this.toolStripSeparator2,
            this.toolStripLabelStringType,
            this.tscbElementType,
            this.tsbSelectElementsByType,
            this.tsbDeselectElementsByType,
            this.toolStripSeparator3,
            this.toolStripLabelStringName,
            this.tstbElementMask,
            this.tsbSelectElementsByMask,
            this.tsbDeselectElementsByMask,
            this.tsbHideBadElements,
            this.toolStripLabelStrings,
            this.tsbHideBadModels,
            this.toolStripLabelModels});
            this.toolStrip.Location = new System.Drawing.Point(3, 3);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(868, 25);
            this.toolStrip.TabIndex = 2;
            // 
            // tsbOpen
            // 
            this.tsbOpen.Image = global::Autodesk.Civil.Mx.Properties.Resources.Folder;
            this.tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(56, 22);
            this.tsbOpen.Text = "Open";
            this.tsbOpen.Click += new System.EventHandler(this.tsbOpen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tscbSelection
            // 
            this.tscbSelection.DropDownHeight = 200;
            this.tscbSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbSelection.DropDownWidth = 170;
            this.tscbSelection.IntegralHeight = false;
            this.tscbSelection.MaxDropDownItems = 20;
            this.tscbSelection.Name = "tscbSelection";
            this.tscbSelection.Size = new System.Drawing.Size(130, 25);
            this.tscbSelection.ToolTipText = "Selection Criteria";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelStringType
            // 
            this.toolStripLabelStringType.Name = "toolStripLabelStringType";
            this.toolStripLabelStringType.Size = new System.Drawing.Size(70, 22);
            this.toolStripLabelStringType.Text = "String Type :";
            // 
            // tscbElementType
            // 
            this.tscbElementType.DropDownHeight = 200;
            this.tscbElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbElementType.DropDownWidth = 170;
            this.tscbElementType.IntegralHeight = false;
            this.tscbElementType.MaxDropDownItems = 20;
            this.tscbElementType.Name = "tscbElementType";
            this.tscbElementType.Size = new System.Drawing.Size(130, 25);
            this.tscbElementType.Sorted = true;
            this.tscbElementType.ToolTipText = "String Type";
            // 
            // tsbSelectElementsByType
            // 
            this.tsbSelectElementsByType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectElementsByType.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Add;
            this.tsbSelectElementsByType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectElementsByType.Name = "tsbSelectElementsByType";
            this.tsbSelectElementsByType.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectElementsByType.Text = "Select All Strings by Type";
            this.tsbSelectElementsByType.Click += new System.EventHandler(this.tsbSelectElementsByType_Click);
            // 
            // tsbDeselectElementsByType
            // 
            this.tsbDeselectElementsByType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeselectElementsByType.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Remove;
            this.tsbDeselectElementsByType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeselectElementsByType.Name = "tsbDeselectElementsByType";
            this.tsbDeselectElementsByType.Size = new System.Drawing.Size(23, 22);
            this.tsbDeselectElementsByType.Text = "Deselect All Strings by Type";
            this.tsbDeselectElementsByType.Click += new System.EventHandler(this.tsbDeselectElementsByType_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelStringName
            // 
            this.toolStripLabelStringName.Name = "toolStripLabelStringName";
            this.toolStripLabelStringName.Size = new System.Drawing.Size(76, 22);
            this.toolStripLabelStringName.Text = "String Name :";
            // 
            // tstbElementMask
            // 
            this.tstbElementMask.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tstbElementMask.MaxLength = 4;
            this.tstbElementMask.Name = "tstbElementMask";
            this.tstbElementMask.Size = new System.Drawing.Size(60, 25);
            this.tstbElementMask.Text = "*";
            this.tstbElementMask.ToolTipText = "Selection Mask";
            // 
            // tsbSelectElementsByMask
            // 
            this.tsbSelectElementsByMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectElementsByMask.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Add;
            this.tsbSelectElementsByMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectElementsByMask.Name = "tsbSelectElementsByMask";
            this.tsbSelectElementsByMask.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectElementsByMask.Text = "Select All Matching Strings";
            this.tsbSelectElementsByMask.Click += new System.EventHandler(this.tsbSelectElementsByMask_Click);
            // 
            // tsbDeselectElementsByMask
            // 
            this.tsbDeselectElementsByMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeselectElementsByMask.Image = global::Autodesk.Civil.Mx.Properties.Resources.Select_Mask_Remove;
            this.tsbDeselectElementsByMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeselectElementsByMask.Name = "tsbDeselectElementsByMask";
            this.tsbDeselectElementsByMask.Size = new System.Drawing.Size(23, 22);
            this.tsbDeselectElementsByMask.Text = "Deselect All Matching Strings";
            this.tsbDeselectElementsByMask.Click += new System.EventHandler(this.tsbDeselectElementsByMask_Click);
            // 
            // tsbHideBadElements
            // 
            this.tsbHideBadElements.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbHideBadElements.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHideBadElements.Image = global::Autodesk.Civil.Mx.Properties.Resources.Invalid_Show;
            this.tsbHideBadElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHideBadElements.Name = "tsbHideBadElements";
            this.tsbHideBadElements.Size = new System.Drawing.Size(23, 22);
            this.tsbHideBadElements.Text = "Show/Hide invalid and unsupported strings";
            this.tsbHideBadElements.Click += new System.EventHandler(this.tsbHideBadElements_Click);
            // 
            // toolStripLabelStrings
            // 
            this.toolStripLabelStrings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelStrings.Name = "toolStripLabelStrings";
            this.toolStripLabelStrings.Size = new System.Drawing.Size(49, 22);
            this.toolStripLabelStrings.Text = "Strings :";
            // 
            // tsbHideBadModels
            // 
            this.tsbHideBadModels.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbHideBadModels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHideBadModels.Image = global::Autodesk.Civil.Mx.Properties.Resources.Invalid_Show;
            this.tsbHideBadModels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHideBadModels.Name = "tsbHideBadModels";
            this.tsbHideBadModels.Size = new System.Drawing.Size(23, 22);
            this.tsbHideBadModels.Text = "Show/Hide invalid and unsupported models";
            this.tsbHideBadModels.Click += new System.EventHandler(this.tsbHideBadModels_Click);
            // 
            // toolStripLabelModels
            // 
            this.toolStripLabelModels.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelModels.Name = "toolStripLabelModels";
            this.toolStripLabelModels.Size = new System.Drawing.Size(51, 22);
            this.toolStripLabelModels.Text = "Models :";
            // 
            // tpOptions
            // 
            this.tpOptions.Controls.Add(this.gbProfileStyles);
            this.tpOptions.Controls.Add(this.gbPointStyleOptions);
            this.tpOptions.Controls.Add(this.gbDefaultFolders);
            this.tpOptions.Controls.Add(this.gbAlignmentStyles);
            this.tpOptions.Controls.Add(this.gbAlignmentOptions);
            this.tpOptions.Controls.Add(this.gbSites);
            this.tpOptions.Controls.Add(this.gbXRecords);
            this.tpOptions.Controls.Add(this.gbSurfaces);
            this.tpOptions.Controls.Add(this.gbLayers);
            this.tpOptions.Controls.Add(this.gbSurfaceCreation);
            this.tpOptions.Controls.Add(this.gbOptions);
            this.tpOptions.ImageIndex = 0;
            this.tpOptions.Location = new System.Drawing.Point(4, 23);
            this.tpOptions.Name = "tpOptions";
            this.tpOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tpOptions.Size = new System.Drawing.Size(874, 580);
            this.tpOptions.TabIndex = 0;
            this.tpOptions.Text = "GENIO Import Options";
            this.tpOptions.UseVisualStyleBackColor = true;
            // 
            // gbProfileStyles
            // 
            this.gbProfileStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProfileStyles.Controls.Add(this.labelProfileStyle);
            this.gbProfileStyles.Controls.Add(this.labelProfileViewStyle);
            this.gbProfileStyles.Controls.Add(this.cbProfileViewStyle);
            this.gbProfileStyles.Controls.Add(this.cbProfileStyle);
            this.gbProfileStyles.Location = new System.Drawing.Point(630, 110);
            this.gbProfileStyles.Name = "gbProfileStyles";
            this.gbProfileStyles.Size = new System.Drawing.Size(218, 116);
            this.gbProfileStyles.TabIndex = 12;
            this.gbProfileStyles.TabStop = false;
            this.gbProfileStyles.Text = "Profile Style Options";
            // 
            // labelProfileStyle
            // 
            this.labelProfileStyle.AutoSize = true;
            this.labelProfileStyle.Location = new System.Drawing.Point(9, 21);
            this.labelProfileStyle.Name = "labelProfileStyle";
            this.labelProfileStyle.Size = new System.Drawing.Size(62, 13);
            this.labelProfileStyle.TabIndex = 14;
            this.labelProfileStyle.Text = "Profile Style";
            // 
            // labelProfileViewStyle
            // 
            this.labelProfileViewStyle.AutoSize = true;
            this.labelProfileViewStyle.Location = new System.Drawing.Point(9, 67);
            this.labelProfileViewStyle.Name = "labelProfileViewStyle";
            this.labelProfileViewStyle.Size = new System.Drawing.Size(88, 13);
            this.labelProfileViewStyle.TabIndex = 16;
            this.labelProfileViewStyle.Text = "Profile View Style";
            // 
            // cbProfileViewStyle
            // 
            this.cbProfileViewStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProfileViewStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfileViewStyle.FormattingEnabled = true;
            this.cbProfileViewStyle.Location = new System.Drawing.Point(7, 86);
            this.cbProfileViewStyle.Name = "cbProfileViewStyle";
            this.cbProfileViewStyle.Size = new System.Drawing.Size(205, 21);
            this.cbProfileViewStyle.Sorted = true;
            this.cbProfileViewStyle.TabIndex = 15;
            // 
            // cbProfileStyle
            // 
            this.cbProfileStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProfileStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfileStyle.FormattingEnabled = true;
            this.cbProfileStyle.Location = new System.Drawing.Point(7, 40);
            this.cbProfileStyle.Name = "cbProfileStyle";
            this.cbProfileStyle.Size = new System.Drawing.Size(205, 21);
            this.cbProfileStyle.Sorted = true;
            this.cbProfileStyle.TabIndex = 13;
            // 
            // gbPointStyleOptions
            // 
            this.gbPointStyleOptions.Controls.Add(this.tbFormatDescription);
            this.gbPointStyleOptions.Controls.Add(this.labelFormatDescription);
            this.gbPointStyleOptions.Controls.Add(this.labelPointLabelStyle);
            this.gbPointStyleOptions.Controls.Add(this.cbPointLabelStyle);
            this.gbPointStyleOptions.Controls.Add(this.labelPointStyle);
            this.gbPointStyleOptions.Controls.Add(this.cbPointStyle);
            this.gbPointStyleOptions.Location = new System.Drawing.Point(406, 354);
            this.gbPointStyleOptions.Name = "gbPointStyleOptions";
            this.gbPointStyleOptions.Size = new System.Drawing.Size(218, 165);
            this.gbPointStyleOptions.TabIndex = 7;
            this.gbPointStyleOptions.TabStop = false;
            this.gbPointStyleOptions.Text = "Point Style Options";
            // 
            // tbFormatDescription
            // 
            this.tbFormatDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFormatDescription.Location = new System.Drawing.Point(6, 136);
            this.tbFormatDescription.Name = "tbFormatDescription";
            this.tbFormatDescription.Size = new System.Drawing.Size(206, 20);
            this.tbFormatDescription.TabIndex = 15;
            this.tbFormatDescription.Text = "String Label:$1 Point:$2";
            // 
            // labelFormatDescription
            // 
            this.labelFormatDescription.AutoSize = true;
            this.labelFormatDescription.Location = new System.Drawing.Point(6, 117);
            this.labelFormatDescription.Name = "labelFormatDescription";
            this.labelFormatDescription.Size = new System.Drawing.Size(95, 13);
            this.labelFormatDescription.TabIndex = 14;
            this.labelFormatDescription.Text = "Format Description";
            // 
            // labelPointLabelStyle
            // 
            this.labelPointLabelStyle.AutoSize = true;
            this.labelPointLabelStyle.Location = new System.Drawing.Point(6, 69);
            this.labelPointLabelStyle.Name = "labelPointLabelStyle";
            this.labelPointLabelStyle.Size = new System.Drawing.Size(86, 13);
            this.labelPointLabelStyle.TabIndex = 12;
            this.labelPointLabelStyle.Text = "Point Label Style";
            // 
            // cbPointLabelStyle
            // 
            this.cbPointLabelStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPointLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPointLabelStyle.FormattingEnabled = true;
            this.cbPointLabelStyle.Location = new System.Drawing.Point(6, 89);
            this.cbPointLabelStyle.Name = "cbPointLabelStyle";
            this.cbPointLabelStyle.Size = new System.Drawing.Size(206, 21);
            this.cbPointLabelStyle.Sorted = true;
            this.cbPointLabelStyle.TabIndex = 11;
            // 
            // labelPointStyle
            // 
            this.labelPointStyle.AutoSize = true;
            this.labelPointStyle.Location = new System.Drawing.Point(6, 21);
            this.labelPointStyle.Name = "labelPointStyle";
            this.labelPointStyle.Size = new System.Drawing.Size(57, 13);
            this.labelPointStyle.TabIndex = 10;
            this.labelPointStyle.Text = "Point Style";
            // 
            // cbPointStyle
            // 
            this.cbPointStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPointStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPointStyle.FormattingEnabled = true;
            this.cbPointStyle.Location = new System.Drawing.Point(6, 41);
            this.cbPointStyle.Name = "cbPointStyle";
            this.cbPointStyle.Size = new System.Drawing.Size(206, 21);
            this.cbPointStyle.Sorted = true;
            this.cbPointStyle.TabIndex = 9;
            // 
            // gbDefaultFolders
            // 
            this.gbDefaultFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDefaultFolders.Controls.Add(this.labelDefaultPointFileFolder);
            this.gbDefaultFolders.Controls.Add(this.btnSetPointFileFolder);
            this.gbDefaultFolders.Controls.Add(this.lblPointFilesFolder);
            this.gbDefaultFolders.Location = new System.Drawing.Point(406, 525);
            this.gbDefaultFolders.Name = "gbDefaultFolders";
            this.gbDefaultFolders.Size = new System.Drawing.Size(442, 48);
            this.gbDefaultFolders.TabIndex = 7;
            this.gbDefaultFolders.TabStop = false;
            this.gbDefaultFolders.Text = "Folders";
            // 
            // labelDefaultPointFileFolder
            // 
            this.labelDefaultPointFileFolder.AutoSize = true;
            this.labelDefaultPointFileFolder.Location = new System.Drawing.Point(8, 20);
            this.labelDefaultPointFileFolder.Name = "labelDefaultPointFileFolder";
            this.labelDefaultPointFileFolder.Size = new System.Drawing.Size(87, 13);
            this.labelDefaultPointFileFolder.TabIndex = 20;
            this.labelDefaultPointFileFolder.Text = "Point Files Folder";
            // 
            // btnSetPointFileFolder
            // 
            this.btnSetPointFileFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetPointFileFolder.Location = new System.Drawing.Point(384, 15);
            this.btnSetPointFileFolder.Name = "btnSetPointFileFolder";
            this.btnSetPointFileFolder.Size = new System.Drawing.Size(50, 23);
            this.btnSetPointFileFolder.TabIndex = 18;
            this.btnSetPointFileFolder.Text = "Set";
            this.btnSetPointFileFolder.UseVisualStyleBackColor = true;
            this.btnSetPointFileFolder.Click += new System.EventHandler(this.btnSetPointFileFolder_Click);
            // 
            // lblPointFilesFolder
            // 
            this.lblPointFilesFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPointFilesFolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPointFilesFolder.Location = new System.Drawing.Point(101, 15);
            this.lblPointFilesFolder.Name = "lblPointFilesFolder";
            this.lblPointFilesFolder.Size = new System.Drawing.Size(277, 23);
            this.lblPointFilesFolder.TabIndex = 17;
            this.lblPointFilesFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbAlignmentStyles
            // 
            this.gbAlignmentStyles.Controls.Add(this.labelAlignmentStyle);
            this.gbAlignmentStyles.Controls.Add(this.cbAlignmentStyle);
            this.gbAlignmentStyles.Controls.Add(this.cbAlignmentLabelStyle);
            this.gbAlignmentStyles.Controls.Add(this.labelAlignmentLabelStyle);
            this.gbAlignmentStyles.Location = new System.Drawing.Point(406, 110);
            this.gbAlignmentStyles.Name = "gbAlignmentStyles";
            this.gbAlignmentStyles.Size = new System.Drawing.Size(218, 116);
            this.gbAlignmentStyles.TabIndex = 11;
            this.gbAlignmentStyles.TabStop = false;
            this.gbAlignmentStyles.Text = "Alignment Style Options";
            // 
            // labelAlignmentStyle
            // 
            this.labelAlignmentStyle.AutoSize = true;
            this.labelAlignmentStyle.Location = new System.Drawing.Point(8, 21);
            this.labelAlignmentStyle.Name = "labelAlignmentStyle";
            this.labelAlignmentStyle.Size = new System.Drawing.Size(79, 13);
            this.labelAlignmentStyle.TabIndex = 10;
            this.labelAlignmentStyle.Text = "Alignment Style";
            // 
            // cbAlignmentStyle
            // 
            this.cbAlignmentStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAlignmentStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlignmentStyle.FormattingEnabled = true;
            this.cbAlignmentStyle.Location = new System.Drawing.Point(6, 40);
            this.cbAlignmentStyle.Name = "cbAlignmentStyle";
            this.cbAlignmentStyle.Size = new System.Drawing.Size(206, 21);
            this.cbAlignmentStyle.Sorted = true;
            this.cbAlignmentStyle.TabIndex = 9;
            // 
            // cbAlignmentLabelStyle
            // 
            this.cbAlignmentLabelStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAlignmentLabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlignmentLabelStyle.FormattingEnabled = true;
            this.cbAlignmentLabelStyle.Location = new System.Drawing.Point(6, 86);
            this.cbAlignmentLabelStyle.Name = "cbAlignmentLabelStyle";
            this.cbAlignmentLabelStyle.Size = new System.Drawing.Size(206, 21);
            this.cbAlignmentLabelStyle.Sorted = true;
            this.cbAlignmentLabelStyle.TabIndex = 11;
            // 
            // labelAlignmentLabelStyle
            // 
            this.labelAlignmentLabelStyle.AutoSize = true;
            this.labelAlignmentLabelStyle.Location = new System.Drawing.Point(8, 67);
            this.labelAlignmentLabelStyle.Name = "labelAlignmentLabelStyle";
            this.labelAlignmentLabelStyle.Size = new System.Drawing.Size(108, 13);
            this.labelAlignmentLabelStyle.TabIndex = 12;
            this.labelAlignmentLabelStyle.Text = "Alignment Label Style";
            // 
            // gbAlignmentOptions
            // 
            this.gbAlignmentOptions.Controls.Add(this.labelAlignmentSpiralType);
            this.gbAlignmentOptions.Controls.Add(this.cbAlignmentSpiralType);
            this.gbAlignmentOptions.Location = new System.Drawing.Point(406, 232);
            this.gbAlignmentOptions.Name = "gbAlignmentOptions";
            this.gbAlignmentOptions.Size = new System.Drawing.Size(218, 116);
            this.gbAlignmentOptions.TabIndex = 10;
            this.gbAlignmentOptions.TabStop = false;
            this.gbAlignmentOptions.Text = "Alignment Options";
            // 
            // labelAlignmentSpiralType
            // 
            this.labelAlignmentSpiralType.AutoSize = true;
            this.labelAlignmentSpiralType.Location = new System.Drawing.Point(6, 19);
            this.labelAlignmentSpiralType.Name = "labelAlignmentSpiralType";
            this.labelAlignmentSpiralType.Size = new System.Drawing.Size(109, 13);
            this.labelAlignmentSpiralType.TabIndex = 12;
            this.labelAlignmentSpiralType.Text = "Alignment Spiral Type";
            // 
            // cbAlignmentSpiralType
            // 
            this.cbAlignmentSpiralType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAlignmentSpiralType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlignmentSpiralType.FormattingEnabled = true;
            this.cbAlignmentSpiralType.Location = new System.Drawing.Point(6, 40);
            this.cbAlignmentSpiralType.Name = "cbAlignmentSpiralType";
            this.cbAlignmentSpiralType.Size = new System.Drawing.Size(206, 21);
            this.cbAlignmentSpiralType.TabIndex = 11;
            // 
            // gbSites
            // 
            this.gbSites.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSites.Controls.Add(this.rbSitesSiteless);
            this.gbSites.Controls.Add(this.cbSites);
            this.gbSites.Controls.Add(this.tbSitePostfix);
            this.gbSites.Controls.Add(this.tbSitePrefix);
            this.gbSites.Controls.Add(this.rbSitesAssign);
            this.gbSites.Controls.Add(this.rbSitesPreModelPost);
            this.gbSites.Location = new System.Drawing.Point(406, 6);
            this.gbSites.Name = "gbSites";
            this.gbSites.Size = new System.Drawing.Size(442, 98);
            this.gbSites.TabIndex = 9;
            this.gbSites.TabStop = false;
            this.gbSites.Text = "Site Options for Alignments";
            // 
            // rbSitesSiteless
            // 
            this.rbSitesSiteless.AutoSize = true;
            this.rbSitesSiteless.Location = new System.Drawing.Point(6, 73);
            this.rbSitesSiteless.Name = "rbSitesSiteless";
            this.rbSitesSiteless.Size = new System.Drawing.Size(107, 17);
            this.rbSitesSiteless.TabIndex = 18;
            this.rbSitesSiteless.Text = "Do Not Use Sites";
            this.rbSitesSiteless.UseVisualStyleBackColor = true;
            this.rbSitesSiteless.CheckedChanged += new System.EventHandler(this.rbSitesSiteless_CheckedChanged);
            // 
            // cbSites
            // 
            this.cbSites.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSites.FormattingEnabled = true;
            this.cbSites.Location = new System.Drawing.Point(230, 44);
            this.cbSites.Name = "cbSites";
            this.cbSites.Size = new System.Drawing.Size(206, 21);
            this.cbSites.Sorted = true;
            this.cbSites.TabIndex = 14;
            // 
            // tbSitePostfix
            // 
            this.tbSitePostfix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSitePostfix.Location = new System.Drawing.Point(346, 18);
            this.tbSitePostfix.Name = "tbSitePostfix";
            this.tbSitePostfix.Size = new System.Drawing.Size(90, 20);
            this.tbSitePostfix.TabIndex = 17;
            this.tbSitePostfix.Text = "]";
            // 
            // tbSitePrefix
            // 
            this.tbSitePrefix.Location = new System.Drawing.Point(230, 18);
            this.tbSitePrefix.Name = "tbSitePrefix";
            this.tbSitePrefix.Size = new System.Drawing.Size(110, 20);
            this.tbSitePrefix.TabIndex = 16;
            this.tbSitePrefix.Text = "GENIO [";
            // 
            // rbSitesAssign
            // 
            this.rbSitesAssign.AutoSize = true;
            this.rbSitesAssign.Location = new System.Drawing.Point(6, 46);
            this.rbSitesAssign.Name = "rbSitesAssign";
            this.rbSitesAssign.Size = new System.Drawing.Size(125, 17);
            this.rbSitesAssign.TabIndex = 15;
            this.rbSitesAssign.Text = "Assign To Single Site";
            this.rbSitesAssign.UseVisualStyleBackColor = true;
            this.rbSitesAssign.CheckedChanged += new System.EventHandler(this.rbSitesAssign_CheckedChanged);
            // 
            // rbSitesPreModelPost
            // 
            this.rbSitesPreModelPost.AutoSize = true;
            this.rbSitesPreModelPost.Checked = true;
            this.rbSitesPreModelPost.Location = new System.Drawing.Point(6, 19);
            this.rbSitesPreModelPost.Name = "rbSitesPreModelPost";
            this.rbSitesPreModelPost.Size = new System.Drawing.Size(161, 17);
            this.rbSitesPreModelPost.TabIndex = 13;
            this.rbSitesPreModelPost.TabStop = true;
            this.rbSitesPreModelPost.Text = "Prefix + Model Name + Suffix";
            this.rbSitesPreModelPost.UseVisualStyleBackColor = true;
            this.rbSitesPreModelPost.CheckedChanged += new System.EventHandler(this.rbSitesPreModelPost_CheckedChanged);
            // 
            // gbXRecords
            // 
            this.gbXRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbXRecords.Controls.Add(this.cbAddXRecordsToPoints);
            this.gbXRecords.Controls.Add(this.cbAddXRecords);
            this.gbXRecords.Location = new System.Drawing.Point(630, 453);
            this.gbXRecords.Name = "gbXRecords";
            this.gbXRecords.Size = new System.Drawing.Size(218, 67);
            this.gbXRecords.TabIndex = 8;
            this.gbXRecords.TabStop = false;
            this.gbXRecords.Text = "XRecord Options";
            // 
            // cbAddXRecordsToPoints
            // 
            this.cbAddXRecordsToPoints.AutoSize = true;
            this.cbAddXRecordsToPoints.Checked = true;
            this.cbAddXRecordsToPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAddXRecordsToPoints.Location = new System.Drawing.Point(6, 42);
            this.cbAddXRecordsToPoints.Name = "cbAddXRecordsToPoints";
            this.cbAddXRecordsToPoints.Size = new System.Drawing.Size(160, 17);
            this.cbAddXRecordsToPoints.TabIndex = 10;
            this.cbAddXRecordsToPoints.Text = "Add XRecord Data to Points";
            this.cbAddXRecordsToPoints.UseVisualStyleBackColor = true;
            // 
            // cbAddXRecords
            // 
            this.cbAddXRecords.AutoSize = true;
            this.cbAddXRecords.Checked = true;
            this.cbAddXRecords.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAddXRecords.Location = new System.Drawing.Point(6, 19);
            this.cbAddXRecords.Name = "cbAddXRecords";
            this.cbAddXRecords.Size = new System.Drawing.Size(165, 17);
            this.cbAddXRecords.TabIndex = 9;
            this.cbAddXRecords.Text = "Add XRecord Data to Entities";
            this.cbAddXRecords.UseVisualStyleBackColor = true;
            // 
            // gbSurfaces
            // 
            this.gbSurfaces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSurfaces.Controls.Add(this.rbSurfacesPrefixAndPostfix);
            this.gbSurfaces.Controls.Add(this.rbSurfacesPostfixUniqueNumber);
            this.gbSurfaces.Controls.Add(this.rbSurfacesPrefixModelName);
            this.gbSurfaces.Location = new System.Drawing.Point(630, 354);
            this.gbSurfaces.Name = "gbSurfaces";
            this.gbSurfaces.Size = new System.Drawing.Size(218, 93);
            this.gbSurfaces.TabIndex = 6;
            this.gbSurfaces.TabStop = false;
            this.gbSurfaces.Text = "Surface Naming";
            // 
            // rbSurfacesPrefixAndPostfix
            // 
            this.rbSurfacesPrefixAndPostfix.AutoSize = true;
            this.rbSurfacesPrefixAndPostfix.Checked = true;
            this.rbSurfacesPrefixAndPostfix.Location = new System.Drawing.Point(6, 65);
            this.rbSurfacesPrefixAndPostfix.Name = "rbSurfacesPrefixAndPostfix";
            this.rbSurfacesPrefixAndPostfix.Size = new System.Drawing.Size(126, 17);
            this.rbSurfacesPrefixAndPostfix.TabIndex = 2;
            this.rbSurfacesPrefixAndPostfix.TabStop = true;
            this.rbSurfacesPrefixAndPostfix.Text = "Both Prefix and Suffix";
            this.rbSurfacesPrefixAndPostfix.UseVisualStyleBackColor = true;
            // 
            // rbSurfacesPostfixUniqueNumber
            // 
            this.rbSurfacesPostfixUniqueNumber.AutoSize = true;
            this.rbSurfacesPostfixUniqueNumber.Location = new System.Drawing.Point(6, 42);
            this.rbSurfacesPostfixUniqueNumber.Name = "rbSurfacesPostfixUniqueNumber";
            this.rbSurfacesPostfixUniqueNumber.Size = new System.Drawing.Size(181, 17);
            this.rbSurfacesPostfixUniqueNumber.TabIndex = 1;
            this.rbSurfacesPostfixUniqueNumber.Text = "Suffix Name with Unique Number";
            this.rbSurfacesPostfixUniqueNumber.UseVisualStyleBackColor = true;
            // 
            // rbSurfacesPrefixModelName
            // 
            this.rbSurfacesPrefixModelName.AutoSize = true;
            this.rbSurfacesPrefixModelName.Location = new System.Drawing.Point(6, 19);
            this.rbSurfacesPrefixModelName.Name = "rbSurfacesPrefixModelName";
            this.rbSurfacesPrefixModelName.Size = new System.Drawing.Size(167, 17);
            this.rbSurfacesPrefixModelName.TabIndex = 0;
            this.rbSurfacesPrefixModelName.Text = "Prefix Name with Model Name";
            this.rbSurfacesPrefixModelName.UseVisualStyleBackColor = true;
            // 
            // gbLayers
            // 
            this.gbLayers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbLayers.Controls.Add(this.btnLayersEdit);
            this.gbLayers.Controls.Add(this.lvLayerMasks);
            this.gbLayers.Controls.Add(this.btnLayersLoad);
            this.gbLayers.Controls.Add(this.lblLayerLabelMaskFile);
            this.gbLayers.Controls.Add(this.cbLayers);
            this.gbLayers.Controls.Add(this.tbLayerPostfix);
            this.gbLayers.Controls.Add(this.tbLayerPrefix);
            this.gbLayers.Controls.Add(this.rbLayersFromLabels);
            this.gbLayers.Controls.Add(this.rbLayersAssign);
            this.gbLayers.Controls.Add(this.rbLayersPreModelPost);
            this.gbLayers.Location = new System.Drawing.Point(6, 110);
            this.gbLayers.Name = "gbLayers";
            this.gbLayers.Size = new System.Drawing.Size(394, 464);
            this.gbLayers.TabIndex = 7;
            this.gbLayers.TabStop = false;
            this.gbLayers.Text = "Layers";
            // 
            // btnLayersEdit
            // 
            this.btnLayersEdit.Location = new System.Drawing.Point(338, 93);
            this.btnLayersEdit.Name = "btnLayersEdit";
            this.btnLayersEdit.Size = new System.Drawing.Size(50, 23);
            this.btnLayersEdit.TabIndex = 17;
            this.btnLayersEdit.Text = "Edit";
            this.btnLayersEdit.UseVisualStyleBackColor = true;
            this.btnLayersEdit.Click += new System.EventHandler(this.btnLayersEdit_Click);
            // 
            // lvLayerMasks
            // 
            this.lvLayerMasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLayerMasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLayerLabelMask,
            this.chLayerLabelMaskName,
            this.chLayerLabelMaskColor});
            this.lvLayerMasks.FullRowSelect = true;
            this.lvLayerMasks.Location = new System.Drawing.Point(7, 122);
            this.lvLayerMasks.Name = "lvLayerMasks";
            this.lvLayerMasks.Size = new System.Drawing.Size(381, 336);
            this.lvLayerMasks.TabIndex = 16;
            this.lvLayerMasks.UseCompatibleStateImageBehavior = false;
            this.lvLayerMasks.View = System.Windows.Forms.View.Details;
            // 
            // chLayerLabelMask
            // 
            this.chLayerLabelMask.Text = "Mask";
            this.chLayerLabelMask.Width = 70;
            // 
            // chLayerLabelMaskName
            // 
            this.chLayerLabelMaskName.Text = "Layer Name";
            this.chLayerLabelMaskName.Width = 240;
            // 
            // chLayerLabelMaskColor
            // 
            this.chLayerLabelMaskColor.Text = "Color";
            this.chLayerLabelMaskColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLayerLabelMaskColor.Width = 45;
            // 
            // btnLayersLoad
            // 
            this.btnLayersLoad.Location = new System.Drawing.Point(282, 93);
            this.btnLayersLoad.Name = "btnLayersLoad";
            this.btnLayersLoad.Size = new System.Drawing.Size(50, 23);
            this.btnLayersLoad.TabIndex = 14;
            this.btnLayersLoad.Text = "Load";
            this.btnLayersLoad.UseVisualStyleBackColor = true;
            this.btnLayersLoad.Click += new System.EventHandler(this.btnLayersLoad_Click);
            // 
            // lblLayerLabelMaskFile
            // 
            this.lblLayerLabelMaskFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLayerLabelMaskFile.Location = new System.Drawing.Point(7, 93);
            this.lblLayerLabelMaskFile.Name = "lblLayerLabelMaskFile";
            this.lblLayerLabelMaskFile.Size = new System.Drawing.Size(269, 23);
            this.lblLayerLabelMaskFile.TabIndex = 13;
            this.lblLayerLabelMaskFile.Text = "Default.tbl";
            this.lblLayerLabelMaskFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbLayers
            // 
            this.cbLayers.FormattingEnabled = true;
            this.cbLayers.Location = new System.Drawing.Point(206, 44);
            this.cbLayers.Name = "cbLayers";
            this.cbLayers.Size = new System.Drawing.Size(182, 21);
            this.cbLayers.Sorted = true;
            this.cbLayers.TabIndex = 8;
            // 
            // tbLayerPostfix
            // 
            this.tbLayerPostfix.Location = new System.Drawing.Point(300, 18);
            this.tbLayerPostfix.Name = "tbLayerPostfix";
            this.tbLayerPostfix.Size = new System.Drawing.Size(88, 20);
            this.tbLayerPostfix.TabIndex = 12;
            this.tbLayerPostfix.Text = "]";
            // 
            // tbLayerPrefix
            // 
            this.tbLayerPrefix.Location = new System.Drawing.Point(206, 18);
            this.tbLayerPrefix.Name = "tbLayerPrefix";
            this.tbLayerPrefix.Size = new System.Drawing.Size(88, 20);
            this.tbLayerPrefix.TabIndex = 11;
            this.tbLayerPrefix.Text = "GENIO [";
            // 
            // rbLayersFromLabels
            // 
            this.rbLayersFromLabels.AutoSize = true;
            this.rbLayersFromLabels.Location = new System.Drawing.Point(7, 73);
            this.rbLayersFromLabels.Name = "rbLayersFromLabels";
            this.rbLayersFromLabels.Size = new System.Drawing.Size(112, 17);
            this.rbLayersFromLabels.TabIndex = 10;
            this.rbLayersFromLabels.Text = "From String Labels";
            this.rbLayersFromLabels.UseVisualStyleBackColor = true;
            this.rbLayersFromLabels.CheckedChanged += new System.EventHandler(this.rbLayersFromLabels_CheckedChanged);
            // 
            // rbLayersAssign
            // 
            this.rbLayersAssign.AutoSize = true;
            this.rbLayersAssign.Location = new System.Drawing.Point(7, 46);
            this.rbLayersAssign.Name = "rbLayersAssign";
            this.rbLayersAssign.Size = new System.Drawing.Size(101, 17);
            this.rbLayersAssign.TabIndex = 9;
            this.rbLayersAssign.Text = "Assign To Layer";
            this.rbLayersAssign.UseVisualStyleBackColor = true;
            this.rbLayersAssign.CheckedChanged += new System.EventHandler(this.rbLayersAssign_CheckedChanged);
            // 
            // rbLayersPreModelPost
            // 
            this.rbLayersPreModelPost.AutoSize = true;
            this.rbLayersPreModelPost.Checked = true;
            this.rbLayersPreModelPost.Location = new System.Drawing.Point(7, 19);
            this.rbLayersPreModelPost.Name = "rbLayersPreModelPost";
            this.rbLayersPreModelPost.Size = new System.Drawing.Size(161, 17);
            this.rbLayersPreModelPost.TabIndex = 8;
            this.rbLayersPreModelPost.TabStop = true;
            this.rbLayersPreModelPost.Text = "Prefix + Model Name + Suffix";
            this.rbLayersPreModelPost.UseVisualStyleBackColor = true;
            this.rbLayersPreModelPost.CheckedChanged += new System.EventHandler(this.rbLayersPreModelPost_CheckedChanged);
            // 
            // gbSurfaceCreation
            // 
            this.gbSurfaceCreation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSurfaceCreation.Controls.Add(this.rbSurfacesFromBreaklines);
            this.gbSurfaceCreation.Controls.Add(this.labelSurfaceDisplayStyle);
            this.gbSurfaceCreation.Controls.Add(this.cbSurfaceStyle);
            this.gbSurfaceCreation.Controls.Add(this.rbSurfacesFromPointFiles);
            this.gbSurfaceCreation.Location = new System.Drawing.Point(630, 232);
            this.gbSurfaceCreation.Name = "gbSurfaceCreation";
            this.gbSurfaceCreation.Size = new System.Drawing.Size(218, 116);
            this.gbSurfaceCreation.TabIndex = 6;
            this.gbSurfaceCreation.TabStop = false;
            this.gbSurfaceCreation.Text = "Surface Creation";
            // 
            // rbSurfacesFromBreaklines
            // 
            this.rbSurfacesFromBreaklines.AutoSize = true;
            this.rbSurfacesFromBreaklines.Location = new System.Drawing.Point(6, 19);
            this.rbSurfacesFromBreaklines.Name = "rbSurfacesFromBreaklines";
            this.rbSurfacesFromBreaklines.Size = new System.Drawing.Size(172, 17);
            this.rbSurfacesFromBreaklines.TabIndex = 9;
            this.rbSurfacesFromBreaklines.Text = "Use Breaklines (recommended)";
            this.rbSurfacesFromBreaklines.UseVisualStyleBackColor = true;
            // 
            // labelSurfaceDisplayStyle
            // 
            this.labelSurfaceDisplayStyle.AutoSize = true;
            this.labelSurfaceDisplayStyle.Location = new System.Drawing.Point(6, 68);
            this.labelSurfaceDisplayStyle.Name = "labelSurfaceDisplayStyle";
            this.labelSurfaceDisplayStyle.Size = new System.Drawing.Size(107, 13);
            this.labelSurfaceDisplayStyle.TabIndex = 8;
            this.labelSurfaceDisplayStyle.Text = "Surface Display Style";
            // 
            // cbSurfaceStyle
            // 
            this.cbSurfaceStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSurfaceStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSurfaceStyle.FormattingEnabled = true;
            this.cbSurfaceStyle.Location = new System.Drawing.Point(6, 88);
            this.cbSurfaceStyle.Name = "cbSurfaceStyle";
            this.cbSurfaceStyle.Size = new System.Drawing.Size(206, 21);
            this.cbSurfaceStyle.Sorted = true;
            this.cbSurfaceStyle.TabIndex = 7;
            // 
            // rbSurfacesFromPointFiles
            // 
            this.rbSurfacesFromPointFiles.AutoSize = true;
            this.rbSurfacesFromPointFiles.Checked = true;
            this.rbSurfacesFromPointFiles.Location = new System.Drawing.Point(6, 42);
            this.rbSurfacesFromPointFiles.Name = "rbSurfacesFromPointFiles";
            this.rbSurfacesFromPointFiles.Size = new System.Drawing.Size(95, 17);
            this.rbSurfacesFromPointFiles.TabIndex = 1;
            this.rbSurfacesFromPointFiles.TabStop = true;
            this.rbSurfacesFromPointFiles.Text = "Use Point Files";
            this.rbSurfacesFromPointFiles.UseVisualStyleBackColor = true;
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.btnReset);
            this.gbOptions.Controls.Add(this.labelDefaultZ);
            this.gbOptions.Controls.Add(this.cbReportProgressCommandLine);
            this.gbOptions.Controls.Add(this.nudDefaultZ);
            this.gbOptions.Location = new System.Drawing.Point(6, 6);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(394, 98);
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "General Import Options";
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(7, 68);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(178, 22);
            this.btnReset.TabIndex = 19;
            this.btnReset.Text = "Reset Import Options to Defaults";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // labelDefaultZ
            // 
            this.labelDefaultZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDefaultZ.AutoSize = true;
            this.labelDefaultZ.Location = new System.Drawing.Point(207, 19);
            this.labelDefaultZ.Name = "labelDefaultZ";
            this.labelDefaultZ.Size = new System.Drawing.Size(88, 13);
            this.labelDefaultZ.TabIndex = 6;
            this.labelDefaultZ.Text = "Default Elevation";
            // 
            // cbReportProgressCommandLine
            // 
            this.cbReportProgressCommandLine.AutoSize = true;
            this.cbReportProgressCommandLine.Location = new System.Drawing.Point(7, 19);
            this.cbReportProgressCommandLine.Name = "cbReportProgressCommandLine";
            this.cbReportProgressCommandLine.Size = new System.Drawing.Size(161, 17);
            this.cbReportProgressCommandLine.TabIndex = 3;
            this.cbReportProgressCommandLine.Text = "Output to the Command Line";
            this.cbReportProgressCommandLine.UseVisualStyleBackColor = true;
            // 
            // nudDefaultZ
            // 
            this.nudDefaultZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudDefaultZ.DecimalPlaces = 4;
            this.nudDefaultZ.Location = new System.Drawing.Point(307, 16);
            this.nudDefaultZ.Name = "nudDefaultZ";
            this.nudDefaultZ.Size = new System.Drawing.Size(81, 20);
            this.nudDefaultZ.TabIndex = 5;
            // 
            // ilTabs
            // 
            this.ilTabs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTabs.ImageStream")));
            this.ilTabs.TransparentColor = System.Drawing.Color.Transparent;
            this.ilTabs.Images.SetKeyName(0, "Element_Is_Unsupported.ico");
            this.ilTabs.Images.SetKeyName(1, "Model_OK.ico");
            this.ilTabs.Images.SetKeyName(2, "Event_Found.ico");
            // 
            // MxImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 629);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.statusStrip);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(870, 655);
            this.Name = "MxImportForm";
            this.Text = "MX Import";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MxImportForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MxImportForm_HelpRequested);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ctmModels.ResumeLayout(false);
            this.ctmElements.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpSelection.ResumeLayout(false);
            this.tpSelection.PerformLayout();
            this.scEvents.Panel1.ResumeLayout(false);
            this.scEvents.Panel2.ResumeLayout(false);
            this.scEvents.ResumeLayout(false);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tpOptions.ResumeLayout(false);
            this.gbProfileStyles.ResumeLayout(false);
            this.gbProfileStyles.PerformLayout();
            this.gbPointStyleOptions.ResumeLayout(false);
            this.gbPointStyleOptions.PerformLayout();
            this.gbDefaultFolders.ResumeLayout(false);
            this.gbDefaultFolders.PerformLayout();
            this.gbAlignmentStyles.ResumeLayout(false);
            this.gbAlignmentStyles.PerformLayout();
            this.gbAlignmentOptions.ResumeLayout(false);
            this.gbAlignmentOptions.PerformLayout();
            this.gbSites.ResumeLayout(false);
            this.gbSites.PerformLayout();
            this.gbXRecords.ResumeLayout(false);
            this.gbXRecords.PerformLayout();
            this.gbSurfaces.ResumeLayout(false);
            this.gbSurfaces.PerformLayout();
            this.gbLayers.ResumeLayout(false);
            this.gbLayers.PerformLayout();
            this.gbSurfaceCreation.ResumeLayout(false);
            this.gbSurfaceCreation.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultZ)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

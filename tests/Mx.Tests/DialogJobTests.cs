/*
 * Drives the model-file import dialog through its private controls and handlers, which are looked
 * up by name, and checks what the dialog lists, selects, saves and reports. Most tests run inside
 * AddIn.Run and build a model file with MxFileWriter. They open the file by queuing its path with
 * Expect and clicking the open handler, then click further handlers and compare list rows
 * flattened into strings. Queued answers supply the user's reply to each prompt the form raises,
 * so every Expect must come before the click that consumes it. Options persist under the current
 * user's registry key, which Reg reads back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Interop;
using Autodesk.Civil.Mx;
using Autodesk.CVE.Data.Mx;
using Microsoft.Win32;
using Xunit;
using Host = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Mx.Tests
{
    /// <summary>The import dialog's jobs and the rules they rest on.</summary>
    public class DialogJobTests
    {
        /// <summary>
        /// Every control lookup in these tests goes through this helper, using the name string
        /// given.
        /// </summary>
        static T C<T>(object form, string name) => AddIn.Control<T>(form, name);

        /// <summary>
        /// Expected messages come from the same resource keys the code uses. They are formatted
        /// with the invariant culture so that numeric arguments read the same on any machine.
        /// </summary>
        static string T(string key, params object[] args) => string.Format(CultureInfo.InvariantCulture, Localizer.GetString(key), args);

        /// <summary>
        /// Returns null when either the options key or the value is absent, because of the
        /// null-conditional call.
        /// </summary>
        static object Reg(string name) => Registry.CurrentUser.OpenSubKey(AddIn.OptionsKey)?.GetValue(name);

        /// <summary>The rows of a list, each as its first columns joined by '|'.</summary>
        static string Rows(ListView list, int columns = 1, int first = 0) =>
            string.Join("; ", list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(first).Take(columns).Select(s => s.Text))));

        /// <summary>
        /// The newest log entry is the list's last item. Linq's Last throws if the log is empty.
        /// </summary>
        static string LastEvent(MxImportForm form) => C<ListView>(form, "lvEvents").Items.Cast<ListViewItem>().Last().Text;

        /// <summary>
        /// The path is queued before the click because the open handler takes the queued answer as
        /// the file the user picked.
        /// </summary>
        static MxImportForm Open(AddIn addIn, string path)
        {
            MxImportForm form = addIn.OpenDialog();
            addIn.Expect(path);
            AddIn.Click(form, "tsbOpen_Click");
            return form;
        }

        /// <summary>
        /// Builds a file with the single model MAIN, lets the caller add its strings, and returns
        /// the path that addIn saved it under.
        /// </summary>
        static string Write(AddIn addIn, Action<MxFileWriter.Model> strings)
        {
            var w = new MxFileWriter();
            strings(w.AddModel("MAIN"));
            return addIn.Write(w);
        }

        /// <summary>
        /// P001 is a two-point string, the smallest selectable content, and several tests reuse it.
        /// </summary>
        static void P001(MxFileWriter.Model m) => m.AddString("P001", 703).Point(1000, 2000, 50).Point(1010, 2005, 51);

        /// <summary>
        /// These are the corners of the single triangle that every triangulation in this file uses.
        /// </summary>
        static readonly (double, double, double) A = (1000, 2000, 50), B = (1000, 2010, 51), D = (1010, 2000, 52);

        /// <summary>
        /// MAIN: a point string, a line string, one whose data lies past the end of the file (invalid),
        /// a visibility string (unsupported) and a triangulation; TIN: a triangulation model; VOID: no
        /// strings; WRECK: its string table chain points outside the file.
        /// </summary>
        static string Sample(AddIn addIn)
        {
            var w = new MxFileWriter();
            // The stamp gives MAIN's scan-log row a fixed time, which the listing test asserts.
            // TIN has no stamp and shows the zero time.
            MxFileWriter.Model main = w.AddModel("MAIN", stamp: 421011234);
            P001(main);
            main.AddString("M001", 703).Point(1000, 2000, 50).Point(1010, 2000, 51);
            main.AddString("M002", 703).Point(1000, 2000, 50);
            // V001 is listed with type None (10D), and the selection tests show it can never
            // become selected.
            main.AddString("V001", 177710, "VISI").Point(1000, 2000);
            main.AddTriangles("TX01").Triangle(A, B, D);
            // The true argument gives TIN a different model kind from MAIN, and the listing shows
            // its image index as 5 where MAIN's is 3.
            w.AddModel("TIN", true).AddTriangles("TX00").Triangle(A, B, D);
            w.AddModel("VOID");
            // WRECK gets one string so that it has a string table for the second patch below to
            // corrupt.
            w.AddModel("WRECK").AddString("M001", 703).Point(1, 2, 3);
            byte[] bytes = w.ToBytes();
            // M002's data record, then WRECK's first string-table record, past the end of the file.
            MxFileWriter.Put(bytes, (main.TableRecord - 1) * MxFileWriter.RecordSize + 2 * 40 + 32, 9999);
            MxFileWriter.Put(bytes, 3 * 40 + 32, 9999);
            string path = Path.Combine(addIn.Dir, "sample.fil");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void ModelFileImport_ListsTheDrawingsStylesLayersAndSites_OrPrintsTheInitialisationError()
        {
            AddIn.Run(addIn =>
            {
                addIn.Civil.SurfaceStyles.Add("Contours");
                addIn.Civil.SurfaceStyles.Add("mx surface");
                addIn.Civil.PointStyles.Add(new CivilStyle { Name = "Spot" });
                addIn.Civil.Sites.Add("Corridor");
                ((AcadDocument)Host.DocumentManager.MdiActiveDocument.GetAcadDocument()).Layers.Add("Roads");
                string lists = null;
                // The queued action is handed the shown form and copies each combo box's items
                // into lists before the command finishes.
                addIn.Expect((Action<MxImportForm>)(f => lists = string.Join(" / ", new[] { "cbSurfaceStyle", "cbPointStyle", "cbSites", "cbLayers" }
                    .Select(n => string.Join(",", C<ComboBox>(f, n).Items.Cast<object>())))));
                Commands.MxImport();
                Assert.Equal("Contours,MX Surface,Standard / <none>,Spot,Standard / Corridor,GENIO / 0,Roads", lists);

                // Without the host application no host object can be had.
                FieldInfo application = typeof(Host).GetField("<AcadApplication>k__BackingField", BindingFlags.Static | BindingFlags.NonPublic);
                object host = application.GetValue(null);
                application.SetValue(null, null);
                // A do-nothing form action is queued. Because the dialog never opens, the action
                // stays unconsumed, which is why PendingAnswers is 1 afterwards.
                addIn.Expect((Action<MxImportForm>)(f => { }));
                try
                {
                    Commands.MxImport();
                }
                finally
                {
                    application.SetValue(null, host);
                }
                // The command prints only the initialisation error and a newline.
                Assert.Equal(T("ErrFailedToInitializeGlobals") + "\n", addIn.Output.ToString());
                Assert.Equal(1, addIn.PendingAnswers);
            });
        }

        [Fact]
        public void OpeningAModelFile_ListsModelsStringsAndTheScanLog()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = Open(addIn, Sample(addIn));
                ListView models = C<ListView>(form, "lvModels");
                // Each model row is its columns joined by '|' plus '#' and its image index. MAIN's
                // 3, 1 and 1 line up with its three usable strings, the string whose data lies
                // past the file end, and the unsupported V001. VOID shows image 0 and the broken
                // WRECK shows image 1.
                Assert.Equal("MAIN|3|1|1 #3; TIN|1|0|0 #5; VOID|0|0|0 #0; WRECK|0|0|0 #1",
                    string.Join("; ", models.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + " #" + i.ImageIndex)));
                // Rows are sorted by name rather than by file order, with columns for name,
                // feature code and type. Only V001 has a code.
                Assert.Equal("M001||Feature (3D); M002||Feature (3D); P001||Point (3D); TX01||Triangulation (1 faces); V001|VISI|None (10D)", Rows(C<ListView>(form, "lvElements"), 3));
                string log = Rows(C<ListView>(form, "lvEvents"), 4);
                // Each model gets its own log row, with the stamp time in the fourth column.
                Assert.Contains("MAIN|||01/01/24 03:25:40", log);
                Assert.Contains("TIN|||01/01/24 00:00:00", log);
                // Scan errors are logged against a model, or against a model and string, and the
                // log closes with the errors-encountered summary.
                Assert.Contains(": MAIN M002: The string's data lies outside the file.", log);
                Assert.Contains(": WRECK: The string table chain points outside the file (record 9999).", log);
                Assert.EndsWith(T("SUIErrorsEncountered"), log);
                // Selecting the WRECK row copies its scan error into the status bar.
                models.Items[3].Selected = true;
                Assert.Equal("The string table chain points outside the file (record 9999).", C<ToolStripStatusLabel>(form, "statusLabel").Text);
                form.Close();
            });
        }

        [Theory]
        [InlineData(null, "ErrFileDoesNotExist")]
        [InlineData("not a model file", "ErrFileNotMX")]
        [InlineData("", "ErrNoModelsInFile")]
        public void OpeningAFileThatCannotBeScanned_SaysWhy(string content, string message)
        {
            AddIn.Run(addIn =>
            {
                string path = Path.Combine(addIn.Dir, "bad.fil");
                MxImportForm form;
                if (content == null)
                {
                    // The open dialog takes only existing files: a file gone before its scan.
                    form = addIn.OpenDialog();
                    ((ImportOptions)AddIn.Field(form, "importOptions")).FileName = path;
                    AddIn.Call(form, "StartFileScan");
                }
                else
                {
                    // An empty content value saves a writer with no models, so the file passes the
                    // format check but has nothing to list.
                    if (content.Length == 0)
                        new MxFileWriter().Save(path);
                    else
                        File.WriteAllText(path, content);
                    form = Open(addIn, path);
                }
                // Whichever check fails, the dialog ends with no models listed and import
                // disabled, while the open button stays usable for another attempt.
                Assert.Equal(T(message), LastEvent(form));
                Assert.Empty(C<ListView>(form, "lvModels").Items);
                Assert.False(C<Button>(form, "btnImport").Enabled);
                Assert.True(C<ToolStrip>(form, "toolStrip").Items["tsbOpen"].Enabled);
                form.Close();
            });
        }

        /// <summary>
        /// Each model with a selection: "+" when the model is selected, then its selected strings; "!"
        /// marks a model icon or a string check box that disagrees with the selection. Mono's list view
        /// ignores ItemCheck's NewValue, so the refused box of an invalid or unsupported string stays
        /// checked there; what counts for it is that it is not selected.
        /// </summary>
        static string Selection(MxImportForm form)
        {
            // The reader's model collection is reached through a private field, so the check reads
            // the selection state itself rather than the list views.
            MxModelCollection data = ((MxReader)AddIn.Field(form, "reader")).Data;
            // A string is reported when it is selected, or when its box is checked while it is
            // valid and supported. A box that Mono leaves checked on an invalid string is
            // therefore not reported. Image indices 4 and 6 count as the selected model icons. For
            // example, "MAIN+:P001" means MAIN is selected and P001 is its only selected string.
            return string.Join(" ", Enumerable.Range(0, data.ModelCount).Select(i => data[i]).Select(m => new
            {
                m,
                strings = string.Join(",", Enumerable.Range(0, m.ElementCount).Select(j => m[j]).Where(e => e.IsSelected || e.ListItem.Checked && e.IsValid && e.IsSupported)
                    .Select(e => e.Name + (e.IsSelected != e.ListItem.Checked ? "!" : "")))
            }).Where(x => x.m.IsSelected || x.strings.Length > 0).Select(x => x.m.Name + (x.m.IsSelected ? "+" : "")
                + ((x.m.ListItem.ImageIndex == 4 || x.m.ListItem.ImageIndex == 6) != x.m.IsSelected ? "!" : "") + ":" + x.strings));
        }

        [Fact]
        public void SelectingStrings_ByCheckBoxModelMenusTypeAndMask()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = Open(addIn, Sample(addIn));
                ListView strings = C<ListView>(form, "lvElements");
                void Check(bool on, params string[] names)
                {
                    foreach (ListViewItem item in strings.Items)
                        if (names.Contains(item.Text))
                            item.Checked = on;
                }
                void Step(string expected, params string[] handlers)
                {
                    foreach (string handler in handlers)
                        AddIn.Click(form, handler);
                    Assert.Equal(expected, Selection(form));
                }
                // Checking P001, M002 and V001 selects only P001, and with it MAIN. The other two
                // are invalid or unsupported.
                Check(true, "P001", "M002", "V001");
                Step("MAIN+:P001");
                // Unchecking the last selected string also deselects its model.
                Check(false, "P001");
                Step("");
                // Double-clicking a model toggles both the model and all its usable strings. M002
                // and V001 stay out.
                Step("MAIN+:P001,M001,TX01", "lvModels_DoubleClick");
                Step("", "lvModels_DoubleClick");
                // Select-all also takes in TIN. VOID and WRECK have no usable strings, so they are
                // not listed.
                Step("MAIN+:P001,M001,TX01 TIN+:TX00", "miSelectAllModels_Click");
                Step("", "miDeselectAllModels_Click");
                Step("MAIN+:P001,M001,TX01", "miSelectAllStringsInModel_Click");
                Step("", "miDeselectAllStringsInModel_Click");
                Step("MAIN+:P001,M001,TX01", "miSelectAllElements_Click");
                Step("", "miDeselectAllElements_Click");
                ToolStripComboBox scope = C<ToolStripComboBox>(form, "tscbSelection");
                // The scope box decides the reach of type and mask selection. Index 0 limits it to
                // MAIN in this test, and index 1 spans every model.
                C<ToolStripComboBox>(form, "tscbElementType").SelectedItem = MxElementType.Triangulation;
                Step("MAIN+:TX01", "tsbSelectElementsByType_Click");
                scope.SelectedIndex = 1;
                Step("MAIN+:TX01 TIN+:TX00", "tsbSelectElementsByType_Click");
                Step("", "tsbDeselectElementsByType_Click");
                // In a mask, '#' matches one digit and '?' matches one character, as the
                // RegexFromMask cases show, so TX#? matches both TX01 and TX00.
                C<ToolStripTextBox>(form, "tstbElementMask").Text = "TX#?";
                scope.SelectedIndex = 0;
                Step("MAIN+:TX01", "tsbSelectElementsByMask_Click");
                scope.SelectedIndex = 1;
                Step("MAIN+:TX01 TIN+:TX00", "tsbSelectElementsByMask_Click");
                // Deselecting by mask in scope 0 clears only MAIN's TX01 and leaves TIN's TX00, so
                // only TIN remains. Scope 1 then clears TX00 as well.
                scope.SelectedIndex = 0;
                Step("TIN+:TX00", "tsbDeselectElementsByMask_Click");
                scope.SelectedIndex = 1;
                Step("", "tsbDeselectElementsByMask_Click");
                form.Close();
            });
        }

        [Fact]
        public void HidingInvalidModelsAndStrings_AndSortingBothLists()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = Open(addIn, Sample(addIn));
                ListView models = C<ListView>(form, "lvModels"), strings = C<ListView>(form, "lvElements");
                // Each hide button toggles. The first press hides VOID and WRECK, and also the
                // invalid M002 and the unsupported V001. The second press shows them again.
                AddIn.Click(form, "tsbHideBadModels_Click");
                AddIn.Click(form, "tsbHideBadElements_Click");
                Assert.Equal("MAIN; TIN", Rows(models));
                Assert.Equal("M001; P001; TX01", Rows(strings));
                // Selecting TIN and then MAIN again brings back MAIN's filtered strings, which
                // shows that the hide filter survives a change of model.
                models.Items[1].Selected = true;
                models.Items[0].Selected = true;
                Assert.Equal("M001; P001; TX01", Rows(strings));
                AddIn.Click(form, "tsbHideBadModels_Click");
                AddIn.Click(form, "tsbHideBadElements_Click");
                Assert.Equal("MAIN; TIN; VOID; WRECK", Rows(models));
                Assert.Equal("M001; M002; P001; TX01; V001", Rows(strings));

                // Clicking a header sorts by that column and clicking it again reverses the order.
                // Models column 1 sorts numerically, giving 0, 0, 1, 3 and then 3, 1, 0, 0.
                AddIn.Call(form, "lvModels_ColumnClick", models, new ColumnClickEventArgs(1));
                Assert.Equal("0; 0; 1; 3", Rows(models, 1, 1));
                AddIn.Call(form, "lvModels_ColumnClick", models, new ColumnClickEventArgs(1));
                Assert.Equal("3; 1; 0; 0", Rows(models, 1, 1));
                // The type column sorts as text, so Feature comes before None, Point and
                // Triangulation.
                AddIn.Call(form, "lvElements_ColumnClick", strings, new ColumnClickEventArgs(2));
                Assert.Equal("Feature (3D); Feature (3D); None (10D); Point (3D); Triangulation (1 faces)", Rows(strings, 1, 2));
                AddIn.Call(form, "lvElements_ColumnClick", strings, new ColumnClickEventArgs(2));
                Assert.Equal("Triangulation (1 faces); Point (3D); None (10D); Feature (3D); Feature (3D)", Rows(strings, 1, 2));
                form.Close();
            });
        }

        [Theory]
        [InlineData("rbLayersPreModelPost", "tbLayerPrefix tbLayerPostfix")]
        [InlineData("rbLayersAssign", "cbLayers")]
        [InlineData("rbLayersFromLabels", "lblLayerLabelMaskFile lvLayerMasks btnLayersLoad btnLayersEdit")]
        [InlineData("rbSitesPreModelPost", "tbSitePrefix tbSitePostfix")]
        [InlineData("rbSitesAssign", "cbSites")]
        [InlineData("rbSitesSiteless", "")]
        public void EachLayerAndSiteMode_EnablesItsControls(string mode, string enabled)
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = addIn.OpenDialog();
                // The mode name tells which group is under test, layers or sites, and so which
                // radios and controls to use.
                bool layers = mode.StartsWith("rbLayers");
                string[] radios = layers ? new[] { "rbLayersPreModelPost", "rbLayersAssign", "rbLayersFromLabels" } : new[] { "rbSitesPreModelPost", "rbSitesAssign", "rbSitesSiteless" };
                string[] controls = layers ? new[] { "tbLayerPrefix", "tbLayerPostfix", "cbLayers", "lblLayerLabelMaskFile", "lvLayerMasks", "btnLayersLoad", "btnLayersEdit" }
                    : new[] { "tbSitePrefix", "tbSitePostfix", "cbSites" };
                // The other radios are checked first and the mode under test last, so the final
                // state cannot be a default left over from when the dialog opened.
                foreach (string radio in radios.Where(r => r != mode).Append(mode))
                    C<RadioButton>(form, radio).Checked = true;
                // Only the checked mode's controls are enabled. Siteless enables none of the site
                // controls, so the expected string is empty.
                Assert.Equal(enabled, string.Join(" ", controls.Where(c => C<Control>(form, c).Enabled)));
                form.Close();
            });
        }

        /// <summary>
        /// Moves one option of each control kind away from its default. Options reads back the same
        /// controls.
        /// </summary>
        static void Change(MxImportForm f)
        {
            C<TextBox>(f, "tbLayerPrefix").Text = "L-";
            C<RadioButton>(f, "rbLayersAssign").Checked = true;
            C<RadioButton>(f, "rbSitesSiteless").Checked = true;
            C<NumericUpDown>(f, "nudDefaultZ").Value = 12.5m;
            C<CheckBox>(f, "cbReportProgressCommandLine").Checked = true;
            C<ComboBox>(f, "cbAlignmentSpiralType").SelectedItem = "Bloss";
            C<RadioButton>(f, "rbSurfacesFromPointFiles").Checked = true;
        }

        /// <summary>
        /// The last value, whether cbLayers is enabled, follows from the layers mode, so it checks
        /// that the radio's side effect is restored too.
        /// </summary>
        static string Options(MxImportForm f) => string.Join(",", C<TextBox>(f, "tbLayerPrefix").Text, C<RadioButton>(f, "rbLayersAssign").Checked,
            C<RadioButton>(f, "rbSitesSiteless").Checked, C<NumericUpDown>(f, "nudDefaultZ").Value, C<CheckBox>(f, "cbReportProgressCommandLine").Checked,
            C<ComboBox>(f, "cbAlignmentSpiralType").Text, C<RadioButton>(f, "rbSurfacesFromPointFiles").Checked, C<Control>(f, "cbLayers").Enabled);

        [Fact]
        public void Reset_RestoresAndSavesTheDefaults()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = addIn.OpenDialog();
                string defaults = Options(form);
                Change(form);
                Assert.NotEqual(defaults, Options(form));
                // The reset asks for confirmation first. The queued Yes agrees, and the question
                // text is recorded in Messages.
                addIn.Expect(DialogResult.Yes);
                AddIn.Click(form, "btnReset_Click");
                Assert.Equal(T("AskResetOptionsToDefaults"), addIn.Messages.Single());
                Assert.Equal(defaults, Options(form));
                // The reset also writes the defaults out, so the registry prefix is back to "GENIO
                // [" before the dialog closes.
                Assert.Equal("GENIO [", Reg("LayerPrefix"));
                form.Close();
            });
        }

        [Fact]
        public void PointFileFolderAndMaskTable_AreChosenThroughTheirDialogs()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = addIn.OpenDialog();
                ListView masks = C<ListView>(form, "lvLayerMasks");
                // Before any table is loaded, the mask list holds three default rows of mask,
                // layer and colour.
                Assert.Equal("P*|MX POINTS|3; *TXT|MX TEXT|2; M###|MX STRINGS|1", Rows(masks, 3));
                Assert.Equal(addIn.Dir, Gio.OptionsImport.PointFilesPath);
                string folder = Directory.CreateDirectory(Path.Combine(addIn.Dir, "pts")).FullName, table = Path.Combine(addIn.Dir, "my.tbl");
                // The ';' line is a comment, and a row with no colour leaves the colour column
                // empty.
                File.WriteAllText(table, "; mine\nB*,BANKS,5\nM###,ROADS\n");
                // Two answers are queued in the order the clicks consume them: the folder first,
                // then the table file.
                addIn.Expect(folder, table);
                AddIn.Click(form, "btnSetPointFileFolder_Click");
                AddIn.Click(form, "btnLayersLoad_Click");
                Assert.EndsWith("pts", C<Label>(form, "lblPointFilesFolder").Text);
                Assert.Equal(folder, Gio.OptionsImport.PointFilesPath);
                Assert.EndsWith("my.tbl", C<Label>(form, "lblLayerLabelMaskFile").Text);
                Assert.Equal("B*|BANKS|5; M###|ROADS|", Rows(masks, 3));
                form.Close();
            });
        }

        [Theory]
        [InlineData("table, layers from labels", "AskLayerMaskFileNotExists")]
        [InlineData("table", "SUIWarningImporterMissingTableFile")]
        [InlineData("layer", "AskLayerNameEmpty")]
        [InlineData("site", "AskSiteNameEmpty")]
        [InlineData("folder", "AskPointFileFolderNotExists")]
        public void Import_FirstChecksTheOptions(string missing, string message)
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = Open(addIn, Write(addIn, P001));
                AddIn.Click(form, "miSelectAllModels_Click");
                string gone = Path.Combine(addIn.Dir, "gone");
                // A table is loaded and then deleted, so the form keeps a path to nothing. With
                // layers-from-labels on, the import asks about the missing mask file. With it off,
                // the import only warns about the table.
                if (missing.StartsWith("table"))
                {
                    File.WriteAllText(gone, "P*,PTS\n");
                    addIn.Expect(gone);
                    AddIn.Click(form, "btnLayersLoad_Click");
                    File.Delete(gone);
                    C<RadioButton>(form, "rbLayersFromLabels").Checked = missing != "table";
                }
                if (missing == "layer")
                {
                    C<RadioButton>(form, "rbLayersAssign").Checked = true;
                    C<ComboBox>(form, "cbLayers").Text = "";
                }
                if (missing == "site")
                {
                    C<RadioButton>(form, "rbSitesAssign").Checked = true;
                    C<ComboBox>(form, "cbSites").Text = "";
                }
                // A folder is chosen and then removed, so the point-file surface mode fails its
                // folder check.
                if (missing == "folder")
                {
                    addIn.Expect(Directory.CreateDirectory(gone).FullName);
                    AddIn.Click(form, "btnSetPointFileFolder_Click");
                    Directory.Delete(gone);
                    C<RadioButton>(form, "rbSurfacesFromPointFiles").Checked = true;
                }
                // The queued No declines the question and the import stops. The single message,
                // the unchanged tab count and the absence of points show that nothing went ahead.
                addIn.Expect(DialogResult.No);
                AddIn.Click(form, "btnImport_Click");
                Assert.Equal(T(message), addIn.Messages.Single());
                Assert.Equal(2, C<TabControl>(form, "tcMain").TabPages.Count);
                Assert.Empty(addIn.Civil.Points);
                form.Close();
            });
        }

        [Fact]
        public void Options_AreSavedOnImport_AndRestoredWhenTheDialogNextOpens()
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = Open(addIn, Write(addIn, P001));
                Change(form);
                string chosen = Options(form);
                // OK acknowledges the none-selected message. No models were selected, so nothing
                // imports, yet the options have already been written to the registry.
                addIn.Expect(DialogResult.OK);
                AddIn.Click(form, "btnImport_Click");
                Assert.Equal(T("ErrSelectionErrorNoneSelected"), addIn.Messages.Single());
                Assert.Equal("L-", Reg("LayerPrefix"));
                Assert.Equal(addIn.Dir, Reg("MXPath"));
                form.Close();
                // MxPath is cleared so that its value after reopening can only come from the saved
                // options.
                Gio.MxPath = string.Empty;
                MxImportForm next = addIn.OpenDialog();
                Assert.Equal(chosen, Options(next));
                Assert.Equal(addIn.Dir, Gio.MxPath);
                next.Close();
            });
        }

        [Theory]
        [InlineData("clean", "SUIImportComplete")]
        [InlineData("error", "SUIErrorsDuringRead")]
        [InlineData("skip", "SUINotAllElementsImported")]
        public void TheImportLog_EndsWithItsSummary(string kind, string summary)
        {
            AddIn.Run(addIn =>
            {
                // In the error case the only triangle names an adjoining triangle 5 that does not
                // exist, so the read logs an error. The other cases import P001.
                string file = Write(addIn, kind == "error" ? m => m.AddTriangles("TX00").Triangle(A, B, D, adjacent: new[] { 5, 0, 0 }) : (Action<MxFileWriter.Model>)P001);
                MxImportForm form = Open(addIn, file);
                // Only the clean case reports progress on the command line, which adds one line
                // before the finished message.
                C<CheckBox>(form, "cbReportProgressCommandLine").Checked = kind == "clean";
                AddIn.Click(form, "miSelectAllModels_Click");
                // With BuildGeometry off, the skip case leaves strings unimported. The finally
                // block restores the shared flag for later tests.
                Gio.BuildGeometry = kind != "skip";
                try
                {
                    AddIn.Click(form, "btnImport_Click");
                }
                finally
                {
                    Gio.BuildGeometry = true;
                }
                // Every summary is formatted with the arguments 0 and 1.
                Assert.Equal(T(summary, 0, 1), LastEvent(form));
                if (kind == "error")
                    Assert.Contains(": MAIN TX00: Triangle 1 names adjoining triangle 5, which does not exist.", Rows(C<ListView>(form, "lvEvents")));
                string progress = kind == "clean" ? T("MSGMXImportCommandline", "MAIN", "P001", "Point") + "\n" : "";
                Assert.Equal(progress + "\n" + T("MSGMXImportFinished", file) + "\n", addIn.Output.ToString());
                // Once an import has run, the cancel button's text changes to Close.
                Assert.Equal("Close", C<Button>(form, "btnCancel").Text);
                form.Close();
            });
        }

        [Theory]
        [InlineData(MxErrorReason.ModelReader, "The model file reader failed; see the inner exception below.\n")]
        [InlineData(MxErrorReason.DataModel, "Model : MAIN\nIV : True\nEC : \nST : OkMixed\nSC : 5\nIS : 1\nUS : 1\nVS : 3\n")]
        [InlineData(MxErrorReason.DataElement, "String : P001\nET : Point\nEC : \nIS : True\nIV : True\nOF : ")]
        public void ExceptionDetails_ShowWhatTheReasonAdds(MxErrorReason reason, string details)
        {
            AddIn.Run(addIn =>
            {
                // The sample is read without the dialog. Model 0 is MAIN and its string 0 is P001,
                // and both are passed to the exception as context.
                var reader = new MxReader { FileName = Sample(addIn) };
                reader.ReadContent();
                var ex = new MxException("Bad data.", reason, reader.Data[0], reader.Data[0][0]);
                using (var form = new MxExceptionForm(ex))
                {
                    Assert.Equal(reason + "/Bad data.", C<Label>(form, "labelSource").Text + "/" + C<Label>(form, "labelMessage").Text);
                    string text = C<RichTextBox>(form, "rtbDetails").Text;
                    // The details begin with a header naming the reason, followed by the lines
                    // that reason adds, and end with the exception's own text.
                    Assert.StartsWith("--- " + reason + " Exception ---\n\n" + details, text);
                    Assert.EndsWith("\n--- Exception Data ---\n\n" + ex, text);
                }
            });
        }

        [Fact]
        public void ExceptionDetails_OfAnotherException_ShowItsSourceMessageAndTrace()
        {
            AddIn.Run(addIn =>
            {
                // Record.Exception catches a genuinely thrown exception, so it carries a source
                // and a stack trace. The form shows a non-Mx exception's source, message and full
                // text.
                Exception ex = Record.Exception((Action)(() => throw new InvalidOperationException("Broken.")));
                using (var form = new MxExceptionForm(ex))
                    Assert.Equal(ex.Source + "/Broken./" + ex, C<Label>(form, "labelSource").Text + "/" + C<Label>(form, "labelMessage").Text + "/" + C<RichTextBox>(form, "rtbDetails").Text);
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void HelpButtonAndF1_SayTheHelpFileCannotBeFound(bool f1)
        {
            AddIn.Run(addIn =>
            {
                MxImportForm form = addIn.OpenDialog();
                addIn.Expect(DialogResult.OK);
                // F1 arrives through OnHelpRequested, which marks the event handled. The button
                // path never sees these args, so Handled stays false there.
                var help = new HelpEventArgs(default(System.Drawing.Point));
                if (f1)
                    AddIn.Call(form, "OnHelpRequested", help);
                else
                    AddIn.Click(form, "btnHelp_Click");
                // Both paths report the folder of the add-in assembly when the help file cannot be
                // found.
                Assert.Equal(T("ErrFileCannotFind", Path.GetDirectoryName(typeof(MxImportForm).Assembly.Location)), addIn.Messages.Single());
                Assert.Equal(f1, help.Handled);
                form.Close();
            });
        }

        [Fact]
        public void ClosingTheDialog_SavesTheOptionsAndZoomsToTheDrawingsExtents()
        {
            AddIn.Run(addIn =>
            {
                // Two points at (1, 2, 3) and (7, 8, 9) set the extents that the zoom must match
                // after the dialog closes.
                addIn.Civil.Points.AddMultiple(2, new double[] { 1, 2, 3, 7, 8, 9 }, out _);
                // The form action only changes the site prefix. Closing the dialog without an
                // import must still save it.
                addIn.Expect((Action<MxImportForm>)(f => C<TextBox>(f, "tbSitePrefix").Text = "S-"));
                Commands.MxImport();
                var drawing = (AcadDocumentClass)Host.DocumentManager.MdiActiveDocument.GetAcadDocument();
                Assert.Equal(new double[] { 1, 2, 3, 7, 8, 9 }, drawing.ZoomedMin.Concat(drawing.ZoomedMax));
                Assert.Equal("S-", Reg("SitePrefix"));
            });
        }

        [Theory]
        [InlineData("M###", "M001", true)]
        [InlineData("M###", "M0A1", false)]
        [InlineData("M?01", "MX01", true)]
        [InlineData("M?01", "M01", false)]
        [InlineData("B*", "B", true)]
        [InlineData("B*", "AB01", false)]
        [InlineData("BK01", "BK01", true)]
        [InlineData("BK0", "BK01", false)]
        public void RegexFromMask_MatchesWholeNames(string mask, string name, bool matches)
        {
            // RegexFromMask is private and static, so it is reached by reflection. The cases show
            // a match must cover the whole name: '#' is one digit, '?' is one character and '*' is
            // any run, so BK0 rejects BK01.
            var regex = (Regex)typeof(MxImportForm).GetMethod("RegexFromMask", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { mask });
            Assert.Equal(matches, regex.IsMatch(name));
        }

        [Theory]
        [InlineData(@"C:\a.fil", @"c:\A.FIL", false)]
        [InlineData(@"C:\a.fil", @"C:\b.fil", true)]
        public void RequiresScan_OnlyForAnotherFile(string file, string other, bool rescan)
        {
            // Only the file name decides. Names that differ only in case need no rescan, and the
            // differing layer prefixes show that other options are ignored.
            Assert.Equal(rescan, new ImportOptions { FileName = file, LayerPrefix = "A" }.RequiresScan(new ImportOptions { FileName = other, LayerPrefix = "B" }));
        }
    }
}

/*
 * Runs whole imports of one generated model file through the dialog and checks what lands in the
 * drawing: cogo points, 3D polylines, MText, surfaces, alignments and layers. Sample writes three
 * models. Import saves the file, lets a test adjust options on the opened form, selects all models
 * and imports, then requires the log to report completion with every queued answer used. Results
 * are read back from the working database and addIn.Civil. Tag reads the MXGENIO1 xrecord on
 * imported objects that have one. The last tests call the layer matcher and the arc midpoint
 * routine directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.Mx;
using Xunit;
using Acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Mx.Tests
{
    /// <summary>The import jobs, driven through the dialog as a user would and checked in the drawing.</summary>
    public class ImportJobTests
    {
        /// <summary>
        /// MY ROAD: points P001, M001 with a discontinuity, closed M002, texts *TXT; GROUND: triangulation
        /// TX00, one side linked to M001; ALIGN: G001 line, arc, line with a profile, G002 a line and a spiral.
        /// </summary>
        static MxFileWriter Sample(string spiral)
        {
            var w = new MxFileWriter();
            var road = w.AddModel("MY ROAD");
            road.AddString("P001", 703, "SURV").Point(1000, 2000, 50).Point(1010, 2000, 51);
            // The extra last arguments on the second and fourth points mark M001's discontinuity.
            // The import keeps 1000 to 1010 and 1030 to 1040 as two polylines, and the segment
            // through 1020 is dropped.
            road.AddString("M001", 703).Point(1000, 2000, 50).Point(1010, 2000, 51, 1).Point(1020, 2000, 52).Point(1030, 2000, 53, 2).Point(1040, 2000, 54);
            // M002 ends on its first point, so it is drawn as a closed polyline of three vertices.
            road.AddString("M002", 703).Point(1000, 2100, 50).Point(1010, 2100, 51).Point(1010, 2110, 52).Point(1000, 2100, 50);
            // Each text is x, y, height and bearing, followed by its contents. The negative height
            // comes back as 1.5, and bearings pi/4 and 0 become rotations of 45 and 90 degrees.
            road.AddText("*TXT", (1005, 2005, 2.5, Math.PI / 4, "HELLO"), (1020, 2020, -1.5, 0, "NEG"));
            var tin = w.AddModel("GROUND", true).AddTriangles("TX00");
            // The first side of the first triangle is linked to M001. TriangulationFromBreaklines
            // expects that side as a tagged breakline polyline.
            tin.Triangle((1000, 2000, 50), (1000, 2010, 51), (1010, 2000, 52), links: new[] { "M001", null, null });
            tin.Triangle((1000, 2010, 51), (1010, 2010, 53), (1010, 2000, 52));
            var align = w.AddModel("ALIGN");
            // G001 runs east from (1000, 2000) to chainage 100, turns on an arc of radius 100 to
            // head south at (1200, 1900), and ends at (1200, 1800). Its vertical entries give a
            // tangent, parabola, tangent profile.
            align.AddGeometry("G001").Geometry(1000, 2000, 10, 0, Math.PI / 2, 999999.9, 0, "LINE", "TANGENT")
                .Geometry(1100, 2000, 11, 100, Math.PI / 2, 100, 2.5, "ARC", "PARABOLA")
                .Geometry(1200, 1900, 12, 100 + Math.PI * 50, Math.PI, 999999.9, 0, "LINE", "TANGENT")
                .Geometry(1200, 1800, 13, 200 + Math.PI * 50, Math.PI, 999999.9, 0, "", "");
            // G002's second element takes its type from the spiral argument, which SpiralType
            // varies. Its length is the chainage gap from 100 to 150, which is 50.
            align.AddGeometry("G002").Geometry(2000, 2000, 0, 0, Math.PI / 2, 999999.9, 0, "LINE", "")
                .Geometry(2100, 2000, 0, 100, Math.PI / 2, 999999.9, 0, spiral, "")
                .Geometry(2149.92, 1996.88, 0, 150, Math.PI / 2 + 0.125, 200, 0, "", "");
            return w;
        }

        /// <summary>Lets set choose options, opens the sample, imports every string and closes the dialog.</summary>
        static void Import(AddIn addIn, Action<MxImportForm> set = null, string spiral = "SPIRAL")
        {
            string file = addIn.Write(Sample(spiral));
            MxImportForm form = addIn.OpenDialog();
            // Options are set before the file is opened and before any selection.
            set?.Invoke(form);
            addIn.Expect(file);
            AddIn.Click(form, "tsbOpen_Click");
            AddIn.Click(form, "miSelectAllModels_Click");
            AddIn.Click(form, "btnImport_Click");
            // The log text is captured before the form is closed.
            var log = AddIn.Control<ListView>(form, "lvEvents").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            form.Close();
            Assert.Contains("Import complete.", log);
            Assert.Equal(0, addIn.PendingAnswers);
        }

        /// <summary>
        /// box is null for modes that have no text control, such as siteless.
        /// </summary>
        static void Choose(MxImportForm form, string radio, string box, string text)
        {
            AddIn.Control<RadioButton>(form, radio).Checked = true;
            if (box != null)
                AddIn.Control<Control>(form, box).Text = text;
        }

        /// <summary>
        /// Returns every object of type T in the working database, in the order the database yields
        /// them.
        /// </summary>
        static IEnumerable<T> Drawing<T>() => HostApplicationServices.WorkingDatabase.Objects.OfType<T>();

        /// <summary>The object's MXGENIO1 values; null when it has none.</summary>
        static string[] Tag(DBObject obj)
        {
            if (obj.ExtensionDictionary.IsNull)
                return null;
            using (Transaction t = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                var dictionary = (DBDictionary)t.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);
                // Every data value is cast to string, so the tag holds text only.
                return ((Xrecord)t.GetObject(dictionary.GetAt("MXGENIO1"), OpenMode.ForRead)).Data.Select(v => (string)v.Value).ToArray();
            }
        }

        /// <summary>
        /// A tag starts with today's date in invariant short form and the source path, expected as
        /// model.fil in the test folder. The model, string, type and code or link values follow.
        /// </summary>
        static string[] Tagged(AddIn addIn, params string[] values) =>
            new[] { DateTime.Now.ToString("d", CultureInfo.InvariantCulture), Path.Combine(addIn.Dir, "model.fil") }.Concat(values).ToArray();

        static Point3d P(double x, double y, double z = 0) => new Point3d(x, y, z);

        [Theory]
        [InlineData(true, "Standard", true)]
        [InlineData(false, null, false)]
        public void PointStringsBecomeCogoPoints(bool xrecords, string style, bool afterDeletedPoint) => AddIn.Run(addIn =>
        {
            CivilPoints points = addIn.Civil.Points;
            if (afterDeletedPoint)
            {
                // The drawing holds points 1 and 3, so the new points are numbered 4 and 5.
                ((AeccPoints)points).AddMultiple(3, new double[9], out _);
                points.RemoveAt(1);
            }
            Import(addIn, form =>
            {
                // Each point keeps the description format '$1', while its description carries the
                // model, the string and an index.
                AddIn.Control<TextBox>(form, "tbFormatDescription").Text = "$1";
                AddIn.Control<CheckBox>(form, "cbAddXRecordsToPoints").Checked = xrecords;
                if (style != null)
                    AddIn.Control<ComboBox>(form, "cbPointStyle").SelectedItem = AddIn.Control<ComboBox>(form, "cbPointLabelStyle").SelectedItem = style;
            });
            // The two older points must be untouched: they have no description and no tag.
            Assert.All(points.Take(afterDeletedPoint ? 2 : 0), p => Assert.Null(p.Description ?? Tag(p)?[3]));
            var added = points.Skip(afterDeletedPoint ? 2 : 0).ToList();
            Assert.Equal(new[] { P(1000, 2000, 50), P(1010, 2000, 51) }, added.Select(p => p.Location));
            // Descriptions put an underscore in place of the model name's space and number points
            // from 1 within the string.
            Assert.Equal(new[] { "MY_ROAD P001 1", "MY_ROAD P001 2" }, added.Select(p => p.Description));
            Assert.All(added, p =>
            {
                Assert.Equal("GENIO [MY ROAD]", p.Layer);
                Assert.Equal("$1", p.DescriptionFormat);
                Assert.Equal(style, p.Style?.Name);
                Assert.Equal(style, p.LabelStyle?.Name);
                // After the date and path, the tag holds the model, the string, the type and the
                // feature code.
                Assert.Equal(xrecords ? Tagged(addIn, "MY ROAD", "P001", "Point", "SURV") : null, Tag(p));
            });
        });

        [Fact]
        public void LineStringsBecome3dPolylines() => AddIn.Run(addIn =>
        {
            Import(addIn);
            // M001 becomes two open polylines, split at its discontinuity.
            var runs = Drawing<Polyline3d>().Where(p => Tag(p)?[3] == "M001").ToList();
            Assert.Equal(new[] { P(1000, 2000, 50), P(1010, 2000, 51) }, runs[0].Vertices);
            Assert.Equal(new[] { P(1030, 2000, 53), P(1040, 2000, 54) }, runs[1].Vertices);
            Assert.Equal(2, runs.Count(p => !p.Closed));
            // Closed M002 is stored without its repeated end vertex.
            Polyline3d closed = Drawing<Polyline3d>().Single(p => Tag(p)?[3] == "M002");
            Assert.True(closed.Closed);
            Assert.Equal(new[] { P(1000, 2100, 50), P(1010, 2100, 51), P(1010, 2110, 52) }, closed.Vertices);
        });

        [Fact]
        public void TextStringsBecomeMText() => AddIn.Run(addIn =>
        {
            Import(addIn);
            var texts = Drawing<MText>().ToList();
            Assert.Equal(new[] { "HELLO", "NEG" }, texts.Select(t => t.Contents));
            Assert.Equal(new[] { P(1005, 2005), P(1020, 2020) }, texts.Select(t => t.Location));
            // The negative text height comes back positive.
            Assert.Equal(new[] { 2.5, 1.5 }, texts.Select(t => t.TextHeight));
            // Bearings are clockwise from north, rotations counter-clockwise from east.
            Assert.Equal(new[] { 45.0, 90.0 }, texts.Select(t => Math.Round(t.Rotation * 180 / Math.PI % 360, 6)));
            Assert.All(texts, t => Assert.Equal("GENIO [MY ROAD]", t.Layer));
        });

        [Fact]
        public void TriangulationFromPointFile() => AddIn.Run(addIn =>
        {
            string folder = Directory.CreateDirectory(Path.Combine(addIn.Dir, "points")).FullName;
            Import(addIn, form =>
            {
                AddIn.Control<RadioButton>(form, "rbSurfacesFromPointFiles").Checked = true;
                addIn.Expect(folder);
                AddIn.Click(form, "btnSetPointFileFolder_Click");
            });
            // Each point-file row is a zero-based index followed by x, y and z. The
            // triangulation's six corners collapse to these four distinct vertices.
            var penz = new[] { new double[] { 0, 1000, 2000, 50 }, new double[] { 1, 1000, 2010, 51 }, new double[] { 2, 1010, 2000, 52 }, new double[] { 3, 1010, 2010, 53 } };
            // The file name is built from the drawing name, the model and the string in brackets.
            string file = Path.Combine(folder, Path.GetFileNameWithoutExtension(Gio.AcadDoc.Name) + " GROUND[TX00].txt");
            Assert.Equal(penz.Select(p => string.Join(" ", p)), File.ReadAllLines(file));
            CivilSurface surface = addIn.Civil.Surfaces.Single();
            Assert.Equal(penz, surface.FilePoints);
            // A surface built from a point file has no breaklines and is built.
            Assert.Empty(surface.BreaklineVertices);
            Assert.True(surface.Built);
        });

        [Theory]
        [InlineData("rbSurfacesPrefixModelName", null, "GROUND [TX00]")]
        [InlineData("rbSurfacesPostfixUniqueNumber", "Standard", "TX00_0002")]
        [InlineData("rbSurfacesPrefixAndPostfix", null, "GROUND [TX00]_0001")]
        public void TriangulationFromBreaklines(string naming, string style, string name) => AddIn.Run(addIn =>
        {
            // An existing surface named tx00_0001 pushes the unique postfix past it to 0002,
            // despite the difference in case. The combined naming still gets _0001 because its
            // base name differs.
            addIn.Civil.Surfaces.Add(new CivilSurface { Name = "tx00_0001" });
            Import(addIn, form =>
            {
                AddIn.Control<RadioButton>(form, naming).Checked = true;
                if (style != null)
                    AddIn.Control<ComboBox>(form, "cbSurfaceStyle").SelectedItem = style;
            });
            CivilSurface surface = addIn.Civil.Surfaces.Last();
            Assert.Equal(name, surface.Name);
            Assert.Equal("GENIO [GROUND]", surface.Layer);
            Assert.Equal(Tagged(addIn, "GROUND", "TX00", "Triangulation", ""), Tag(surface));
            Assert.True(surface.Built);
            Assert.Empty(surface.FilePoints);
            // The linked side's polyline is one of the breakline vertex lists.
            Assert.Equal(5, surface.BreaklineVertices.Count);
            Polyline3d linked = Drawing<Polyline3d>().Single(p => Tag(p)?.ElementAtOrDefault(6) == "M001");
            Assert.Equal(new[] { P(1000, 2000, 50), P(1000, 2010, 51) }, linked.Vertices);
            Assert.Contains(surface.BreaklineVertices, v => v.SequenceEqual(linked.Vertices));
            // With no style chosen, the import creates MX Surface and uses it, with triangles
            // visible and the boundary hidden in 2D.
            Assert.Equal(style ?? "MX Surface", surface.Style);
            CivilSurfaceStyles styles = addIn.Civil.SurfaceStyles;
            Assert.Equal(style == null ? new[] { "Standard", "MX Surface" } : new[] { "Standard" }, styles.Select(s => s.Name));
            Assert.All(styles.Skip(1), s =>
            {
                Assert.True(s.TriangleStyle.DisplayStyle2d.Visible);
                Assert.False(s.BoundaryStyle.DisplayStyle2d.Visible);
            });
        });

        /// <summary>
        /// GeometricExtents throws for an entity without extents. Such entities give null and are
        /// skipped.
        /// </summary>
        static Extents3d? Box(Entity e)
        {
            try
            {
                return e.GeometricExtents;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        [Theory]
        [InlineData("rbSitesPreModelPost", "tbSitePrefix", "SITE [", "SITE [ALIGN]")]
        [InlineData("rbSitesAssign", "cbSites", "Corridor", "Corridor")]
        [InlineData("rbSitesSiteless", null, null, null)]
        public void GeometryStringBecomesAlignment(string mode, string box, string text, string site) => AddIn.Run(addIn =>
        {
            Import(addIn, form => Choose(form, mode, box, text));
            CivilDatabase civil = addIn.Civil;
            Assert.Equal(site == null ? new string[0] : new[] { site }, civil.Sites.Select(s => s.Name));
            // Siteless alignments go to the siteless collection. Otherwise the single site holds
            // both alignments.
            CivilAlignments alignments = site == null ? civil.AlignmentsSiteless : civil.Sites[0].Alignments;
            Assert.Equal(new[] { "G001", "G002" }, alignments.Select(a => a.Name));
            CivilAlignment g001 = alignments[0];
            Assert.Equal(new[] { "line", "arc radius 100 clockwise", "line" }, g001.Entities.Select(e => e.Kind));
            Assert.Equal(P(1200, 1800), g001.Entities[2].Points[1]);
            // The ending station is the sum of the element lengths: 100 + 50π + 100 = 200 + 50π.
            Assert.Equal(200 + Math.PI * 50, g001.EndingStation, 6);
            Assert.Equal(new[] { "tangent", "parabola sag radius 4000", "tangent" }, g001.Profiles.Single().Entities.Select(e => e.Kind));
            CivilProfileView view = g001.ProfileViews.Single();
            // The profile view must sit at least 200 to the right of every other entity's extents,
            // and its top must line up with the highest extent.
            var corners = Drawing<Entity>().Where(e => !(e is CivilProfileView)).Select(Box).Where(b => b != null).Select(b => b.Value.MaxPoint).ToList();
            Assert.True(view.X >= corners.Max(p => p.X) + 200);
            Assert.Equal(corners.Max(p => p.Y), view.Y + view.Height, 6);
        });

        [Theory]
        [InlineData("SPIRAL", "Bloss", AeccAlignmentSpiralType.aeccAlignmentSpiralBloss)]
        [InlineData("SPIRAL", "Sinusoidal", AeccAlignmentSpiralType.aeccAlignmentSpiralSinusoidal)]
        [InlineData("CLOTHOID", "Bloss", AeccAlignmentSpiralType.aeccAlignmentSpiralClothoid)]
        [InlineData("SINE", "Bloss", AeccAlignmentSpiralType.aeccAlignmentSpiralSineHalfWave)]
        [InlineData("CUBICPAR", "Bloss", AeccAlignmentSpiralType.aeccAlignmentSpiralCubicParabola)]
        public void SpiralType(string element, string choice, AeccAlignmentSpiralType type) => AddIn.Run(addIn =>
        {
            // The dialog's choice applies only to elements named SPIRAL. CLOTHOID, SINE and
            // CUBICPAR set their type whatever the choice is.
            Import(addIn, form => AddIn.Control<ComboBox>(form, "cbAlignmentSpiralType").SelectedItem = choice, element);
            // No site option is set, so the default site mode yields one site. G002's second
            // entity is the spiral.
            CivilAlignmentEntity spiral = addIn.Civil.Sites.Single().Alignments[1].Entities[1];
            Assert.StartsWith("spiral " + type + " ", spiral.Kind);
            Assert.Equal(50, spiral.Length, 6);
        });

        [Theory]
        [InlineData("rbLayersPreModelPost", "tbLayerPrefix", "L [", "L [MY ROAD]", 7, "L [GROUND]")]
        [InlineData("rbLayersAssign", "cbLayers", "Mine", "Mine", 7, "Mine")]
        [InlineData("rbLayersFromLabels", null, null, "PTS", 3, "0")]
        public void LayersByMode(string mode, string box, string text, string pointLayer, int colour, string surfaceLayer) => AddIn.Run(addIn =>
        {
            string table = Path.Combine(addIn.Dir, "layers.tbl");
            // The P* row gives colour 3, and the M### row has no colour.
            File.WriteAllText(table, "P*,PTS,3\nM###,LINES\n");
            Import(addIn, form =>
            {
                Choose(form, mode, box, text);
                addIn.Expect(table);
                AddIn.Click(form, "btnLayersLoad_Click");
            });
            Assert.All(addIn.Civil.Points, p => Assert.Equal(pointLayer, p.Layer));
            // In the prefix and assign modes the layer gets colour 7 in these cases.
            Assert.Equal(colour, (int)Gio.AcadDoc.Layers.Item(pointLayer).color);
            // In label mode the surface's name matches no mask, so it lands on layer 0.
            Assert.Equal(surfaceLayer, addIn.Civil.Surfaces.Single().Layer);
        });

        [Fact]
        public void ShowXRecordPrintsThePickedEntitysValues() => AddIn.Run(addIn =>
        {
            // Points get no xrecords here, so picking a point must print none.
            Import(addIn, form => AddIn.Control<CheckBox>(form, "cbAddXRecordsToPoints").Checked = false);
            string Pick(string line)
            {
                int from = addIn.Output.ToString().Length;
                // The command reads the picked handle from Editor.Input, so an empty line picks
                // nothing.
                Editor.Input = new StringReader(line + "\n");
                try
                {
                    Commands.GenioShowXRecord();
                }
                finally
                {
                    Editor.Input = null;
                }
                return addIn.Output.ToString().Substring(from);
            }
            Polyline3d closed = Drawing<Polyline3d>().Single(p => Tag(p)?[3] == "M002");
            string values = string.Concat(Tagged(addIn, "MY ROAD", "M002", "Feature", "").Select(v => "TypedCode = 1, Value = '" + v + "'\n"));
            Assert.EndsWith("\nXRecord items:\n" + values, Pick(closed.Handle.ToString()));
            Assert.DoesNotContain("XRecord", Pick(""));
            Assert.DoesNotContain("XRecord", Pick(addIn.Civil.Points[0].Handle.ToString()));
        });

        [Theory]
        [InlineData("")]
        [InlineData("LINE", "\u0003\u0003")]
        public void ImportMacroQueuesTheCommand(string running, params string[] cancel) => AddIn.Run(addIn =>
        {
            var document = Acad.DocumentManager.MdiActiveDocument;
            // When a command is running, the macro sends the cancel sequence before queuing
            // ModelFileImport. When none is running, it sends only the command.
            document.CommandInProgress = running;
            Commands.ModelFileImportMacro();
            Assert.Equal(cancel.Concat(new[] { "ModelFileImport\n" }), document.SentStrings);
        });

        [Theory]
        [InlineData("P100", "PTS", 3)]
        [InlineData("M001", "LINES", LayerMatcher.NoColor)]
        [InlineData("M01", "default", LayerMatcher.NoColor)]
        public void MaskTableFirstMatchWins(string label, string layer, int colour)
        {
            string table = Path.GetTempFileName();
            // Spaces around fields are trimmed, giving PTS. P100 matches P* before P1##, so the
            // earlier row wins and NEVER is never used.
            File.WriteAllText(table, "; mask,layer,colour\n\nP*, PTS ,3\nP1##,NEVER,5\nM###,LINES\nno layer\n");
            var matcher = new LayerMatcher();
            matcher.ReadConfiguration(table);
            File.Delete(table);
            // This first match sets the colour to 3. The later cases therefore show that a match
            // without a colour resets it to NoColor.
            matcher.Match("MODEL", "P100", "default");
            Assert.Equal(layer, matcher.Match("MODEL", label, "default"));
            Assert.Equal(colour, matcher.CurrentLayerColor);
        }

        /// <summary>Arcs of radius 10 about the origin from (0, 10); the midpoint must lie halfway along the arc.</summary>
        [Theory]
        [InlineData(Math.PI / 2, 10, 0, Math.PI, 5 * Math.PI, 10, 7.0710678, 7.0710678)]
        [InlineData(Math.PI / 2, -10, 0, 0, 15 * Math.PI, 10, 7.0710678, -7.0710678)]
        [InlineData(Math.PI / 2, 0, -10, 3 * Math.PI / 2, 10 * Math.PI, 10, 10, 0)]
        [InlineData(3 * Math.PI / 2, -10, 0, Math.PI, 5 * Math.PI, -10, -7.0710678, 7.0710678)]
        [InlineData(3 * Math.PI / 2, 10, 0, 0, 15 * Math.PI, -10, -7.0710678, -7.0710678)]
        public void ArcMidPoint(double startBearing, double endX, double endY, double endBearing, double length, double radius, double x, double y)
        {
            // The object is created without running its constructor, since only CalculateMidPoint
            // is called on it.
            var import = FormatterServices.GetUninitializedObject(typeof(MxImport));
            // From (0, 10) at bearing pi/2 to (10, 0), the quarter arc's midpoint is (10 cos 45°,
            // 10 sin 45°) = (7.0710678, 7.0710678). A negative radius turns the arc the other way.
            var mid = (double[])AddIn.Call(import, "CalculateMidPoint", new[] { 0, 10.0 }, new[] { endX, endY }, startBearing, endBearing, 0.0, length, radius);
            Assert.Equal(x, mid[0], 6);
            Assert.Equal(y, mid[1], 6);
        }
    }
}

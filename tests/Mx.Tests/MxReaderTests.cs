/*
 * xUnit tests that build MX files with MxFileWriter, write them into a per-instance temporary
 * directory, and check what MxReader finds when scanning with ReadContent and when reading
 * selected elements with ReadData. Scan attaches an OnError handler that appends to the errors
 * list, so any assertion on errors counts every error raised during the test. Read also selects
 * every valid element before reading. Several tests overwrite single int32 fields in the produced
 * bytes to delete entries or break chains, locating them through TableRecord and the 2016-byte
 * record size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.CVE.Data.Mx;
using Ignytion.Math.Core;
using Xunit;

namespace Mx.Tests
{
    /// <summary>
    /// Each test instance gets its own directory, created in the constructor and removed with its
    /// files in Dispose.
    /// </summary>
    public class MxReaderTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "mx-tests-" + Guid.NewGuid().ToString("N"));
        readonly List<string> errors = new List<string>();

        public MxReaderTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        string Write(byte[] bytes)
        {
            // A new file name per call, so one test can write several files.
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".fil");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        MxReader Scan(byte[] bytes, Action<MxReader> options = null)
        {
            var reader = new MxReader { FileName = Write(bytes), KeepDataInMemory = true };
            // Options run after the defaults, so a test can override KeepDataInMemory or subscribe
            // to events before ReadContent runs.
            options?.Invoke(reader);
            reader.OnError += (s, e) => errors.Add(e.ErrorCondition);
            reader.ReadContent();
            return reader;
        }

        /// <summary>Scans, selects every valid element and reads them.</summary>
        MxReader Read(byte[] bytes, Action<MxReader> options = null)
        {
            MxReader reader = Scan(bytes, options);
            for (int m = 0; m < reader.Data.ModelCount; m++)
                for (int i = 0; i < reader.Data[m].ElementCount; i++)
                    reader.Data[m][i].IsSelected = reader.Data[m][i].IsValid;
            reader.ReadData(reader.FileName);
            return reader;
        }

        MxElement ReadOne(MxFileWriter w, Action<MxReader> options = null) => Read(w.ToBytes(), options).Data[0][0];

        /// <summary>
        /// Overwrites an int32 at an absolute file offset; record n starts at (n - 1) * 2016.
        /// </summary>
        static void Put(byte[] b, long at, int value) => BitConverter.GetBytes(value).CopyTo(b, at);

        static void AssertPoint(double x, double y, double z, Vec3D v)
        {
            // Coordinates are compared to six decimal places.
            Assert.Equal(x, v.X, 6);
            Assert.Equal(y, v.Y, 6);
            Assert.Equal(z, v.Z, 6);
        }

        [Fact]
        public void WriterMatchesTheSection17Recipe_AndTheReaderReadsIt()
        {
            // Three records: header with model table, M001's string table, and point data.
            var expected = new byte[6048];
            Encoding.ASCII.GetBytes("TEST" + new string(' ', 28)).CopyTo(expected, 0);
            // The model entry continues at byte 32 with table record 2, then the default stamp
            // 421010000 as its four bytes.
            new byte[] { 2, 0, 0, 0, 0x50, 0x1A, 0x18, 0x19 }.CopyTo(expected, 32);
            // Record 1 trailer: chain link back to record 1, then 4 (one more than the record
            // count) and two fixed values.
            new byte[] { 1, 0, 0, 0, 4, 0, 0, 0, 0x00, 0x1E, 0xFB, 0xFF, 0x41, 0x6F, 0x40, 0x01 }.CopyTo(expected, 2000);
            for (int e = 0; e < 50; e++)
                Encoding.ASCII.GetBytes(e == 0 ? "M001    " : "        ").CopyTo(expected, 2016 + 40 * e);
            // Entry words from byte 8: type, count 3, box 1000 to 1010 by 2000 to 2010, data
            // record 3, word 1.
            int[] entry = { 703, 3, 1000, 2000, 1010, 2010, 3, 1 };
            for (int i = 0; i < entry.Length; i++)
                Put(expected, 2024 + 4 * i, entry[i]);
            // Record 2 trailer: link to itself, then the two fixed values that the validity test
            // breaks.
            new byte[] { 2, 0, 0, 0, 0x2C, 0x3D, 0xC5, 0xFF, 0x2D, 0xED, 0xDB, 0xFF }.CopyTo(expected, 4016);
            double[] points = { 1000, 2000, 50, 1010, 2000, 51, 1010, 2010, 52 };
            // Type 703 keeps all three fields as doubles, starting at the beginning of record 3.
            for (int i = 0; i < points.Length; i++)
                BitConverter.GetBytes(points[i]).CopyTo(expected, 4032 + 8 * i);

            var w = new MxFileWriter();
            w.AddModel("TEST").AddString("M001", 703).Point(1000, 2000, 50).Point(1010, 2000, 51).Point(1010, 2010, 52);
            Assert.Equal(expected, w.ToBytes());

            var found = new List<string>();
            var reader = new MxReader { FileName = Write(expected) };
            reader.OnModelFound += (s, e) => found.Add(e.Name + " " + e.TimeStampString);
            Assert.True(reader.IsMxModelFile(reader.FileName));
            Assert.Equal(2 * 2016, reader.ReadContent());
            Assert.Equal(new[] { "TEST 01/01/24 00:00:00" }, found);
            MxElement m001 = reader.Data[0][0];
            // DataOffset 4032 = (3 - 1) * 2016 + (1 - 1) * 4.
            Assert.Equal(("M001", MxElementType.Feature, 3, 4032L), (m001.Name, m001.ElementType, m001.RecordCount, m001.DataOffset));
        }

        [Theory]
        [InlineData(2008, 0)]                     // capacity code does not decode
        [InlineData(4020, 0)]                     // record 2 lacks the first magic value
        [InlineData(4024, 0)]                     // record 2 lacks the second magic value
        [InlineData(-1, 0)]                       // not a whole number of records
        [InlineData(-2, 0)]                       // only one record
        public void AFileFailingTheValidityCheck_IsNotAnMxFile_AndCannotBeScanned(int offset, int value)
        {
            var w = new MxFileWriter();
            w.AddModel("TEST").AddString("M001", 703).Point(1, 2, 3);
            byte[] bytes = w.ToBytes();
            // The unmodified file passes first, so the failure comes from the single change.
            Assert.True(new MxReader().IsMxModelFile(Write(bytes)));
            if (offset >= 0)
                Put(bytes, offset, value);
            // Case -1 makes the file 6049 bytes long; case -2 keeps only the 2016-byte header
            // record.
            bytes = offset == -1 ? bytes.Concat(new byte[1]).ToArray() : offset == -2 ? bytes.Take(2016).ToArray() : bytes;
            var reader = new MxReader { FileName = Write(bytes) };
            Assert.False(reader.IsMxModelFile(reader.FileName));
            Assert.Equal(MxErrorReason.ModelReader, Assert.Throws<MxException>(() => reader.ReadContent()).ErrorReason);
        }

        [Fact]
        public void AMissingFile_ThrowsModelReaderException()
        {
            var reader = new MxReader { FileName = Path.Combine(dir, "none.fil") };
            Assert.False(reader.IsMxModelFile(reader.FileName));
            Assert.Equal(MxErrorReason.ModelReader, Assert.Throws<MxException>(() => reader.ReadContent()).ErrorReason);
        }

        [Fact]
        public void TableChains_RunAcrossRecords_AndUnusedEntriesAreSkipped()
        {
            // 60 strings need two string-table records for the first model, and 53 models need a
            // model-table continuation, so both chains cross records.
            var w = new MxFileWriter();
            MxFileWriter.Model first = w.AddModel("MANY STRINGS");
            for (int i = 0; i < 60; i++)
                first.AddString("S" + i.ToString("000"), 703).Point(i + 1, 1, 1);
            for (int m = 1; m < 53; m++)
                w.AddModel("M" + m).AddString("A001", 703).Point(1, 1, 1);
            byte[] bytes = w.ToBytes();
            // Offset 40 + 32 is the table-record field of the second model entry, M1; zero there
            // removes that model.
            Put(bytes, 40 + 32, 0);                                // model M1 deleted
            // Byte 32 of the first model's table record is S000's data-record field.
            Put(bytes, (first.TableRecord - 1) * 2016 + 32, 0);     // string S000 deleted
            var found = new List<string>();
            MxReader reader = Read(bytes, r => r.OnModelFound += (s, e) => found.Add(e.Name));

            // Models M2 to M52 remain after M1 in table order, including the three from the
            // continuation record.
            Assert.Equal(new[] { "MANY STRINGS" }.Concat(Enumerable.Range(2, 51).Select(m => "M" + m)), found);
            Assert.Equal(52, reader.Data.ModelCount);
            MxModel many = reader.Data[0];
            Assert.Equal(Enumerable.Range(1, 59).Select(i => "S" + i.ToString("000")), Enumerable.Range(0, many.ElementCount).Select(i => many[i].Name));
            // many[58] is S059, whose point was written with x = 59 + 1.
            AssertPoint(60, 1, 1, many[58].GetAbsCoordinate(0, 0));
            Assert.Empty(errors);
        }

        [Fact]
        public void DataRuns_ContinueThroughTheDataAreasOfConsecutiveRecords()
        {
            var w = new MxFileWriter();
            MxFileWriter.Model model = w.AddModel("RUNS");
            model.AddString("A001", 703).Point(5, 5, 5);
            MxFileWriter.MxString b = model.AddString("B001", 703);
            for (int i = 0; i < 100; i++)
                b.Point(i + 1, 2 * i + 1, 3 * i);
            // A001's single 24-byte point fills bytes 0-23 of record 3, so B001 starts at word 7
            // of that record. Its 2400 bytes run past byte 2000 into the next record.
            MxElement read = Read(w.ToBytes()).Data[0][1];

            Assert.Equal(2 * 2016 + 24, read.DataOffset);
            for (int i = 0; i < 100; i++)
                AssertPoint(i + 1, 2 * i + 1, 3 * i, read.GetAbsCoordinate(i, 0));
        }

        /// <summary>
        /// Each case pairs a type, label, sub-reference and model TRIA flag with the class it
        /// should produce. Type 3 stores x, y and z as int32 thousandths, and 7710 makes fields 6-9
        /// int32; the last two cases should be unsupported.
        /// </summary>
        [Theory]
        [InlineData(703, "M001", "", false, MxElementType.Feature, typeof(MxFeatureString))]
        [InlineData(703, "P001", "", false, MxElementType.Point, typeof(MxPointString))]
        [InlineData(3, "M001", "", false, MxElementType.Feature, typeof(MxFeatureString))]
        [InlineData(7710, "P001", "SHEE", false, MxElementType.Cad, typeof(MxCadastreString))]
        [InlineData(177710, "A001", "AREA", false, MxElementType.Area, typeof(MxAreaString))]
        [InlineData(177710, "E001", "ENDA", false, MxElementType.EndArea, typeof(MxEndAreaString))]
        [InlineData(177710, "V001", "VOLM", false, MxElementType.Volume, typeof(MxVolumeString))]
        [InlineData(177710, "V002", "VISI", false, MxElementType.None, typeof(MxElement))]
        [InlineData(1704, "P001", "SSTA", false, MxElementType.Station, typeof(MxSurveyStationString))]
        [InlineData(704, "B001", "", false, MxElementType.Obs, typeof(MxSurveyObservationString))]
        [InlineData(1705, "X001", "", false, MxElementType.Cross, typeof(MxCrossSectionString))]
        [InlineData(2705, "I001", "INTC", false, MxElementType.Interface, typeof(MxInterfaceString))]
        [InlineData(7706, "M001", "", false, MxElementType.Master, typeof(MxMasterString))]
        [InlineData(777712, "G001", "", false, MxElementType.FixedAlignment, typeof(MxGeometryString))]
        [InlineData(703, "M001", "", true, MxElementType.None, typeof(MxElement))]
        [InlineData(1708, "M001", "", false, MxElementType.None, typeof(MxElement))]
        public void EachClass_IsDetected_AndItsPointsAreLaidOutByTheType(int type, string label, string sub, bool tria, MxElementType expected, Type cls)
        {
            var w = new MxFileWriter();
            // Each point has flag 0 and one extra value, 7 or 8, which goes into field 3 when the
            // type has one; z 31 is stored, so the -5 default is not used.
            w.AddModel("CLASSES", tria).AddString(label, type, sub).Point(100, 200, 30, 0, 7).Point(101, 201, 31, 0, 8);
            MxElement e = ReadOne(w);

            Assert.Equal((expected, cls, expected != MxElementType.None, type % 100, sub), (e.ElementType, e.GetType(), e.IsSupported, e.Dimension, e.SubReference));
            AssertPoint(101, 201, 31, e.GetAbsCoordinate(1, -5));
        }

        [Fact]
        public void Contours_TakeTheirLevelFromTheSubReference()
        {
            var w = new MxFileWriter();
            // Contour points carry only x and y. Their z comes from the level 12.5 held in the
            // sub-reference, which reads back as an empty SubReference.
            w.AddModel("CONTOURS").AddContour("C001", 12.5).Point(1, 2).Point(3, 4);
            MxElement e = ReadOne(w);

            Assert.Equal((MxElementType.Contour, "", 12.5, 2), (e.ElementType, e.SubReference, e.ContourLevel, e.Dimension));
            AssertPoint(3, 4, 12.5, e.GetAbsCoordinate(1, 0));
        }

        [Fact]
        public void SignFlags_SplitTheStringIntoRuns()
        {
            var w = new MxFileWriter();
            MxFileWriter.MxString s = w.AddModel("FLAGS").AddString("M001", 703);
            // Flag 1 on point 2 and flag 2 on point 4 leave point 3 out of both runs. The flag-3
            // point 6 should stay inside the second run, with one discontinuity counted.
            int[] flags = { 0, 0, 1, 0, 2, 0, 3, 0 };
            for (int i = 0; i < flags.Length; i++)
                s.Point(i + 1, i + 1, i, flags[i]);
            MxElement e = ReadOne(w);

            Assert.Equal(1, e.DiscontinuityCount);
            Assert.Equal(new[] { new List<int> { 0, 1, 2 }, new List<int> { 4, 5, 6, 7 } }, e.GetDisconSegmentPoints());
            // Flagged points read back with positive coordinates.
            AssertPoint(3, 3, 2, e.GetAbsCoordinate(2, 0));
            AssertPoint(7, 7, 6, e.GetAbsCoordinate(6, 0));
        }

        [Fact]
        public void NullLevel_TakesTheDefaultZ()
        {
            var w = new MxFileWriter();
            // -999 is the null level, so reading point 1 with default 7.5 gives z 7.5.
            w.AddModel("NULLS").AddString("M001", 703).Point(1, 2, 3).Point(4, 5, -999);
            MxElement e = ReadOne(w);

            AssertPoint(4, 5, 7.5, e.GetAbsCoordinate(1, 7.5));
            Assert.Equal(new[] { 4, 5, 7.5 }, e.GetAbsCoordinateAsArray(1, 7.5));
        }

        [Theory]
        [InlineData(4, 1.0, true)]
        [InlineData(4, 2.0, false)]
        [InlineData(2, 1.0, false)]
        public void AStringIsClosed_WhenItsLastPointRepeatsTheFirst(int count, double lastZ, bool closed)
        {
            var w = new MxFileWriter();
            MxFileWriter.MxString s = w.AddModel("CLOSED").AddString("M001", 703).Point(1, 1, 1);
            for (int i = 1; i < count - 1; i++)
                s.Point(1 + i, 5, 1);
            s.Point(1, 1, lastZ);
            Assert.Equal(closed, ReadOne(w).IsClosed);
        }

        [Fact]
        public void TextStrings_ReadTextHeightAndBearing()
        {
            var w = new MxFileWriter();
            // The longest text has 15 characters, which gives type 1708; height and bearing go
            // into the z field and the fourth field.
            w.AddModel("TEXTS").AddText("*T01", (10, 20, -2.5, 1.2, "HELLO MX  WORLD"), (30, 40, 1, 0, "AB"));
            var text = (MxTextString)ReadOne(w);

            Assert.Equal((MxElementType.Text, 8), (text.ElementType, text.Dimension));
            Assert.Equal(("HELLO MX  WORLD", -2.5, 1.2), (text[0].TextString, text[0].Height, text[0].CircleBearing));
            Assert.Equal("AB", text[1].TextString);
            // The text point's z field holds its height of 1, yet the coordinate takes the -1
            // passed as default.
            AssertPoint(30, 40, -1, text.GetAbsCoordinate(1, -1));
        }

        /// <summary>
        /// Five triangles. The first two share side (0,0)-(10,10) and name each other as neighbours
        /// 2 and 1. The third has a -999 corner, the fourth has group NULL, and the fifth has two
        /// -999 corners out at -500. The first triangle's side a-b carries link K001 and side b-c
        /// carries ____.
        /// </summary>
        static MxFileWriter Surface(int[] adjacent = null)
        {
            var w = new MxFileWriter();
            w.AddModel("SURFACE", true).AddTriangles("TX00")
                .Triangle((0, 0, 1), (0, 10, 2), (10, 10, 3), links: new[] { "K001", "____", null }, adjacent: adjacent ?? new[] { 0, 0, 2 })
                .Triangle((0, 0, 1), (10, 10, 3), (10, 0, 4), adjacent: new[] { 1, 0, 0 })
                .Triangle((20, 5, -999), (10, 0, 4), (10, 10, 3))
                .Triangle((0, 10, 2), (5, 20, 5), (10, 10, 3), group: "NULL")
                .Triangle((-500, -500, -999), (-500, 520, -999), (0, 0, 1));
            return w;
        }

        /// <summary>
        /// Without SkipNullTriangles the fifth triangle is dropped and the rest share six points
        /// and nine distinct sides. With it, the NULL-group triangle and the one with a -999 corner
        /// also go, leaving four points and five sides.
        /// </summary>
        [Theory]
        [InlineData(false, 6, 9)]
        [InlineData(true, 4, 5)]
        public void Triangles_DropNullAndRectangleTriangles_ShareTheirPoints_AndGiveEachSideOnce(bool skipNull, int points, int edges)
        {
            var events = new List<(int, int)>();
            MxReader reader = Read(Surface().ToBytes(), r =>
            {
                r.SkipNullTriangles = skipNull;
                r.OnTriangleOptimization += (s, e) => events.Add((e.TotalPoints, e.CurrentPoints));
            });
            var t = (MxTriangulation)reader.Data[0][0];

            Assert.Equal((MxElementType.Triangulation, 5), (t.ElementType, t.NumRecords));
            Assert.Equal(points, t.Points.Count);
            Assert.DoesNotContain(t.Points, p => p.X < -400);
            // Progress events start at (0, 0) and end with current equal to total.
            Assert.Equal((0, 0), events.First());
            Assert.Equal(events.Last().Item1, events.Last().Item2);
            Assert.True(reader.GenerateSurfaceBreaklines(t));
            Assert.Equal(edges, t.BreaklineEdges.Count);
            // Only K001 should give an edge reference; the ____ link gives none.
            MxBreaklineEdge linked = Assert.Single(t.BreaklineEdges, e => e.Reference.Length > 0);
            Assert.Equal("K001", linked.Reference);
            AssertPoint(0, 0, 1, t.Points[linked.IndexA]);
            AssertPoint(0, 10, 2, t.Points[linked.IndexB]);
        }

        [Fact]
        public void TriangleRecords_HoldTenTriangles_WithTheTenthGroupInTheTrailer()
        {
            var w = new MxFileWriter();
            MxFileWriter.MxString s = w.AddModel("SURFACE", true).AddTriangles("TX00");
            // Eleven separate triangles, each 100 further along x: slots 0-9 fill one record, with
            // triangle 9's NULL group at byte 2000, and triangle 10 takes slot 0 of the next
            // record.
            for (int i = 0; i < 11; i++)
                s.Triangle((100 * i, 0, 1), (100 * i, 10, 2), (100 * i + 10, 10, 3), group: i == 9 ? "NULL" : null);
            var t = (MxTriangulation)ReadOne(w, r => r.SkipNullTriangles = true);

            // The ten kept triangles share no corners, so there are 30 points; the last is
            // triangle 10's third corner.
            Assert.Equal(30, t.Points.Count);
            Assert.DoesNotContain(t.Points, p => p.X == 900);
            AssertPoint(1010, 10, 3, t.Points[29]);
        }

        [Fact]
        public void GeometryStrings_GiveRecordsAndEntityTypes()
        {
            var w = new MxFileWriter();
            w.AddModel("ALIGN").AddGeometry("G001")
                .Geometry(1000, 2000, 10, 0, 0.5, 999999.9, 0, "LINE", "GRADE")
                .Geometry(1100, 2000, 11, 100, 0.6, -250, 2.5, "ARC", "PARABOLA")
                .Geometry(1200, 2050, 12, 200, 0.7, 300, 0, "SPIRAL", "ARC")
                .Geometry(1300, 2100, 13, 300, 0.8, 0, 0, "HTPS", "");
            var g = (MxGeometryString)ReadOne(w);
            // Record 1 is the second geometry point.
            MxGeometryString.Record r = g.GetAllRecords()[1];

            AssertPoint(1100, 2000, 11, r.Vector);
            Assert.Equal((100.0, 0.6, -250.0, 2.5), (r.Chainage, r.TangentalBearing, r.Radius, r.Mvalue));
            // The names LINE, ARC, SPIRAL, HTPS should map to Line, Curve, Spiral, Undefined, and
            // GRADE, PARABOLA, ARC and a blank name to Grade, Parabola, Arc, Undefined.
            Assert.Equal("Line Curve Spiral Undefined", string.Join(" ", g.GetAlignmentEntityTypesList()));
            Assert.Equal("Grade Parabola Arc Undefined", string.Join(" ", g.GetProfileEntityTypesList()));
            Assert.Equal(new[] { 1200.0, 2050, 12 }, g.GetAbsCoordinateAsArray(2, 0));
        }

        [Fact]
        public void ModelStatus_FollowsItsStrings_AndDamagedTablesOrRunsAreReported()
        {
            var w = new MxFileWriter();
            w.AddModel("OK").AddString("A001", 703).Point(1, 1, 1);
            MxFileWriter.Model mixed = w.AddModel("MIXED");
            mixed.AddString("A001", 703).Point(1, 1, 1);
            // Type 177710 with sub-reference VISI is the unsupported case from the class test.
            mixed.AddString("V001", 177710, "VISI").Point(1, 1, 1);
            w.AddModel("NOVALID").AddString("V001", 177710, "VISI").Point(1, 1, 1);
            // No strings, so its string-table record stays blank.
            w.AddModel("EMPTY");
            MxFileWriter.Model outside = w.AddModel("OUTSIDE");
            outside.AddString("A001", 703).Point(1, 1, 1);
            MxFileWriter.Model broken = w.AddModel("BROKEN");
            broken.AddString("A001", 703).Point(1, 1, 1);
            byte[] bytes = w.ToBytes();
            // OUTSIDE's only string now names data record 9999, past the end of the file.
            Put(bytes, (outside.TableRecord - 1) * 2016 + 32, 9999);
            // BROKEN's string-table chain link now names record 9999.
            Put(bytes, (broken.TableRecord - 1) * 2016 + 2000, 9999);
            MxReader reader = Scan(bytes);

            var state = Enumerable.Range(0, reader.Data.ModelCount).Select(i => reader.Data[i])
                .Select(m => (m.Name, m.Status, m.IsValid, m.ValidSupportedElementCount, m.InvalidElementCount, m.UnsupportedElementCount));
            // BROKEN still counts its one valid string, even though the model is Incomplete.
            Assert.Equal(new[]
            {
                ("OK", MxModelStatus.Ok, true, 1, 0, 0),
                ("MIXED", MxModelStatus.OkMixed, true, 1, 0, 1),
                ("NOVALID", MxModelStatus.OkNoValidElements, false, 0, 0, 1),
                ("EMPTY", MxModelStatus.Empty, false, 0, 0, 0),
                ("OUTSIDE", MxModelStatus.OkNoValidElements, false, 0, 1, 0),
                ("BROKEN", MxModelStatus.Incomplete, false, 1, 0, 0),
            }, state);
            Assert.NotEmpty(reader.Data[4][0].ErrorCondition);
            Assert.NotEmpty(reader.Data[5].ErrorCondition);
            // One error from the damaged string and one from the broken chain.
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void ABrokenModelTableChain_IsReportedThroughOnError()
        {
            var w = new MxFileWriter();
            w.AddModel("FIRST").AddString("A001", 703).Point(1, 1, 1);
            byte[] bytes = w.ToBytes();
            // Record 1's model-table chain link now points past the file. The first model is still
            // listed, and exactly one error is reported.
            Put(bytes, 2000, 9999);
            MxReader reader = Scan(bytes);

            Assert.Equal("FIRST", reader.Data[0].Name);
            Assert.Contains("outside the file", Assert.Single(errors));
        }

        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 1)]
        public void ADamagedTriangulation_BecomesInvalidWhileReading(bool skipAdjoining, int read)
        {
            // Triangle 1 names triangle 99 of 5 as a neighbour. Skipping adjoining data avoids the
            // error, and the element is read.
            MxReader reader = Scan(Surface(new[] { 99, 0, 0 }).ToBytes(), r => r.SkipAdjoiningTriangleData = skipAdjoining);
            reader.Data[0][0].IsSelected = true;

            Assert.Equal(read, reader.ReadData(reader.FileName));
            Assert.Equal(skipAdjoining, reader.Data[0][0].IsValid);
            Assert.Equal(1 - read, errors.Count);
        }

        [Fact]
        public void ReadData_ReadsTheSelectedElementsInOrder_AndDropsTheirDataAfterwards()
        {
            var w = new MxFileWriter();
            MxFileWriter.Model model = w.AddModel("READ");
            foreach (string label in new[] { "A001", "B001", "C001" })
                model.AddString(label, 703).Point(1, 2, 3).Point(4, 5, 6);
            MxReader reader = Scan(w.ToBytes());
            // Set after scanning, so each element's data is dropped after ReadData reports it.
            reader.KeepDataInMemory = false;
            reader.Data[0][0].IsSelected = reader.Data[0][2].IsSelected = true;
            var seen = new List<(int, bool)>();
            var progress = new List<int>();
            reader.OnReadProgress += (s, e) => progress.Add(e.Percentage);
            // CanBuild is checked inside the event, while the element's data is still loaded.
            reader.OnElementRead += (s, e) => seen.Add((e.ElementIndex, e.Model[e.ElementIndex].CanBuild(MxBuildTarget.AutoCAD)));

            Assert.Equal(2, reader.NumberOfSelectedElements);
            Assert.Equal(2, reader.ReadData(reader.FileName));
            Assert.Equal(new[] { (0, true), (2, true) }, seen);
            // Two selected elements give progress values 0 and 50.
            Assert.Equal(new[] { 0, 50 }, progress);
            Assert.False(reader.Data[0][0].CanBuild(MxBuildTarget.AutoCAD));
            Assert.NotEmpty(reader.Data[0][0].CannotBuildReason);
        }
    }
}

/*
 * Turns one 40-byte string-table entry into an element object and decodes that element's point
 * data. FromEntry reads the entry, Create picks the subclass and ElementType from the type's
 * digits, the label and the sub-reference, and Layout derives each field's offset and width.
 * MxReader later checks the run with CheckRun, hands the bytes to Load and may call Unload
 * afterwards. Field, Chars and the coordinate members read from Data, so they need a loaded
 * element. The signs of a point's X and Y fields carry start and end flags; the coordinate getters
 * strip them and the segment members interpret them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.Mx
{
    /// <summary>
    /// A string of a model: its string-table entry, and once ReadData has read it, its point data.
    /// Visibility and generic strings are plain, unsupported MxElements.
    /// </summary>
    public class MxElement
    {
        /// <summary>
        /// Sentinel for a missing level. RawZ returns it for strings without a Z field, and
        /// GetAbsCoordinate replaces any Z below -998 with the caller's default, so a stored -999
        /// level also counts as missing.
        /// </summary>
        internal const double NullLevel = -999.0;
        /// <summary>
        /// Latin-1 maps each byte to exactly one character, so the number of bytes read is also the
        /// number of characters before NUL trimming.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Type holds the dimension in its last two digits and the field widths in the digits above
        /// them. DataRecord and DataWord are 1-based record and 4-byte word positions of the data
        /// run. The bounds come straight from the entry.
        /// </summary>
        internal int Type, DataRecord, DataWord, BytesPerPoint, MinX, MinY, MaxX, MaxY;
        /// <summary>
        /// These stay empty until Layout runs; a negative type leaves them empty and BytesPerPoint
        /// at zero.
        /// </summary>
        internal int[] FieldOffset = new int[0];
        internal bool[] FieldWide = new bool[0];
        internal byte[] Data;

        public string Name { get; private set; }
        public string SubReference { get; private set; }
        public MxElementType ElementType { get; private set; }
        public int Dimension => Type % 100;
        public double ContourLevel { get; private set; }
        /// <summary>
        /// Example: record 3, word 11 gives 2 × 2016 + 10 × 4 = 4072.
        /// </summary>
        public long DataOffset => (DataRecord - 1L) * MxReader.RecordSize + (DataWord - 1L) * 4;
        public int RecordCount { get; private set; }
        public string ErrorCondition { get; internal set; } = string.Empty;
        public bool IsValid => ErrorCondition.Length == 0;
        public bool IsSupported => ElementType != MxElementType.None;
        public bool IsSelected { get; set; }
        public ListViewItem ListItem { get; set; }

        internal virtual bool IsLoaded => Data != null;

        /// <summary>Reads a 40-byte string-table entry (format section 5) and picks the class (section 7).</summary>
        internal static MxElement FromEntry(byte[] block, int at, bool stringModel)
        {
            // Entry layout: label at 0, sub-reference at 4, type at 8, point count at 12, the four
            // bounds from 16 to 28, data record at 32 and data word at 36, each an int32 except
            // the two texts.
            string label = Chars(block, at, 4), sub = Chars(block, at + 4, 4);
            int type = BitConverter.ToInt32(block, at + 8);
            MxElement e = Create(label, sub, type, stringModel);
            e.Name = label;
            e.Type = type;
            e.SubReference = sub;
            // Contour strings reuse the sub-reference bytes as an int32 level in thousandths, so
            // 12345 becomes 12.345, and the text is dropped.
            if (e.ElementType == MxElementType.Contour)
            {
                e.SubReference = string.Empty;
                e.ContourLevel = BitConverter.ToInt32(block, at + 4) / 1000.0;
            }
            e.RecordCount = BitConverter.ToInt32(block, at + 12);
            e.MinX = BitConverter.ToInt32(block, at + 16);
            e.MinY = BitConverter.ToInt32(block, at + 20);
            e.MaxX = BitConverter.ToInt32(block, at + 24);
            e.MaxY = BitConverter.ToInt32(block, at + 28);
            e.DataRecord = BitConverter.ToInt32(block, at + 32);
            e.DataWord = BitConverter.ToInt32(block, at + 36);
            // A negative type gets no layout; CheckRun then rejects the element before any data is
            // read.
            if (type >= 0)
                e.Layout();
            return e;
        }

        static MxElement Create(string label, string sub, int type, bool stringModel)
        {
            // Tests run in order and the first match wins. Triangulations are recognised in any
            // model, everything else only in string models. Text is recognised by a leading '*'
            // before any dimension test. A sub-reference of INTF yields an interface string for
            // any type an earlier test did not claim.
            int d = type % 100, t3 = type % 1000;
            bool p = label.StartsWith("P");
            if (d == 9)
                return Typed(new MxTriangulation(), MxElementType.Triangulation);
            if (!stringModel)
                return new MxElement();
            if (label.StartsWith("*"))
                return Typed(new MxTextString(), MxElementType.Text);
            if (d == 2)
                return Typed(new MxContourString(), MxElementType.Contour);
            // Only types ending in 7710 are split by sub-reference. A 7710 entry with another
            // sub-reference, or any other 10-field type, falls through to a plain element.
            if (d == 10 && type % 10000 == 7710)
            {
                if (p && (sub == "SHEE" || sub == "NORT"))
                    return Typed(new MxCadastreString(), MxElementType.Cad);
                if (sub == "AREA")
                    return Typed(new MxAreaString(), MxElementType.Area);
                if (sub == "ENDA")
                    return Typed(new MxEndAreaString(), MxElementType.EndArea);
                if (sub == "VOLM")
                    return Typed(new MxVolumeString(), MxElementType.Volume);
            }
            if (d == 3)
                return p ? Typed(new MxPointString(), MxElementType.Point) : Typed(new MxFeatureString(), MxElementType.Feature);
            if (d == 4 && t3 == 704)
                return p && sub == "SSTA" ? Typed(new MxSurveyStationString(), MxElementType.Station) : Typed(new MxSurveyObservationString(), MxElementType.Obs);
            // A 705 string with sub-reference INTC or INTF skips this test and becomes an
            // interface string below.
            if (d == 5 && t3 == 705 && sub != "INTC" && sub != "INTF")
                return Typed(new MxCrossSectionString(), MxElementType.Cross);
            if ((d == 5 && t3 == 705) || sub == "INTF")
                return Typed(new MxInterfaceString(), MxElementType.Interface);
            if (d == 6 && t3 == 706)
                return Typed(new MxMasterString(), MxElementType.Master);
            if (d == 12)
                return Typed(new MxGeometryString(), MxElementType.FixedAlignment);
            return new MxElement();
        }

        static MxElement Typed(MxElement e, MxElementType type)
        {
            e.ElementType = type;
            return e;
        }

        /// <summary>Field widths and offsets from the type's digits (format section 6).</summary>
        void Layout()
        {
            // Bit f % 3 of one digit above the dimension says whether field f is an 8-byte f64 or
            // a 4-byte int32, moving one digit up every three fields. Example: type 7710 has
            // dimension 10 and rest 77, so fields 0 to 5 are wide and fields 6 to 9 narrow. That
            // gives offsets 0, 8, 16, 24, 32, 40, 48, 52, 56 and 60, and 64 bytes per point.
            int dims = Dimension, rest = Type % 100000000 / 100, at = 0;
            FieldOffset = new int[dims];
            FieldWide = new bool[dims];
            for (int f = 0; f < dims; f++)
            {
                if (f > 0 && f % 3 == 0)
                    rest /= 10;
                FieldWide[f] = ((rest % 10) >> (f % 3) & 1) == 1;
                FieldOffset[f] = at;
                at += FieldWide[f] ? 8 : 4;
            }
            BytesPerPoint = at;
        }

        /// <summary>Bytes of the data run: points, or whole 2016-byte records of 10 triangles.</summary>
        internal long RunLength => this is MxTriangulation ? (RecordCount + 9L) / 10 * MxReader.RecordSize : (long)RecordCount * BytesPerPoint;

        /// <summary>
        /// Returns the first problem as text, or null; recordCount is the file's number of records.
        /// DataWord above 500 is rejected because 500 words fill the 2000-byte data area. For point
        /// runs the last record follows from start offset plus length: word 491 starts at byte
        /// 1960, so a 100-byte run ends at byte 2059 and spills into the next record.
        /// </summary>
        internal string CheckRun(long recordCount)
        {
            if (Type < 0 || RecordCount < 0)
                return "The string has an invalid type or point count.";
            if (DataRecord < 1 || DataWord < 1 || DataWord > 500)
                return "The string's data position is invalid.";
            long last = this is MxTriangulation
                ? DataRecord + (RecordCount + 9L) / 10 - 1
                : DataRecord + ((DataWord - 1L) * 4 + RunLength - 1) / MxReader.DataSize;
            return last > recordCount ? "The string's data lies outside the file." : null;
        }

        /// <summary>Takes the data run; returns why the data is damaged, or null.</summary>
        internal virtual string Load(byte[] data, MxReader reader, MxModel model)
        {
            // The base class only keeps the raw bytes; subclasses that decode override this.
            Data = data;
            return null;
        }

        internal virtual void Unload() => Data = null;

        /// <summary>Field f of point i: an f64, or an int32 in thousandths (format section 10).</summary>
        internal double Field(int i, int f)
        {
            // Points are packed back to back, so point i starts at i × BytesPerPoint.
            int at = i * BytesPerPoint + FieldOffset[f];
            return FieldWide[f] ? BitConverter.ToDouble(Data, at) : BitConverter.ToInt32(Data, at) / 1000.0;
        }

        internal string Chars(int i, int f, int count) => Chars(Data, i * BytesPerPoint + FieldOffset[f], count);

        internal static string Chars(byte[] bytes, int at, int count)
        {
            // Cuts at the first NUL, then trims trailing spaces: "AB\0x" gives "AB".
            string s = Latin1.GetString(bytes, at, count);
            int nul = s.IndexOf('\0');
            return (nul < 0 ? s : s.Substring(0, nul)).TrimEnd(' ');
        }

        double RawZ(int i)
        {
            // Contours report their level for every point. Text strings and strings with fewer
            // than three fields have no Z field, so they report NullLevel.
            if (ElementType == MxElementType.Contour)
                return ContourLevel;
            return Dimension < 3 || ElementType == MxElementType.Text ? NullLevel : Field(i, 2);
        }

        /// <summary>Sign flags of point i (format section 9): 1 start, 2 end, 3 bearing discontinuity.</summary>
        int Flag(int i) => (Field(i, 0) < 0 ? 1 : 0) + (Field(i, 1) < 0 ? 2 : 0);

        public Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            double z = RawZ(index);
            // Abs strips the flag signs from X and Y; Z is never read as a flag.
            return new Vec3D(Math.Abs(Field(index, 0)), Math.Abs(Field(index, 1)), z < -998 ? defaultZ : z);
        }

        public double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            Vec3D v = GetAbsCoordinate(index, defaultZ);
            return new[] { v.X, v.Y, v.Z };
        }

        public bool IsClosed
        {
            get
            {
                // Two points or fewer never count as closed. The ends are compared by exact
                // equality, and a missing level reads as NullLevel at both ends, so two level-less
                // ends still match.
                if (RecordCount <= 2)
                    return false;
                Vec3D a = GetAbsCoordinate(0, NullLevel), b = GetAbsCoordinate(RecordCount - 1, NullLevel);
                return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
            }
        }

        public int DiscontinuityCount
        {
            get
            {
                int count = 0;
                // Counts points whose flag is exactly 1; a point flagged 3 is not counted.
                for (int i = 0; i < RecordCount; i++)
                    if (Flag(i) == 1)
                        count++;
                return count;
            }
        }

        /// <summary>
        /// The continuous runs: a start flag ends a run, the next end flag starts the next one, and
        /// points between them belong to no run.
        /// </summary>
        public List<List<int>> GetDisconSegmentPoints()
        {
            // The first run is open from point 0. Example: flags 0, 0, 1, 0, 2, 0 give runs {0, 1,
            // 2} and {4, 5}, and point 3 belongs to neither. A run only reopens on a flag of
            // exactly 2. Runs left empty, such as the only run of a string with no points, are
            // removed.
            var runs = new List<List<int>>();
            List<int> run = new List<int>();
            runs.Add(run);
            for (int i = 0; i < RecordCount; i++)
            {
                int flag = Flag(i);
                if (run == null && flag == 2)
                    runs.Add(run = new List<int>());
                if (run == null)
                    continue;
                run.Add(i);
                if (flag == 1)
                    run = null;
            }
            runs.RemoveAll(r => r.Count == 0);
            return runs;
        }

        /// <summary>
        /// The target is not consulted; the answer rests only on CannotBuildReason.
        /// </summary>
        public bool CanBuild(MxBuildTarget target) => CannotBuildReason.Length == 0;

        public string CannotBuildReason
        {
            get
            {
                // Checks run in this order, so an invalid element reports its ErrorCondition even
                // when it is also unsupported or unloaded.
                if (!IsValid)
                    return ErrorCondition;
                if (!IsSupported)
                    return "The string type is not supported.";
                return IsLoaded ? string.Empty : "The string's data has not been read.";
            }
        }
    }

    /// <summary>
    /// These subclasses only fix the class that Create picks; they add no behaviour.
    /// </summary>
    public class MxPointString : MxElement { }
    public class MxCadastreString : MxElement { }
    public class MxSurveyStationString : MxElement { }
    public class MxSurveyObservationString : MxElement { }
    public class MxSurveyObjectString : MxElement { }
    public class MxContourString : MxElement { }
    public class MxOsppString : MxElement { }
    public class MxFeatureString : MxElement { }
    public class MxMasterString : MxElement { }
    public class MxAreaString : MxElement { }
    public class MxEndAreaString : MxElement { }
    public class MxCrossSectionString : MxElement { }
    public class MxInterfaceString : MxElement { }
    public class MxLongSectionString : MxElement { }
    public class MxMassHaulString : MxElement { }
    public class MxSchemeVolumeString : MxElement { }
    public class MxVolumeString : MxElement { }
}

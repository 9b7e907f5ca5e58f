/*
 * Decodes the point data of text, geometry and triangle strings on top of MxElement's field
 * layout. Text and geometry strings read Data through Field and Chars each time a record is asked
 * for. A triangulation instead decodes its whole run in Load into a list of distinct points, plus
 * parallel arrays of corner indices and point labels. BuildEdges, reached through
 * MxReader.GenerateSurfaceBreaklines, turns those arrays into breakline edges and needs the
 * element to be loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.Mx
{
    public class MxTextRecord
    {
        internal MxTextRecord(string text, double height, double bearing)
        {
            TextString = text;
            Height = height;
            CircleBearing = bearing;
        }

        public string TextString { get; }
        public double Height { get; }
        /// <summary>Radians, clockwise from north.</summary>
        public double CircleBearing { get; }
    }

    /// <summary>Text strings (format section 11): x, y, height, angle, then the text in 4-character chunks.</summary>
    public class MxTextString : MxElement
    {
        public MxTextRecord this[int index]
        {
            get
            {
                var text = new StringBuilder();
                // Fields from 4 up to the dimension each contribute 4 bytes of text. Field 2
                // supplies the height and field 3 the bearing.
                for (int f = 4; f < Dimension; f++)
                    text.Append(Latin1.GetString(Data, index * BytesPerPoint + FieldOffset[f], 4));
                string s = text.ToString();
                int nul = s.IndexOf('\0');
                // The joined text is cut at its first NUL and trimmed of trailing spaces, just as
                // Chars does for single fields.
                return new MxTextRecord((nul < 0 ? s : s.Substring(0, nul)).TrimEnd(' '), Field(index, 2), Field(index, 3));
            }
        }
    }

    /// <summary>Geometry (12D alignment) strings, format sections 13 and 19.</summary>
    public class MxGeometryString : MxElement
    {
        /// <summary>
        /// Index 0 is the empty name, which Kinds returns for any name it does not find.
        /// </summary>
        static readonly string[] Horizontal = { "", "LINE", "ARC", "SPIRAL", "CLOTHOID", "BLOSS", "CUBICPAR", "BIQUADRA", "SINE" };
        static readonly string[] Vertical = { "", "GRADE", "STATION", "TANGENT", "STRAIGHT", "PARABOLA", "ARC" };

        public class Record
        {
            public Vec3D Vector { get; internal set; }
            public double Chainage { get; internal set; }
            public double TangentalBearing { get; internal set; }
            public double Radius { get; internal set; }
            public double Mvalue { get; internal set; }
        }

        public Record[] GetAllRecords()
        {
            // X and Y lose their flag signs; Z is used as stored, with no null-level substitution.
            // Field 6 is not read.
            return Enumerable.Range(0, RecordCount).Select(i => new Record
            {
                Vector = new Vec3D(Math.Abs(Field(i, 0)), Math.Abs(Field(i, 1)), Field(i, 2)),
                Chainage = Field(i, 3),
                TangentalBearing = Field(i, 4),
                Radius = Field(i, 5),
                Mvalue = Field(i, 7)
            }).ToArray();
        }

        public List<MxAlignmentEntityType> GetAlignmentEntityTypesList() => Kinds(10, Horizontal).Select(k => (MxAlignmentEntityType)k).ToList();

        public List<MxProfileEntityType> GetProfileEntityTypesList() => Kinds(11, Vertical).Select(k => (MxProfileEntityType)k).ToList();

        /// <summary>The element name of each point (field 10 horizontal, 11 vertical) as an index into names; 0 if unknown.</summary>
        IEnumerable<int> Kinds(int field, string[] names)
        {
            // Each name is read as 8 bytes from field 10 or 11. Array.IndexOf gives -1 for an
            // unknown name, which Math.Max turns into 0.
            return Enumerable.Range(0, RecordCount).Select(i => Math.Max(0, Array.IndexOf(names, Chars(i, field, 8))));
        }
    }

    public class MxBreaklineEdge
    {
        internal MxBreaklineEdge(int a, int b, string reference)
        {
            IndexA = a;
            IndexB = b;
            Reference = reference;
        }

        /// <summary>
        /// IndexA and IndexB are positions in Points.
        /// </summary>
        public int IndexA { get; }
        public int IndexB { get; }
        public string Reference { get; internal set; }
    }

    /// <summary>Triangle strings (format sections 12 and 19); NumRecords is the number of triangles.</summary>
    public class MxTriangulation : MxElement
    {
        /// <summary>
        /// A triangle whose int32 at offset 60 of its link block equals this value is treated as
        /// null.
        /// </summary>
        const int NullGroup = 0x4C4C554E;
        /// <summary>
        /// corners has three entries per kept triangle, each an index into Points; links holds each
        /// entry's point label at the same position.
        /// </summary>
        int[] corners;
        string[] links;

        public int NumRecords => RecordCount;
        public List<Vec3D> Points { get; private set; }
        public List<MxBreaklineEdge> BreaklineEdges { get; private set; } = new List<MxBreaklineEdge>();

        /// <summary>
        /// Loaded means Points was built, not that Data holds bytes; this Load never sets Data.
        /// </summary>
        internal override bool IsLoaded => Points != null;

        internal override string Load(byte[] data, MxReader reader, MxModel model)
        {
            reader.RaiseTriangleOptimization(model.Name, Name, 0, 0);
            var kept = new List<Vec3D>();
            var keptLinks = new List<string>();
            var corner = new Vec3D[3];
            for (int t = 0; t < RecordCount; t++)
            {
                // Each record holds 10 triangles: 136-byte corner blocks from offset 0 and 64-byte
                // link blocks from offset 1364. Example: triangle 23 is slot 3 of the third
                // record, so d = 4032 + 408 = 4440 and k = 4032 + 1364 + 192 = 5588.
                int d = t / 10 * MxReader.RecordSize + 136 * (t % 10), k = t / 10 * MxReader.RecordSize + 1364 + 64 * (t % 10);
                for (int c = 0; c < 3; c++)
                {
                    // Each corner is x, y and z as three f64 values, and corners lie 24 bytes
                    // apart.
                    corner[c] = new Vec3D(BitConverter.ToDouble(data, d + 24 * c), BitConverter.ToDouble(data, d + 24 * c + 8), BitConverter.ToDouble(data, d + 24 * c + 16));
                    int adjoining = BitConverter.ToInt32(data, k + 12 + 4 * c);
                    // Adjoining triangle numbers sit at offsets 12, 16 and 20 of the link block.
                    // Values from 0 through RecordCount pass; the first one outside that range
                    // aborts the whole load before Points is rebuilt.
                    if (!reader.SkipAdjoiningTriangleData && (adjoining < 0 || adjoining > RecordCount))
                        return string.Format("Triangle {0} names adjoining triangle {1}, which does not exist.", t + 1, adjoining);
                }
                // A triangle is null when its first corner's Z is at most -998 or its group marker
                // matches. It is dropped only when SkipNullTriangles is set.
                bool isNull = corner[0].Z <= -998 || BitConverter.ToInt32(data, k + 60) == NullGroup;
                if ((isNull && reader.SkipNullTriangles) || corner.Any(OnEnclosingRectangle))
                    continue;
                for (int c = 0; c < 3; c++)
                {
                    kept.Add(corner[c]);
                    // The point labels of the three corners sit at offsets 48, 52 and 56.
                    keptLinks.Add(reader.SkipPointLabelReferences ? string.Empty : Link(data, k + 48 + 4 * c));
                }
            }
            // Shared points: each distinct corner once.
            var index = new Dictionary<(double, double, double), int>();
            // Corners are merged only when all three coordinates are exactly equal, so Points
            // lists each position once, in first-seen order.
            Points = new List<Vec3D>();
            corners = new int[kept.Count];
            for (int i = 0; i < kept.Count; i++)
            {
                var key = (kept[i].X, kept[i].Y, kept[i].Z);
                if (!index.TryGetValue(key, out int p))
                {
                    index.Add(key, p = Points.Count);
                    Points.Add(kept[i]);
                }
                corners[i] = p;
                // Progress is raised every 30000 corners and for the last corner, after the
                // opening call with zeros.
                if ((i + 1) % 30000 == 0 || i + 1 == kept.Count)
                    reader.RaiseTriangleOptimization(model.Name, Name, kept.Count, i + 1);
            }
            links = keptLinks.ToArray();
            return null;
        }

        internal override void Unload()
        {
            Points = null;
            corners = null;
            links = null;
            BreaklineEdges = new List<MxBreaklineEdge>();
        }

        /// <summary>
        /// A corner counts only when X and Y are both outside the bounds widened by 400, that is
        /// beyond a corner of the rectangle, not merely past one side.
        /// </summary>
        bool OnEnclosingRectangle(Vec3D v) => (v.X < MinX - 400 || v.X > MaxX + 400) && (v.Y < MinY - 400 || v.Y > MaxY + 400);

        static string Link(byte[] data, int at)
        {
            // A zero int32 means no label; the labels ____ and %FCE are also treated as none.
            string label = BitConverter.ToInt32(data, at) == 0 ? string.Empty : Chars(data, at, 4);
            return label == "____" || label == "%FCE" ? string.Empty : label;
        }

        /// <summary>Each distinct side of the kept triangles once; side k runs from corner k to corner k+1.</summary>
        internal bool BuildEdges()
        {
            // Needs a loaded triangulation; after Unload or a failed Load this returns false.
            if (corners == null)
                return false;
            BreaklineEdges = new List<MxBreaklineEdge>();
            var seen = new Dictionary<(int, int), MxBreaklineEdge>();
            for (int i = 0; i < corners.Length; i++)
            {
                // b is the next corner of the same triangle, wrapping from the third corner back
                // to the first: i = 5 gives 5 - 2 + 0 = 3.
                int a = corners[i], b = corners[i - i % 3 + (i + 1) % 3];
                // Keying on the sorted pair makes a side shared by two triangles a single edge,
                // kept in the direction of its first occurrence.
                var key = a < b ? (a, b) : (b, a);
                if (seen.TryGetValue(key, out MxBreaklineEdge edge))
                {
                    // A shared side takes the first non-empty label met across its occurrences.
                    if (edge.Reference.Length == 0)
                        edge.Reference = links[i];
                }
                else
                {
                    seen.Add(key, edge = new MxBreaklineEdge(a, b, links[i]));
                    BreaklineEdges.Add(edge);
                }
            }
            return true;
        }
    }
}

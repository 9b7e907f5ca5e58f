/*
 * Builds MX model file bytes for the tests from models and strings collected in memory. AddModel
 * and the Model and MxString builders only gather table data, encoded points and triangle writers.
 * ToBytes then lays everything out in one pass: the header record, one string-table record per
 * model, the data records, and finally the table entries, whose record and word positions are
 * known only once the data is placed. Records are fixed 2016-byte arrays numbered from 1 in the
 * order they are created. ToBytes resets that list, so each call rebuilds the whole file and
 * refreshes TableRecord, DataRecord and DataWord.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Mx.Tests
{
    /// <summary>
    /// Builds small MX model files (mx-model-file-format.md sections 16, 17 and 19): record 1 holds
    /// the model table and header, then one string-table record per model, then the point data
    /// (packed across records, triangles on fresh records), then the continuation records of
    /// string tables and of the model table (chained, more than 50 entries).
    /// </summary>
    public sealed class MxFileWriter
    {
        /// <summary>
        /// Every record is this long. Point data uses only the first DataArea bytes, and table
        /// records keep their chain link and two trailer values in the last 16 bytes.
        /// </summary>
        public const int RecordSize = 2016;
        readonly List<Model> models = new List<Model>();
        /// <summary>
        /// Filled by ToBytes; record n of the file is records[n - 1].
        /// </summary>
        List<byte[]> records;

        /// <summary>
        /// Models keep the order they were added, which is their order in the model table; the
        /// stamp is written into the entry as given.
        /// </summary>
        public Model AddModel(string name, bool triangulation = false, int stamp = 421010000)
        {
            var model = new Model { Name = name, Triangulation = triangulation, Stamp = stamp };
            models.Add(model);
            return model;
        }

        public void Save(string path) => File.WriteAllBytes(path, ToBytes());

        public byte[] ToBytes()
        {
            records = new List<byte[]>();
            // Record 1 takes the model-table entries, which Chain writes at the end, plus the
            // header trailer.
            byte[] header = NewRecord();
            // Each model reserves its first string-table record right after the header, so with
            // two models these are records 2 and 3.
            foreach (Model m in models)
                m.TableRecord = Table(NewRecord());
            // A writer with no models still gets one table record, giving a two-record file.
            if (models.Count == 0)
                Table(NewRecord());
            // at == DataArea means no data record is open, so the next point byte starts a new
            // record.
            int dataRecord = 0, at = DataArea;
            // Strings with neither points nor triangles get no data and no table entry.
            foreach (MxString s in models.SelectMany(m => m.Strings).Where(s => s.Count > 0))
            {
                if (s.Triangles.Count > 0)
                {
                    // Triangle strings start at the next record to be created and take one record
                    // per ten triangles, in slot t % 10; 11 triangles fill slots 0-9 of one record
                    // and slot 0 of the next.
                    s.DataRecord = records.Count + 1;
                    for (int t = 0; t < s.Triangles.Count; t++)
                    {
                        if (t % 10 == 0)
                            NewRecord();
                        s.Triangles[t](records[records.Count - 1], t % 10);
                    }
                    // Forces the next point string onto a fresh record instead of sharing the last
                    // triangle record.
                    at = DataArea;
                    continue;
                }
                // Otherwise a point string continues right after the previous string's bytes in
                // the same record.
                if (at == DataArea)
                    dataRecord = Next(ref at);
                s.DataRecord = dataRecord;
                // DataWord is the 1-based 4-byte word, so at = 24 gives word 7.
                s.DataWord = at / 4 + 1;
                foreach (byte b in s.Points.SelectMany(p => p))
                {
                    // Bytes run on into a new record once the 2000-byte data area is full, so one
                    // point may be split across two records.
                    if (at == DataArea)
                        dataRecord = Next(ref at);
                    records[dataRecord - 1][at++] = b;
                }
            }
            // Table entries are written last because they carry the DataRecord, DataWord and
            // TableRecord values set above; any continuation records therefore come after all data
            // records.
            foreach (Model m in models)
                Chain(m.TableRecord, m.Strings.Where(s => s.Count > 0).Select(s => (Action<byte[], int>)s.Entry).ToList(), true);
            // Record 1 is not pre-blanked, so its unused model entries stay zero bytes; only
            // continuation records get spaces.
            Chain(1, models.Select(m => (Action<byte[], int>)m.Entry).ToList(), false);
            // The first trailer value is one more than the number of records written, followed by
            // two fixed values.
            Put(header, 2004, records.Count + 1);
            Put(header, 2008, -320000);
            Put(header, 2012, 21000001);
            return records.SelectMany(r => r).ToArray();
        }

        /// <summary>
        /// Bytes 0-1999 of a record hold 50 entries of 40 bytes, or point data.
        /// </summary>
        const int DataArea = 2000;

        byte[] NewRecord()
        {
            var record = new byte[RecordSize];
            records.Add(record);
            return record;
        }

        /// <summary>
        /// Opens a fresh data record, resets the write position to 0 and returns the new record's
        /// 1-based number.
        /// </summary>
        int Next(ref int at)
        {
            NewRecord();
            at = 0;
            return records.Count;
        }

        /// <summary>
        /// Pre-fills all 50 entries with an 8-space label and sub-reference and writes the two
        /// fixed trailer values. It returns the number of the last-created record, so it must be
        /// given the record just made.
        /// </summary>
        int Table(byte[] record)
        {
            for (int e = 0; e < DataArea; e += 40)
                Chars(record, e, "", 8);
            Put(record, 2004, unchecked((int)0xFFC53D2C));
            Put(record, 2008, unchecked((int)0xFFDBED2D));
            return records.Count;
        }

        /// <summary>Writes 50 entries per record, starting in record first, and links the chain back to first.</summary>
        void Chain(int first, List<Action<byte[], int>> entries, bool stringTable)
        {
            int record = first;
            for (int i = 0; i < entries.Count; i++)
            {
                // Entries 50, 100 and so on start a new record, and the old record's link at byte
                // 2000 is set to point to it.
                if (i > 0 && i % 50 == 0)
                {
                    byte[] next = NewRecord();
                    if (stringTable)
                        Table(next);
                    else
                        for (int e = 0; e < DataArea; e += 40)
                            Chars(next, e, "", 32);
                    Put(records[record - 1], 2000, records.Count);
                    record = records.Count;
                }
                // Entry i sits at byte (i % 50) * 40; entry 53 lands at byte 120 of the chain's
                // second record.
                entries[i](records[record - 1], i % 50 * 40);
            }
            // The last record links back to the first and closes the ring. A one-record chain
            // links to itself, as in the value 1 at byte 2000 of the recipe test.
            Put(records[record - 1], 2000, first);
        }

        /// <summary>
        /// Writes an int32 in BitConverter's byte order at the given byte offset.
        /// </summary>
        internal static void Put(byte[] b, int at, int value) => BitConverter.GetBytes(value).CopyTo(b, at);

        /// <summary>
        /// Writes s as ASCII, padded with spaces to width.
        /// </summary>
        internal static void Chars(byte[] b, int at, string s, int width) => Encoding.ASCII.GetBytes(s.PadRight(width)).CopyTo(b, at);

        /// <summary>
        /// One model: its strings, plus a 40-byte model-table entry.
        /// </summary>
        public sealed class Model
        {
            public string Name;
            public bool Triangulation;
            public int Stamp;
            /// <summary>
            /// All strings in table order, including empty ones that ToBytes leaves out.
            /// </summary>
            public readonly List<MxString> Strings = new List<MxString>();

            /// <summary>The first string-table record, known after ToBytes.</summary>
            public int TableRecord { get; internal set; }

            /// <summary>
            /// The sub-reference is padded to four ASCII bytes, the size of its slot in the string
            /// entry.
            /// </summary>
            public MxString AddString(string label, int type, string subReference = "")
            {
                var s = new MxString(label, type, Encoding.ASCII.GetBytes(subReference.PadRight(4)));
                Strings.Add(s);
                return s;
            }

            public MxString AddContour(string label, double level)
            {
                // Type 7702 gives two 8-byte fields, x and y, so contour points store no z. The
                // level goes into the sub-reference slot as an int32 in thousandths, so 12.5 is
                // stored as 12500.
                var s = new MxString(label, 7702, BitConverter.GetBytes((int)(level * 1000)));
                Strings.Add(s);
                return s;
            }

            /// <summary>Text strings (format section 11): type 17dd with dims = 4 + ceil(longest / 4), at least 6.</summary>
            public MxString AddText(string label, params (double X, double Y, double Height, double Angle, string Text)[] texts)
            {
                // Each field past the fourth holds four text characters. A 15-character text gives
                // 4 + 18 / 4 = 8 fields, type 1708: four 8-byte fields (x, y, height, angle), then
                // four 4-byte fields from byte 32.
                int dims = Math.Max(6, 4 + (texts.Max(t => t.Text.Length) + 3) / 4);
                MxString s = AddString(label, 1700 + dims);
                foreach (var t in texts)
                {
                    byte[] p = s.Add(t.X, t.Y, t.Height, t.Angle);
                    // The text fills the zeroed fields from byte 32 on, and the field count chosen
                    // above leaves room for the longest text.
                    Encoding.ASCII.GetBytes(t.Text).CopyTo(p, 32);
                }
                return s;
            }

            /// <summary>
            /// Type 777712 has twelve fields, all 8 bytes.
            /// </summary>
            public MxString AddGeometry(string label) => AddString(label, 777712);

            /// <summary>
            /// Triangle strings carry sub-reference TRIN; ToBytes writes their triangles to records
            /// instead of storing them as points.
            /// </summary>
            public MxString AddTriangles(string label, int type = 7709) => AddString(label, type, "TRIN");

            /// <summary>
            /// Model-table entry: 28-character name, TRIA or spaces, first string-table record,
            /// stamp.
            /// </summary>
            internal void Entry(byte[] r, int at)
            {
                Chars(r, at, Name, 28);
                Chars(r, at + 28, Triangulation ? "TRIA" : "", 4);
                Put(r, at + 32, TableRecord);
                Put(r, at + 36, Stamp);
            }
        }

        /// <summary>
        /// One string. Its type fixes the field layout of every point, and it collects either
        /// encoded points or triangle writers, plus the X/Y values for its bounding box.
        /// </summary>
        public sealed class MxString
        {
            readonly string label;
            readonly int type;
            readonly byte[] subReference;
            /// <summary>
            /// Byte offset of each field within a point, and whether that field is 8 bytes wide,
            /// both decoded from the type.
            /// </summary>
            readonly int[] offsets;
            readonly bool[] wide;
            readonly List<(double X, double Y)> box = new List<(double, double)>();
            internal readonly List<byte[]> Points = new List<byte[]>();
            internal readonly List<Action<byte[], int>> Triangles = new List<Action<byte[], int>>();

            internal MxString(string label, int type, byte[] subReference)
            {
                this.label = label;
                this.type = type;
                this.subReference = subReference;
                // The type's last two digits give the field count. Each higher digit, from the
                // hundreds up, covers three fields, and bit f % 3 set means an 8-byte double. For
                // 704, digit 7 makes fields 0-2 doubles and the next digit, 0, makes field 3 a
                // 4-byte int: 28 bytes per point.
                int dims = type % 100, rest = type / 100, at = 0;
                offsets = new int[dims];
                wide = new bool[dims];
                for (int f = 0; f < dims; f++)
                {
                    // Moves to the next digit every three fields.
                    if (f > 0 && f % 3 == 0)
                        rest /= 10;
                    wide[f] = ((rest % 10) >> (f % 3) & 1) == 1;
                    offsets[f] = at;
                    at += wide[f] ? 8 : 4;
                }
                BytesPerPoint = at;
            }

            public int BytesPerPoint { get; }
            /// <summary>Where the data starts, known after ToBytes.</summary>
            public int DataRecord { get; internal set; }
            public int DataWord { get; internal set; } = 1;
            /// <summary>
            /// Number of points or triangles, written as the entry's count; ToBytes skips the
            /// string when it is zero.
            /// </summary>
            internal int Count => Points.Count + Triangles.Count;

            /// <summary>
            /// A point: fields 0, 1, 2 = x, y, z, then the extra fields. 8-byte fields take doubles, 4-byte
            /// fields int32 (thousandths for x, y, z). flag 1, 2, 3 = start, end, bearing discontinuity.
            /// </summary>
            public MxString Point(double x, double y, double z = 0, int flag = 0, params double[] more)
            {
                // Flags are stored as signs: bit 1 negates x and bit 2 negates y, so flag 3 stores
                // (-x, -y).
                Add(new[] { (flag & 1) != 0 ? -x : x, (flag & 2) != 0 ? -y : y, z }.Concat(more).ToArray());
                return this;
            }

            /// <summary>A geometry point (format sections 13 and 19); the element names are space padded.</summary>
            public MxString Geometry(double x, double y, double z, double chainage, double bearing, double radius, double mValue, string horizontal, string vertical)
            {
                // Fields 0-7 are x, y, z, chainage, bearing, radius, a zero and the m-value. Bytes
                // 64-79 are spaces, then the two element names go at 80 and 88.
                byte[] p = Add(x, y, z, chainage, bearing, radius, 0, mValue);
                Chars(p, 64, "", 16);
                Chars(p, 80, horizontal, 8);
                Chars(p, 88, vertical, 8);
                return this;
            }

            /// <summary>
            /// A triangle (format section 12): corners clockwise, group code (e.g. "NULL") and side links as
            /// 4-character labels, adjoining triangles 1-based (0 = none). Written as given.
            /// </summary>
            public MxString Triangle((double X, double Y, double Z) a, (double X, double Y, double Z) b, (double X, double Y, double Z) c,
                string group = null, string[] links = null, int[] adjacent = null)
            {
                var corners = new[] { a, b, c };
                // Corners at or below -998 do not widen the box.
                foreach (var v in corners.Where(v => v.Z > -998))
                    box.Add((v.X, v.Y));
                // ToBytes runs this writer with the record and the slot s, from 0 to 9.
                Triangles.Add((r, s) =>
                {
                    for (int k = 0; k < 3; k++)
                    {
                        // The corners of slot s start at byte 136 * s, as three doubles each.
                        BitConverter.GetBytes(corners[k].X).CopyTo(r, 136 * s + 24 * k);
                        BitConverter.GetBytes(corners[k].Y).CopyTo(r, 136 * s + 24 * k + 8);
                        BitConverter.GetBytes(corners[k].Z).CopyTo(r, 136 * s + 24 * k + 16);
                        // Per-slot groups of 64 bytes start at byte 1376: three adjacency ints,
                        // links at +36, group at +48. Slot 9 therefore writes its group at byte
                        // 2000, past the data area.
                        Put(r, 1376 + 64 * s + 4 * k, adjacent?[k] ?? 0);
                        // Null or empty links leave the field as zero bytes.
                        if (!string.IsNullOrEmpty(links?[k]))
                            Chars(r, 1412 + 64 * s + 4 * k, links[k], 4);
                    }
                    if (group != null)
                        Chars(r, 1424 + 64 * s, group, 4);
                });
                return this;
            }

            /// <summary>
            /// Encodes values into the type's layout. 8-byte fields take the double; 4-byte fields
            /// take the rounded value, in thousandths for fields 0-2 (1.2345 becomes 1235). Values
            /// past the field count are dropped and missing fields stay zero; at least two values
            /// are needed for the box.
            /// </summary>
            internal byte[] Add(params double[] values)
            {
                var p = new byte[BytesPerPoint];
                for (int f = 0; f < Math.Min(values.Length, wide.Length); f++)
                {
                    if (wide[f])
                        BitConverter.GetBytes(values[f]).CopyTo(p, offsets[f]);
                    else
                        Put(p, offsets[f], (int)Math.Round(f < 3 ? values[f] * 1000 : values[f]));
                }
                // Absolute values, so sign-flagged points widen the box as if they were unflagged.
                box.Add((Math.Abs(values[0]), Math.Abs(values[1])));
                Points.Add(p);
                return p;
            }

            /// <summary>The 40-byte string-table entry; the box as in format section 5.</summary>
            internal void Entry(byte[] r, int at)
            {
                Chars(r, at, label, 4);
                subReference.CopyTo(r, at + 4);
                Put(r, at + 8, type);
                Put(r, at + 12, Count);
                // The box is in whole units: floor of the minima and ceiling of the maxima, or 0
                // when there are no box values.
                int minX = box.Count == 0 ? 0 : (int)Math.Floor(box.Min(p => p.X)), maxX = box.Count == 0 ? 0 : (int)Math.Ceiling(box.Max(p => p.X));
                int minY = box.Count == 0 ? 0 : (int)Math.Floor(box.Min(p => p.Y)), maxY = box.Count == 0 ? 0 : (int)Math.Ceiling(box.Max(p => p.Y));
                // A zero-width box has its minimum lowered by one, so a single point at x = 1
                // gives minX 0 and maxX 1.
                Put(r, at + 16, minX == maxX ? minX - 1 : minX);
                Put(r, at + 20, minY == maxY ? minY - 1 : minY);
                Put(r, at + 24, maxX);
                Put(r, at + 28, maxY);
                // Set during ToBytes before Chain calls Entry.
                Put(r, at + 32, DataRecord);
                Put(r, at + 36, DataWord);
            }
        }
    }
}

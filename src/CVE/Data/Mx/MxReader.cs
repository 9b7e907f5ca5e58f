/*
 * Reads a file made of 2016-byte records, each a 2000-byte data area followed by a trailer whose
 * first int32 links to the next record. ReadContent follows the circular model-table chain from
 * record 1, and for each model its circular string-table chain, building MxModel and MxElement
 * objects without reading point data. The caller then marks elements selected and calls ReadData,
 * which reopens the file, reads each selected valid element's run and hands it to that element's
 * Load. Each call opens and closes its own stream. Problems inside the file are reported through
 * OnError and recorded on the model or element rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.CVE.Data.Mx
{
    /// <summary>
    /// Reads an MX model file (mx-model-file-format.md): ReadContent scans the model and string
    /// tables of FileName, ReadData reads the point data of the selected strings.
    /// </summary>
    public class MxReader : IDisposable
    {
        /// <summary>
        /// Offset 2000 of a record holds the next-record link. The string-table magic values sit at
        /// 2004 and 2008, and record 1 keeps a capacity code at 2008.
        /// </summary>
        internal const int RecordSize = 2016, DataSize = 2000;
        /// <summary>
        /// FourSpaces is four ASCII spaces read as one int32; a model entry with this value at
        /// offset 28 is a string model.
        /// </summary>
        const int TableMagic = unchecked((int)0xFFC53D2C), TableMagic2 = unchecked((int)0xFFDBED2D), FourSpaces = 0x20202020;

        FileStream stream;
        /// <summary>
        /// Open sets recordCount; ReadRecord adds to bytesRead for every record it reads.
        /// </summary>
        long recordCount, bytesRead;

        public string FileName { get; set; }
        public MxBuildTarget BuildTarget { get; set; }
        public bool KeepDataInMemory { get; set; }
        public bool SkipNullTriangles { get; set; }
        public bool SkipPointLabelReferences { get; set; }
        public bool SkipAdjoiningTriangleData { get; set; }
        /// <summary>Set for point-file surfaces; the shared points are built the same way either way.</summary>
        public bool OptimizedTriangleReading { get; set; }
        public MxModelCollection Data { get; } = new MxModelCollection();
        public int NumberOfSelectedElements => Data.All.Sum(m => m.SelectedElementCount);

        public event EventHandler<MxScanItemEventArgs> OnModelFound;
        public event EventHandler<MxProgressEventArgs> OnScanProgress;
        public event EventHandler<MxProgressEventArgs> OnReadProgress;
        public event EventHandler<MxErrorEventArgs> OnError;
        public event EventHandler<MxReadEventArgs> OnElementRead;
        public event EventHandler<MxTriangleOptimizerEventArgs> OnTriangleOptimization;

        /// <summary>
        /// Format section 19: whole 2016-byte records, at least 2, record 2's trailer holds the two
        /// string-table magic values and record 1's capacity code decodes.
        /// </summary>
        public bool IsMxModelFile(string path)
        {
            try
            {
                // Only I/O and access errors become false; other exceptions, such as one for a
                // malformed path, propagate.
                using (var s = File.OpenRead(path))
                    return HasMxHeader(s);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        static bool HasMxHeader(Stream s)
        {
            // A file that is not made of whole records, or has fewer than two, is rejected before
            // anything is read.
            if (s.Length % RecordSize != 0 || s.Length < 2 * RecordSize)
                return false;
            // The BinaryReader is left undisposed, since disposing it would close the stream that
            // ReadContent goes on reading.
            var r = new BinaryReader(s);
            s.Position = 2008;
            int capacity = r.ReadInt32();
            s.Position = RecordSize + 2004;
            // Record 1's capacity code must be at most -300000, and record 2's trailer must hold
            // both magic values.
            return r.ReadInt32() == TableMagic && r.ReadInt32() == TableMagic2 && capacity <= -300000;
        }

        /// <summary>Scans the model table and every model's string table; returns the bytes read.</summary>
        public long ReadContent()
        {
            // Earlier results are cleared first, so a failed scan leaves only the models found
            // before the failure.
            Data.Clear();
            Open(FileName);
            try
            {
                if (!HasMxHeader(stream))
                    throw new MxException(FileName + " is not an MX model file.", MxErrorReason.ModelReader, null, null);
                bytesRead = 0;
                var visited = new HashSet<int>();
                // The model table starts at record 1 and its chain is circular: the walk ends when
                // a link leads back to record 1.
                int record = 1;
                do
                {
                    // visited catches a cycle that never returns to record 1 and would otherwise
                    // loop forever.
                    if (!visited.Add(record))
                    {
                        Error(RecordOffset(record), "The model table chain loops at record " + record + ".");
                        break;
                    }
                    byte[] block = ReadRecord(record, null);
                    // Each record holds 50 model entries of 40 bytes.
                    for (int at = 0; at < DataSize; at += 40)
                        ScanModel(block, RecordOffset(record), at);
                    int next = BitConverter.ToInt32(block, DataSize);
                    // A link outside 1..recordCount ends the walk after the trailer's file offset
                    // has been reported.
                    if (next < 1 || next > recordCount)
                    {
                        Error(RecordOffset(record) + DataSize, "The model table chain points outside the file (record " + next + ").");
                        break;
                    }
                    record = next;
                }
                while (record != 1);
                OnScanProgress?.Invoke(this, new MxProgressEventArgs(stream.Length, 100, null));
                return bytesRead;
            }
            finally
            {
                // The stream is closed on every exit, including after the MxException for a non-MX
                // file.
                CloseFile();
            }
        }

        void ScanModel(byte[] block, long blockOffset, int at)
        {
            // Model entry: name in bytes 0 to 27, string-model marker at 28, first string-table
            // record at 32 (0 marks an unused slot), time stamp at 36.
            int table = BitConverter.ToInt32(block, at + 32);
            if (table == 0)
                return;
            var model = new MxModel(MxElement.Chars(block, at, 28));
            Data.Add(model);
            OnModelFound?.Invoke(this, new MxScanItemEventArgs(model.Name, TimeStamp(BitConverter.ToInt32(block, at + 36))));
            bool stringModel = BitConverter.ToInt32(block, at + 28) == FourSpaces;
            var visited = new HashSet<int>();
            // The string-table chain is circular too and ends when a link returns to the first
            // table record. Each record is checked for range, repeats and both magic values before
            // its entries are used.
            for (int record = table; ;)
            {
                string fault = record < 1 || record > recordCount ? "points outside the file (record " + record + ")"
                    : !visited.Add(record) ? "loops at record " + record : null;
                byte[] strings = fault == null ? ReadRecord(record, model.Name) : null;
                if (fault == null && (BitConverter.ToInt32(strings, 2004) != TableMagic || BitConverter.ToInt32(strings, 2008) != TableMagic2))
                    fault = "reaches record " + record + ", which is not a string table";
                if (fault != null)
                {
                    // Elements from earlier records of the chain stay in the model; the fault is
                    // reported at the model entry's offset.
                    model.TableError = "The string table chain " + fault + ".";
                    Error(blockOffset + at, model.Name + ": " + model.TableError);
                    return;
                }
                for (int entry = 0; entry < DataSize; entry += 40)
                {
                    // An entry whose data record is 0 is an unused slot.
                    if (BitConverter.ToInt32(strings, entry + 32) == 0)
                        continue;
                    MxElement element = MxElement.FromEntry(strings, entry, stringModel);
                    string problem = element.CheckRun(recordCount);
                    // A bad run is kept in the model but marked invalid, so ReadData skips it.
                    if (problem != null)
                    {
                        element.ErrorCondition = problem;
                        Error(element.DataOffset, model.Name + " " + element.Name + ": " + problem);
                    }
                    model.Elements.Add(element);
                }
                record = BitConverter.ToInt32(strings, DataSize);
                if (record == table)
                    return;
            }
        }

        /// <summary>Format section 4: the stamp as dd/MM/yy HH:mm:ss.</summary>
        static string TimeStamp(int stamp)
        {
            // The sign is ignored. The low four digits count ten-second steps from midnight, so t
            // = 4500 is 750 minutes, which is 12:30:00. Above them, the last two digits are the
            // day and the rest is a month count m: m % 12 of 0 means month 12, and the year is
            // 1989 + (m - 1) / 12, shown in two digits.
            long v = Math.Abs((long)stamp), t = v % 10000, d = v / 10000, m = d / 100;
            return string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}",
                d % 100, m % 12 == 0 ? 12 : m % 12, (1989 + (m - 1) / 12) % 100, t / 6 / 60, t / 6 % 60, t % 6 * 10);
        }

        /// <summary>Reads the data of every selected element; returns how many were read.</summary>
        public int ReadData(string fileName)
        {
            // Opens fileName, not FileName; the models from ReadContent are used as they stand.
            Open(fileName);
            try
            {
                // Only selected elements advance the progress count, so total is non-zero whenever
                // the division runs. The percentage uses the count from before this element.
                int total = NumberOfSelectedElements, done = 0, read = 0;
                foreach (MxModel model in Data.All)
                {
                    for (int i = 0; i < model.ElementCount; i++)
                    {
                        MxElement element = model[i];
                        if (!element.IsSelected)
                            continue;
                        OnReadProgress?.Invoke(this, new MxProgressEventArgs(element.DataOffset, done++ * 100 / total, model.Name));
                        // Invalid elements still count toward progress but are not read.
                        if (!element.IsValid)
                            continue;
                        // A failed Load marks the element invalid, so later build checks report
                        // that problem.
                        string problem = element.Load(ReadRun(element), this, model);
                        if (problem != null)
                        {
                            element.ErrorCondition = problem;
                            Error(element.DataOffset, model.Name + " " + element.Name + ": " + problem);
                            continue;
                        }
                        OnElementRead?.Invoke(this, new MxReadEventArgs(model, i));
                        read++;
                        // Without KeepDataInMemory, the data exists only while the OnElementRead
                        // handlers run.
                        if (!KeepDataInMemory)
                            element.Unload();
                    }
                }
                return read;
            }
            finally
            {
                CloseFile();
            }
        }

        /// <summary>The data run of an element: through the data areas of consecutive records (format section 8).</summary>
        byte[] ReadRun(MxElement element)
        {
            var data = new byte[element.RunLength];
            if (element is MxTriangulation)
            {
                // Triangle runs are whole records read in one go, trailers included, because Load
                // addresses triangles by record stride.
                stream.Position = RecordOffset(element.DataRecord);
                stream.Read(data, 0, data.Length);
                return data;
            }
            // Point runs skip every trailer. Example: a run starting at word 491 (byte 1960) with
            // 100 bytes takes 40 bytes from this record and 60 from the start of the next.
            int record = element.DataRecord, at = (element.DataWord - 1) * 4;
            for (int done = 0; done < data.Length; record++, at = 0)
            {
                int count = Math.Min(DataSize - at, data.Length - done);
                stream.Position = RecordOffset(record) + at;
                stream.Read(data, done, count);
                done += count;
            }
            return data;
        }

        /// <summary>
        /// Returns false when the triangulation holds no loaded corners.
        /// </summary>
        public bool GenerateSurfaceBreaklines(MxTriangulation triangulation) => triangulation.BuildEdges();

        internal void RaiseTriangleOptimization(string model, string element, int total, int current)
        {
            OnTriangleOptimization?.Invoke(this, new MxTriangleOptimizerEventArgs(model, element, total, current));
        }

        void Error(long offset, string text) => OnError?.Invoke(this, new MxErrorEventArgs(offset, text));

        /// <summary>
        /// Records are numbered from 1, so record 1 starts at offset 0.
        /// </summary>
        static long RecordOffset(int record) => (record - 1L) * RecordSize;

        byte[] ReadRecord(int record, string modelName)
        {
            var block = new byte[RecordSize];
            stream.Position = RecordOffset(record);
            stream.Read(block, 0, RecordSize);
            bytesRead += RecordSize;
            // The percentage is taken from the start of the record just read.
            OnScanProgress?.Invoke(this, new MxProgressEventArgs(stream.Position - RecordSize, (int)((stream.Position - RecordSize) * 100 / stream.Length), modelName));
            return block;
        }

        void Open(string fileName)
        {
            // Closing first lets ReadContent and ReadData be called repeatedly on one reader.
            CloseFile();
            try
            {
                stream = File.OpenRead(fileName);
                recordCount = stream.Length / RecordSize;
            }
            catch (Exception ex)
            {
                // Any open failure becomes an MxException that carries the original exception.
                throw new MxException("Cannot open " + fileName + ": " + ex.Message, MxErrorReason.ModelReader, null, null, ex);
            }
        }

        public void CloseFile()
        {
            // Can be called when no file is open; stream is null afterwards.
            stream?.Dispose();
            stream = null;
        }

        public void Dispose() => CloseFile();
    }
}

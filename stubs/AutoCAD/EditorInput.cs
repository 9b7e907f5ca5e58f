// Stand-in for the CAD host's .NET API (Autodesk.AutoCAD.EditorInput): the command line as text
// streams; an entity is picked by typing its handle.
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Cancel
    }

    public class PromptEntityResult
    {
        internal PromptEntityResult(ObjectId id)
        {
            ObjectId = id;
            Status = id.IsNull ? PromptStatus.Cancel : PromptStatus.OK;
        }

        public ObjectId ObjectId { get; }
        public PromptStatus Status { get; }
    }

    public class Editor
    {
        static TextWriter output;
        static TextReader input;
        readonly Document document;

        internal Editor(Document document)
        {
            this.document = document;
        }

        public static TextWriter Output
        {
            get { return output ?? System.Console.Out; }
            set { output = value; }
        }

        public static TextReader Input
        {
            get { return input ?? System.Console.In; }
            set { input = value; }
        }

        public void WriteMessage(string message)
        {
            Output.Write(message);
        }

        public void WriteMessage(string format, params object[] args)
        {
            Output.Write(string.Format(format, args));
        }

        /// <summary>
        /// Reads a hex handle from Input; an empty line, end of input, or a handle that names no
        /// entity of this drawing cancels.
        /// </summary>
        public PromptEntityResult GetEntity(string prompt)
        {
            Output.Write(prompt);
            string line = Input.ReadLine();
            ObjectId id = ObjectId.Null;
            if (line != null && long.TryParse(line.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long value))
            {
                DBObject obj = document.Database.Find(new Handle(value));
                if (obj is Entity)
                    id = obj.ObjectId;
            }
            return new PromptEntityResult(id);
        }
    }
}

// Stand-in for the CAD host's .NET API (Autodesk.AutoCAD.ApplicationServices): documents, each an
// in-memory drawing, and the application that holds them.
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        readonly AcadDocumentClass acadDocument;

        internal Document(string name)
        {
            Database = new Database();
            Editor = new Editor(this);
            acadDocument = new AcadDocumentClass(this, Directory.GetCurrentDirectory(), name);
        }

        public Editor Editor { get; }
        public Database Database { get; }
        public string CommandInProgress { get; set; } = string.Empty;

        /// <summary>
        /// What SendStringToExecute and SendCommand queued, for the host to run.
        /// </summary>
        public Queue<string> SentStrings { get; } = new Queue<string>();

        public object GetAcadDocument()
        {
            return acadDocument;
        }

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            SentStrings.Enqueue(command);
        }
    }

    public class DocumentCollection
    {
        Document active;
        int drawings;

        internal DocumentCollection()
        {
        }

        /// <summary>
        /// The first read opens an empty drawing.
        /// </summary>
        public Document MdiActiveDocument
        {
            get { return active ?? Add(string.Empty); }
            set { active = value; }
        }

        /// <summary>
        /// Opens a new empty drawing (the template is not read) and makes it the active one.
        /// </summary>
        public Document Add(string template)
        {
            active = new Document("Drawing" + ++drawings + ".dwg");
            return active;
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object AcadApplication { get; } = new AcadApplicationClass();
    }
}

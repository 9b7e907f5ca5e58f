using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.Civil.Mx
{
    /// <summary>
    /// The add-in's globals: the host objects that Initialize takes, the import options and the
    /// reader switches that Commands copies.
    /// </summary>
    public static class Gio
    {
        const string AeccApplicationProgId = "AeccXUiLand.AeccApplication.13.0";

        public static AcadApplication AppAcad { get; private set; }
        public static AcadDocument AcadDoc { get; private set; }
        public static AeccDocument AeccDoc { get; private set; }
        public static AeccDatabase AeccDb { get; private set; }
        public static Editor ActiveEditor { get; private set; }

        public static ImportOptions OptionsImport { get; set; }
        public static string FileName { get; set; } = string.Empty;
        public static string MxPath { get; set; } = string.Empty;
        public static bool BuildGeometry { get; set; } = true;

        public static bool KeepDataInMemory { get; set; }
        public static bool SkipNullTriangles { get; set; } = true;
        public static bool SkipPointLabelReferences { get; set; }
        public static bool SkipAdjoiningTriangleData { get; set; }

        /// <summary>
        /// Takes the host objects of the active drawing; false when one of them cannot be had.
        /// </summary>
        public static bool Initialize()
        {
            try
            {
                AppAcad = (AcadApplication)Application.AcadApplication;
                AcadDoc = AppAcad.ActiveDocument;
                AeccApplication aeccApplication = (AeccApplication)AppAcad.GetInterfaceObject(AeccApplicationProgId);
                AeccDoc = (AeccDocument)aeccApplication.ActiveDocument;
                AeccDb = (AeccDatabase)AeccDoc.Database;
                ActiveEditor = Application.DocumentManager.MdiActiveDocument.Editor;
            }
            catch
            {
                return false;
            }
            return AcadDoc != null && AeccDoc != null && AeccDb != null && ActiveEditor != null;
        }
    }
}

/*
 * Defines AutoCAD commands. One prints the entries of the Xrecord stored under a fixed key in the
 * extension dictionary of a picked entity. Another sets up an MxReader from Gio settings and
 * passes it, with a new MxImport, to a modal import form. A macro queues that import command
 * through RunCommand. Both commands call Gio.Initialize first and stop with a localized message if
 * it fails.
 */
using System;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.CVE.Data.Mx;
using AcadDoc = Autodesk.AutoCAD.Interop.AcadDocument;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;


namespace Autodesk.Civil.Mx
{
  public class Commands
  {
    #region XRecord debug and test functions

    [CommandMethod("GenioShowXRecord")]
    public static void GenioShowXRecord()
    {
      Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
      if (!Gio.Initialize())
        ed.WriteMessage(Localizer.GetString("ErrFailedToInitializeGlobals") + "\n");
      else
      {
        // The transaction is only read from, and the finally block disposes it on every path,
        // including the early return when no entity was picked.
        Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();
        // Any failure here, such as an entity with no extension dictionary or no entry under the
        // key, is caught by the empty catch, so the command ends without output.
        try
        {
          ObjectId eid = ed.GetEntity(Localizer.GetString("AskSelectXRecordEntity") + "\n").ObjectId;
          if (eid == ObjectId.Null)
            return;
          ObjectId dictId = trans.GetObject(eid, OpenMode.ForRead).ExtensionDictionary;
          DBDictionary dict = (DBDictionary)trans.GetObject(dictId, OpenMode.ForRead);
          Xrecord xrec = (Xrecord)trans.GetObject(dict.GetAt("MXGENIO1"), OpenMode.ForRead);
          ed.WriteMessage("XRecord items:\n");
          foreach (TypedValue tv in xrec.Data)
            ed.WriteMessage(string.Format("TypedCode = {0}, Value = '{1}'\n", tv.TypeCode, tv.Value));
        }
        catch
        {
        }
        finally
        {
          trans.Dispose();
        }
      }
    }
    #endregion
            
    #region Macro commands
 
    /// <summary>
    /// Has no CommandMethod attribute, so other code calls it to start the import as a queued
    /// command.
    /// </summary>
    public static void ModelFileImportMacro()
    {
      RunCommand("ModelFileImport");
    }

    #endregion

    #region Undocumented command(s)!

    [CommandMethod("ModelFileImport")]
    public static void MxImport()
    {
      Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
      if (!Gio.Initialize())
      {
        editor.WriteMessage(Localizer.GetString("ErrFailedToInitializeGlobals") + "\n");
      }
      else
      {
        // Configure the reader from the global settings
        MxReader mxReader = new MxReader();
        mxReader.BuildTarget = MxBuildTarget.Native;
        // Options are read from Gio on each run, so a changed setting takes effect on the next
        // import.
        mxReader.KeepDataInMemory = Gio.KeepDataInMemory;
        mxReader.SkipNullTriangles = Gio.SkipNullTriangles;
        mxReader.SkipPointLabelReferences = Gio.SkipPointLabelReferences;
        mxReader.SkipAdjoiningTriangleData = Gio.SkipAdjoiningTriangleData;

        // Construct new importer and display dialog.
        MxImport mxImport = new MxImport();
        MxImportForm importForm = new MxImportForm(mxReader, mxImport);
        // ShowDialog blocks until the form closes, and only then is the form disposed.
        importForm.ShowDialog();
        importForm.Dispose();
        
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
      }
    }
    #endregion
    private static void RunCommand(string commandString)
    {
      Document currentDocument = Application.DocumentManager.MdiActiveDocument;
      //we add Control+C as a part of commandstring to cancel any ongoing command to start this command
      if (!string.IsNullOrEmpty(currentDocument.CommandInProgress))
        ((AcadDoc)currentDocument.GetAcadDocument()).SendCommand(((char)3).ToString() + ((char)3).ToString());

      // Queues the command and a newline on the active document, activating it and echoing the
      // command.
      currentDocument.SendStringToExecute(commandString + "\n", true, false, true);
    }
  }
}

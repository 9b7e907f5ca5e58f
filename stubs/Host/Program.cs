// Stand-in for the CAD host program: opens an empty drawing, loads the add-in from this folder, runs
// the commands named on standard input (and what they send to the command line) and, at the end of
// input, lists the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

static class Program
{
    static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

    [STAThread]
    static void Main()
    {
        Document document = Application.DocumentManager.MdiActiveDocument;
        string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        // Only the public static methods of the exported types of one named assembly are
        // registered, keyed by GlobalName without regard to case; the host also runs instance
        // command methods and loads add-ins by other means.
        foreach (Type type in Assembly.LoadFrom(Path.Combine(folder, "Autodesk.Civil.Mx.dll")).GetExportedTypes())
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                foreach (CommandMethodAttribute attribute in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    commands[attribute.GlobalName] = method;

        string line;
        while ((line = Editor.Input.ReadLine()) != null)
        {
            Run(document, line);
            while (document.SentStrings.Count > 0)
                foreach (string name in document.SentStrings.Dequeue().Replace("\u0003", "").Split('\n'))
                    Run(document, name);
        }
        List(document);
    }

    static void Run(Document document, string name)
    {
        name = name.Trim();
        if (name.Length == 0)
            return;
        Console.WriteLine("Command: " + name);
        if (!commands.TryGetValue(name, out MethodInfo method))
        {
            Console.WriteLine("Unknown command \"" + name + "\".");
            return;
        }
        document.CommandInProgress = name;
        try
        {
            method.Invoke(null, null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Command " + name + " failed: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        finally
        {
            document.CommandInProgress = string.Empty;
        }
    }

    static string F(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    static string P(params double[] values) => "(" + string.Join(" ", values.Select(F)) + ")";

    static string P(Point3d point) => P(point.X, point.Y, point.Z);

    /// <summary>Writes the line, then the object's MXGENIO1 xrecord values, if it has them, below it.</summary>
    static void Write(Transaction transaction, string indent, string text, DBObject obj)
    {
        Console.WriteLine(indent + text);
        if (obj.ExtensionDictionary.IsNull)
            return;
        DBDictionary dictionary = (DBDictionary)transaction.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);
        Xrecord xrecord = (Xrecord)transaction.GetObject(dictionary.GetAt("MXGENIO1"), OpenMode.ForRead);
        Console.WriteLine(indent + "  MXGENIO1 '" + string.Join("' '", xrecord.Data.Select(v => Convert.ToString(v.Value, CultureInfo.InvariantCulture))) + "'");
    }

    static void List(Document document)
    {
        Database database = document.Database;
        AcadLayers layers = ((AcadDocument)document.GetAcadDocument()).Layers;
        Console.WriteLine("Layers:");
        for (int i = 0; i < layers.Count; ++i)
            Console.WriteLine("  \"" + layers.Item(i).Name + "\" colour " + (int)layers.Item(i).color);

        using (Transaction transaction = database.TransactionManager.StartTransaction())
        {
            Console.WriteLine("Entities:");
            foreach (ObjectId id in (BlockTableRecord)transaction.GetObject(database.CurrentSpaceId, OpenMode.ForRead))
            {
                Entity entity = (Entity)transaction.GetObject(id, OpenMode.ForRead);
                string text = entity.Handle + " " + entity.GetType().Name + " layer \"" + entity.Layer + "\"";
                if (entity is Polyline3d polyline3d)
                    text += (polyline3d.Closed ? " closed" : "") + " vertices " + string.Join(" ", polyline3d.Vertices.Select(P));
                else if (entity is Polyline2d polyline2d)
                    text += (polyline2d.Closed ? " closed" : "") + " vertices " + string.Join(" ", polyline2d.Vertices.Select(P));
                else if (entity is MText mtext)
                    text += " at " + P(mtext.Location) + " height " + F(mtext.TextHeight) + " rotation " + F(mtext.Rotation) + " text \"" + mtext.Contents + "\"";
                Write(transaction, "  ", text, entity);
            }

            CivilDatabase civil = CivilDatabase.Of(database);
            Console.WriteLine("Points:");
            foreach (CivilPoint point in civil.Points)
                Write(transaction, "  ", point.Number + " " + P(point.Location) + " handle " + point.Handle + " layer \"" + point.Layer +
                    "\" description \"" + point.Description + "\" format \"" + point.DescriptionFormat + "\" style " + (point.Style?.Name ?? "none") +
                    " label style " + (point.LabelStyle?.Name ?? "none"), point);

            Console.WriteLine("Surfaces:");
            foreach (CivilSurface surface in civil.Surfaces)
            {
                Write(transaction, "  ", surface.Handle + " \"" + surface.Name + "\" description \"" + surface.Description +
                    "\" style \"" + surface.Style + "\" layer \"" + surface.Layer + "\" " + (surface.Built ? "built" : "not built") + ", " +
                    surface.FilePoints.Count + " points from point files, " + surface.BreaklineVertices.Count + " breaklines", surface);
                foreach (double[] point in surface.FilePoints)
                    Console.WriteLine("    point " + F(point[0]) + " " + P(point.Skip(1).ToArray()));
                foreach (Point3d[] vertices in surface.BreaklineVertices)
                    Console.WriteLine("    breakline " + string.Join(" ", vertices.Select(P)));
            }

            Console.WriteLine("Sites:");
            foreach (CivilSite site in civil.Sites)
            {
                Console.WriteLine("  \"" + site.Name + "\"");
                foreach (CivilAlignment alignment in site.Alignments)
                    ListAlignment(transaction, "    ", alignment);
            }
            Console.WriteLine("Siteless alignments:");
            foreach (CivilAlignment alignment in civil.AlignmentsSiteless)
                ListAlignment(transaction, "  ", alignment);
        }
    }

    static void ListAlignment(Transaction transaction, string indent, CivilAlignment alignment)
    {
        Write(transaction, indent, alignment.Handle + " alignment \"" + alignment.Name + "\" layer \"" + alignment.Layer + "\" style \"" + alignment.Style +
            "\" label set \"" + alignment.LabelStyleSet + "\" stations " + F(alignment.StartingStation) + " to " + F(alignment.EndingStation), alignment);
        foreach (CivilAlignmentEntity entity in alignment.Entities)
        {
            Point3d start = entity.Points[0];
            Console.WriteLine(indent + "  " + entity.Id + " " + entity.Kind + " from " + P(start.X, start.Y) + " to " +
                P(entity.EndEasting, entity.EndNorthing) + " length " + F(entity.Length));
        }
        foreach (CivilProfile profile in alignment.Profiles)
        {
            Write(transaction, indent + "  ", profile.Handle + " profile \"" + profile.Name + "\" " + profile.Type + " layer \"" + profile.Layer +
                "\" style \"" + profile.Style + "\"", profile);
            foreach (CivilProfileEntity entity in profile.Entities)
                Console.WriteLine(indent + "    " + entity.Kind + " from " + P(entity.Start) + " to " + P(entity.End));
        }
        foreach (CivilProfileView view in alignment.ProfileViews)
            Write(transaction, indent + "  ", view.Handle + " profile view \"" + view.Name + "\" layer \"" + view.Layer + "\" style \"" + view.Style +
                "\" at " + P(view.X, view.Y) + " size " + F(view.Width) + " x " + F(view.Height), view);
    }
}

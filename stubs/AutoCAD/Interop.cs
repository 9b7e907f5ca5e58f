// Stand-in for the CAD host's COM interop (Autodesk.AutoCAD.Interop): the application and
// document interfaces, and classes that implement them over the in-memory drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
    public interface AcadApplication
    {
        AcadDocument ActiveDocument { get; }
        void ZoomExtents();
        object GetInterfaceObject(string progId);
    }

    public interface AcadDocument
    {
        AcadLayers Layers { get; }
        string Path { get; }
        string Name { get; }
        object GetVariable(string name);
        void SendCommand(string command);
    }

    public class AcadApplicationClass : AcadApplication
    {
        internal AcadApplicationClass()
        {
        }

        public AcadDocument ActiveDocument
        {
            get { return (AcadDocument)ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.GetAcadDocument(); }
        }

        public void ZoomExtents()
        {
            ((AcadDocumentClass)ActiveDocument).ZoomExtents();
        }

        /// <summary>
        /// Creates the class whose [ProgId] is progId, from the loaded assemblies or else from the
        /// .dll files beside this assembly.
        /// </summary>
        public object GetInterfaceObject(string progId)
        {
            // Unlike the host, which resolves a ProgID through its COM registration, this stub
            // looks for a [ProgId] attribute on the loaded types, then loads every .dll beside
            // this assembly and looks again.
            Type type = FindProgId(progId);
            if (type == null)
            {
                foreach (string file in Directory.GetFiles(System.IO.Path.GetDirectoryName(typeof(AcadApplicationClass).Assembly.Location), "*.dll"))
                {
                    try
                    {
                        Assembly.LoadFrom(file);
                    }
                    catch (BadImageFormatException)
                    {
                    }
                }
                type = FindProgId(progId);
            }
            if (type == null)
                throw new COMException("Problem in loading application: invalid class string " + progId, unchecked((int)0x800401F3));
            return Activator.CreateInstance(type);
        }

        static Type FindProgId(string progId)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                IEnumerable<Type> types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null);
                }
                foreach (Type type in types)
                {
                    ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
                    if (attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase))
                        return type;
                }
            }
            return null;
        }
    }

    public class AcadDocumentClass : AcadDocument
    {
        readonly Document document;

        internal AcadDocumentClass(Document document, string path, string name)
        {
            this.document = document;
            Path = path;
            Name = name;
        }

        public AcadLayers Layers
        {
            get { return document.Database.Layers; }
        }

        public string Path { get; }
        public string Name { get; }

        /// <summary>
        /// The drawing extents at the last ZoomExtents; null before it.
        /// </summary>
        public double[] ZoomedMin { get; private set; }
        public double[] ZoomedMax { get; private set; }

        /// <summary>
        /// Knows "ExtMin" and "ExtMax": corners of the box around every entity with geometry,
        /// {0, 0, 0} when there is none.
        /// </summary>
        public object GetVariable(string name)
        {
            // This stub knows only these two variables and throws for any other, whereas the host
            // answers every system variable; here the extents are recomputed on each call.
            if (string.Equals(name, "ExtMin", StringComparison.OrdinalIgnoreCase))
                return Extents()[0];
            if (string.Equals(name, "ExtMax", StringComparison.OrdinalIgnoreCase))
                return Extents()[1];
            throw new ArgumentException("Unknown system variable " + name + ".");
        }

        public void SendCommand(string command)
        {
            // This stub only queues the string on the document for the host loop below to run
            // after the current command returns.
            document.SentStrings.Enqueue(command);
        }

        internal void ZoomExtents()
        {
            // Unlike the host, which changes the view, this stub only records the extents.
            double[][] extents = Extents();
            ZoomedMin = extents[0];
            ZoomedMax = extents[1];
        }

        double[][] Extents()
        {
            double[] min = null;
            double[] max = null;
            foreach (Entity entity in document.Database.Objects.OfType<Entity>())
            {
                Extents3d box;
                try
                {
                    box = entity.GeometricExtents;
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                double[] lo = { box.MinPoint.X, box.MinPoint.Y, box.MinPoint.Z };
                double[] hi = { box.MaxPoint.X, box.MaxPoint.Y, box.MaxPoint.Z };
                if (min == null)
                {
                    min = lo;
                    max = hi;
                    continue;
                }
                for (int i = 0; i < 3; i++)
                {
                    min[i] = Math.Min(min[i], lo[i]);
                    max[i] = Math.Max(max[i], hi[i]);
                }
            }
            return new[] { min ?? new double[3], max ?? new double[3] };
        }
    }
}

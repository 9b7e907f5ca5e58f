// Stand-in for the CAD host's .NET API (Autodesk.AutoCAD.DatabaseServices): ids, handles and the
// objects of the in-memory drawing (Database.cs holds the drawing and its transactions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }

    public enum DxfCode
    {
        Text = 1
    }

    public enum Poly2dType
    {
        SimplePoly
    }

    public enum Poly3dType
    {
        SimplePoly
    }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString()
        {
            return Value.ToString("X");
        }
    }

    public struct ObjectId
    {
        internal ObjectId(Database database, Handle handle)
        {
            Database = database;
            Handle = handle;
        }

        public static ObjectId Null
        {
            get { return default(ObjectId); }
        }

        internal Database Database { get; }
        public Handle Handle { get; }

        public bool IsNull
        {
            get { return Database == null; }
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.Database == b.Database && a.Handle.Value == b.Handle.Value;
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId other && this == other;
        }

        public override int GetHashCode()
        {
            return Handle.Value.GetHashCode();
        }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer : IEnumerable<TypedValue>
    {
        readonly List<TypedValue> values;

        public ResultBuffer(params TypedValue[] values)
        {
            this.values = new List<TypedValue>(values);
        }

        public TypedValue[] AsArray()
        {
            return values.ToArray();
        }

        public IEnumerator<TypedValue> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DoubleCollection : Collection<double>
    {
    }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }

        public Handle Handle
        {
            get { return ObjectId.Handle; }
        }

        public Database Database { get; internal set; }

        /// <summary>
        /// Null until CreateExtensionDictionary.
        /// </summary>
        public ObjectId ExtensionDictionary { get; private set; }

        /// <summary>
        /// Adds a DBDictionary to the object's database, unless the object has one already.
        /// </summary>
        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull)
                return;
            if (Database == null)
                throw new InvalidOperationException("The object is not in a database.");
            ExtensionDictionary = Database.Add(new DBDictionary());
            Database.OnUndo(() => ExtensionDictionary = ObjectId.Null);
        }
    }

    public class Entity : DBObject, Autodesk.AutoCAD.Interop.Common.AcadObject
    {
        public string Layer { get; set; } = "0";

        public object AcadObject
        {
            // The entity itself, which implements the COM interface in this stub; the host hands
            // back a separate COM object that wraps the entity.
            get { return this; }
        }

        string Autodesk.AutoCAD.Interop.Common.AcadObject.Handle
        {
            get { return Handle.ToString(); }
        }

        /// <summary>
        /// The box around the entity's geometry; throws InvalidOperationException if it has none.
        /// </summary>
        public virtual Extents3d GeometricExtents
        {
            // The host throws its own Autodesk.AutoCAD.Runtime.Exception for an entity without
            // extents, not InvalidOperationException, so a catch written for one misses the other.
            get { throw new InvalidOperationException("The entity has no geometry."); }
        }

        internal BlockTableRecord Owner { get; set; }

        internal static Extents3d ExtentsOf(ICollection<Point3d> points)
        {
            if (points.Count == 0)
                throw new InvalidOperationException("The entity has no geometry.");
            return new Extents3d(
                new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
        }
    }

    public class Polyline3d : Entity
    {
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            foreach (Point3d vertex in vertices)
                Vertices.Add(vertex);
            Closed = closed;
        }

        /// <summary>
        /// The host's Polyline3d has no Vertices collection; its vertices are separate vertex
        /// objects reached by enumerating the polyline.
        /// </summary>
        public Point3dCollection Vertices { get; } = new Point3dCollection();
        public bool Closed { get; }

        public override Extents3d GeometricExtents
        {
            get { return ExtentsOf(Vertices); }
        }
    }

    /// <summary>
    /// A polyline in a plane parallel to XY: the vertices' Z is replaced by the elevation. Widths
    /// and bulges are not kept.
    /// </summary>
    public class Polyline2d : Entity
    {
        public Polyline2d(Poly2dType type, Point3dCollection vertices, double elevation, bool closed,
            double startWidth, double endWidth, DoubleCollection bulges)
        {
            foreach (Point3d vertex in vertices)
                Vertices.Add(new Point3d(vertex.X, vertex.Y, elevation));
            Closed = closed;
        }

        public Point3dCollection Vertices { get; } = new Point3dCollection();
        public bool Closed { get; }

        public override Extents3d GeometricExtents
        {
            get { return ExtentsOf(Vertices); }
        }
    }

    /// <summary>
    /// Without fonts the text has no measured size: its extents are its location.
    /// </summary>
    public class MText : Entity
    {
        public string Contents { get; set; } = string.Empty;
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public double Rotation { get; set; }

        public override Extents3d GeometricExtents
        {
            get { return new Extents3d(Location, Location); }
        }
    }

    /// <summary>
    /// The model space; enumerates the ids of the entities appended to it, in order.
    /// </summary>
    public class BlockTableRecord : DBObject, IEnumerable<ObjectId>
    {
        internal BlockTableRecord()
        {
        }

        public ObjectId AppendEntity(Entity entity)
        {
            ObjectId id = Database.Add(entity);
            entity.Owner = this;
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return Database.Objects.OfType<Entity>().Where(e => e.Owner == this).Select(e => e.ObjectId).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DBDictionary : DBObject
    {
        readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Adds the object to the database if it is not in it yet; an object the key held before
        /// is erased.
        /// </summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (newValue.ObjectId.IsNull)
                Database.Add(newValue);
            bool had = entries.TryGetValue(searchKey, out ObjectId old);
            entries[searchKey] = newValue.ObjectId;
            if (had && old != newValue.ObjectId)
                Database.Erase(old);
            Database.OnUndo(() =>
            {
                if (had)
                    entries[searchKey] = old;
                else
                    entries.Remove(searchKey);
            });
            return newValue.ObjectId;
        }

        public ObjectId GetAt(string entryName)
        {
            // The host throws its own runtime exception for a missing key rather than
            // KeyNotFoundException.
            if (!entries.TryGetValue(entryName, out ObjectId id))
                throw new KeyNotFoundException("No entry " + entryName + " in the dictionary.");
            return id;
        }
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public sealed class HostApplicationServices
    {
        HostApplicationServices()
        {
        }

        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>
        /// The active document's drawing.
        /// </summary>
        public static Database WorkingDatabase
        {
            // Always follows the active document here, and opens an empty drawing if none is
            // active; in the host this property can also be set to another database.
            get { return ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database; }
        }

        public string MachineRegistryProductRootKey
        {
            // A fixed path in this stub; the host reports the registry key of the product actually
            // installed.
            get { return @"Software\CadHost\R23.0\Host-0000:409"; }
        }
    }
}

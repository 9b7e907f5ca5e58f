// Stand-in for the CAD host's .NET API (Autodesk.AutoCAD.Geometry): plain points.
using System.Collections.ObjectModel;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public class Point3dCollection : Collection<Point3d>
    {
    }
}

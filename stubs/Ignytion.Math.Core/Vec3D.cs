// Stand-in for the outside math library (Ignytion.Math.Core): only the 3D vector that the reader
// and the add-in use.
namespace Ignytion.Math.Core
{
    public struct Vec3D
    {
        public Vec3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}

// Stand-in for the robot driver's taught point (DriverLibrary.Point3D).
using Newtonsoft.Json;

namespace DriverLibrary
{
    public class Point3D
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float R { get; set; }

        public Point3D() { }

        public Point3D(float x, float y, float z, float r)
        {
            X = x; Y = y; Z = z; R = r;
        }

        /// <summary>The rotation under the name some callers use; it is R.</summary>
        [JsonIgnore]
        public float Rotate { get => R; set => R = value; }

        public Point3D Clone()
        {
            return new Point3D(X, Y, Z, R);
        }
        public float P { get; set; }
        public float S { get; set; }

        /// <summary>Other spellings of the fourth coordinate.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public float W { get => R; set => R = value; }
        [Newtonsoft.Json.JsonIgnore]
        public float Rh { get => R; set => R = value; }

        /// <summary>A point from double coordinates, with no rotation.</summary>
        public Point3D(double x, double y, double z) : this((float)x, (float)y, (float)z, 0f) { }

        /// <summary>The point's coordinates as an array, as the nozzle teaching fills them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double[] value { get; } = new double[3];
    }
}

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

        /// <summary>The coordinates as the tuple items some callers read: X, Y, Z, R.</summary>
        [JsonIgnore] public float Item1 => X;
        [JsonIgnore] public float Item2 => Y;
        [JsonIgnore] public float Item3 => Z;
        [JsonIgnore] public float Item4 => R;

        public Point3D Clone()
        {
            return new Point3D(X, Y, Z, R);
        }

        /// <summary>The point as the screens show it: its coordinates.</summary>
        public override string ToString() => $"({X}, {Y}, {Z}, {R})";
        public float P { get; set; }
        public float S { get; set; }

        /// <summary>Other spellings of the fourth coordinate.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public float W { get => R; set => R = value; }
        [Newtonsoft.Json.JsonIgnore]
        public float Rh { get => R; set => R = value; }

        /// <summary>The offsets taught with the point, and the shorter names some callers use for them.</summary>
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float OffsetZ { get; set; }
        public float OffsetR { get; set; }
        [JsonIgnore]
        public float offX { get => OffsetX; set => OffsetX = value; }
        [JsonIgnore]
        public float offY { get => OffsetY; set => OffsetY = value; }
        [JsonIgnore]
        public float offZ { get => OffsetZ; set => OffsetZ = value; }
        [JsonIgnore]
        public float offR { get => OffsetR; set => OffsetR = value; }

        [JsonIgnore]
        public float XOffset { get => OffsetX; set => OffsetX = value; }
        [JsonIgnore]
        public float YOffset { get => OffsetY; set => OffsetY = value; }
        [JsonIgnore]
        public float ZOffset { get => OffsetZ; set => OffsetZ = value; }
        [JsonIgnore]
        public float ROffset { get => OffsetR; set => OffsetR = value; }

        public float Speed { get; set; }
        public float Acceleration { get; set; }
        public float Deceleration { get; set; }
        public float Tolerance { get; set; }
        [JsonIgnore]
        public float x { get => X; set => X = value; }
        [JsonIgnore]
        public float y { get => Y; set => Y = value; }
        [JsonIgnore]
        public float z { get => Z; set => Z = value; }
        [JsonIgnore]
        public float r { get => R; set => R = value; }
        [JsonIgnore]
        public float offsetx { get => OffsetX; set => OffsetX = value; }
        [JsonIgnore]
        public float offsety { get => OffsetY; set => OffsetY = value; }
        [JsonIgnore]
        public float offsetz { get => OffsetZ; set => OffsetZ = value; }
        [JsonIgnore]
        public float offsetr { get => OffsetR; set => OffsetR = value; }
        public float R1 { get => R; set => R = value; }

        public Point3D(float x, float y, float z)
        {
            X = x; Y = y; Z = z;
        }

        /// <summary>A point from double coordinates, with no rotation.</summary>
        public Point3D(double x, double y, double z) : this((float)x, (float)y, (float)z, 0f) { }

        /// <summary>The point's coordinates as an array, as the nozzle teaching fills them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double[] value { get; } = new double[3];
    }
}

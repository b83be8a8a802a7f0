// Stand-in for the robot driver's taught point (DriverLibrary.Point3D).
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

        /// <summary>Other spellings of the fourth coordinate.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public float W { get => R; set => R = value; }
        [Newtonsoft.Json.JsonIgnore]
        public float Rh { get => R; set => R = value; }
    }
}

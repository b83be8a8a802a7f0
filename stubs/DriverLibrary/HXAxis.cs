// Stand-in for the robot driver's axis state (DriverLibrary.HXAxis): one simulated axis as its
// component reports it.
namespace DriverLibrary
{
    public class HXAxis
    {
        public string Name { get; set; }
        public float Posission { get; set; }

        /// <summary>The position, as the callers that spell it so read it.</summary>
        public float Position { get => Posission; set => Posission = value; }

        /// <summary>0 while the axis stands; the simulated axes reach their targets at once.</summary>
        public int IsMove { get; set; }

        public float FsLimit { get; set; } = 500f;
        public float RsLimit { get; set; }
        public float MaxAxisLengthmm { get; set; } = 100f;
        public AxisCategory AxisCategory { get; set; }
    }
}

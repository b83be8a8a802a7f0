// Stand-in for the robot driver's axis state (DriverLibrary.HXAxis): one simulated axis as its
// component reports it.
namespace DriverLibrary
{
    public class HXAxis
    {
        public string Name { get; set; }
        public float Posission { get; set; }
        /// <summary>The axis type of that name, or null when no type has it.</summary>
        public AxisType? AxisType => System.Enum.TryParse(Name, out AxisType type) ? type : (AxisType?)null;
        /// <summary>Moves of the simulated machine end at once.</summary>
        public bool IsMove { get; set; }
        public float SafePos { get; set; }
        public float SafePos2 { get; set; }
        public float FWLimit { get; set; }
    }
}

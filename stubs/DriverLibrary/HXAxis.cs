// Stand-in for the robot driver's axis state (DriverLibrary.HXAxis): one simulated axis as its
// component reports it.
namespace DriverLibrary
{
    public class HXAxis
    {
        public string Name { get; set; }
        public float Posission { get; set; }
    }
}

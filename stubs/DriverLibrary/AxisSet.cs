// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];
        public int ChId { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public string Z { get; set; }
        public string P { get; set; }
        public string P2 { get; set; }
        public string Z2 { get; set; }
        public string AxisX { get; set; }
        public string AxisY { get; set; }
        public string AxisZ { get; set; }
        public string AxisR { get; set; }
        public string AxisGrabUD { get; set; }
        public string[] AxisNames { get; set; } = new string[0];
        /// <summary>Offset from the spare laser to the inner-disc laser, in pulses.</summary>
        public float ReadySpot2InnerSpotOffset { get; set; }
        /// <summary>Turn of the spare laser, a JSON number in [-180, 180] degrees.</summary>
        public string RStep1rFormulaPara { get; set; } = "0";
    }
}

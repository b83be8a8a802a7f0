// Stand-in for the robot driver's single axis (DriverLibrary.HXAxis): one simulated motor. A
// move puts it at its target at once; its position reads back.
namespace DriverLibrary
{
    public class HXAxis
    {
        public HXAxis(string name, string tag)
        {
            Name = name;
            AxisTag = tag;
        }

        public string Name { get; }
        public string AxisTag { get; }
        public float CurrentPosition { get; set; }
        public float AbsolutionPosition => CurrentPosition;
        public float AxisPos => CurrentPosition;
        public bool AxisIsMove => false;
        public float NegativeLimit { get; set; } = -1000f;
        public float PositiveLimit { get; set; } = 1000f;
        public bool Enable { get; set; } = true;

        public string GetAxisName() => Name;

        /// <summary>The channel number that the last character of a tip axis name gives.</summary>
        public int TipChangeDIndex(string index) => int.TryParse(index, out int channel) ? channel : 0;

        public bool DoJogSafeMove(float target, int speed)
        {
            CurrentPosition = target;
            return true;
        }

        /// <summary>The names of the X5 hardware page's motors.</summary>
        public const string EM01 = "EM01", EM02 = "EM02", EM03 = "EM03", EM04 = "EM04", EM05 = "EM05", EM06 = "EM06",
            EM08 = "EM08", EM16 = "EM16", EM17 = "EM17", EM18 = "EM18", EM19 = "EM19";

        /// <summary>The position the axis waits at clear of the work area.</summary>
        public float SafePos { get; set; }
    }
}

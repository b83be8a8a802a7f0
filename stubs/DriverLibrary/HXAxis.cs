// Stand-in for the robot driver's axis state (DriverLibrary.HXAxis): one simulated axis as its
// component reports it.
namespace DriverLibrary
{
    public class HXAxis
    {
        public string Name { get; set; }
        public float Posission { get; set; }
        /// <summary>The axis's kind, by name, and its position, as other callers spell them.</summary>
        public string Type => Name;
        public string AxisType => Name;
        public float PosCur => Posission;
        public float CurrentPos => Posission;
        public float CurPos => Posission;
        public float SafePos { get; set; }
        public float SafePos2 { get; set; }

        /// <summary>Moves of the simulated machine end at once, so the motion card always reports Done.</summary>
        public HXMotiCard MotiCard { get; } = new HXMotiCard();

        public float GetCommandPosition() => Posission;
    }

    public class HXMotiCard
    {
        public AxisState State { get; set; } = AxisState.Done;
    }

    public enum AxisState
    {
        Done,
        Moving,
        Error,
    }
}

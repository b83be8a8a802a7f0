// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        // Members that the X5 screen calls: the simulated pipetting channels and their tips.
        private readonly SimulatedAxes channels = new SimulatedAxes();
        private readonly System.Collections.Generic.HashSet<string> mountedTips = new System.Collections.Generic.HashSet<string>();

        public int TipsAll { get; set; } = 4;

        public System.Collections.Generic.List<global::DriverLibrary.HXAxis> Axes => channels.All;

        public bool PickUpTip(string tip)
        {
            mountedTips.Add(tip);
            return true;
        }

        public bool CheckTipMound(string tip, bool moveFirst, ref bool mounted) => CheckTipMound(tip, ref mounted);

        public bool CheckTipMound(string tip, ref bool mounted)
        {
            mounted = mountedTips.Contains(tip);
            return true;
        }

        /// <summary>Liquid detection: each tip reads its Z position through its reader.</summary>
        public bool SOPALiqDet(ref global::DriverLibrary.AlarmCodeType[] alarms, string[] tips, int speed, int sensitivity, bool wait, System.Collections.Generic.List<System.Func<object>> positionReaders)
        {
            alarms = new global::DriverLibrary.AlarmCodeType[0];
            positionReaders.ForEach(read => read());
            return true;
        }

        /// <summary>Calibrates a channel's axis; the simulated axis is calibrated at once.</summary>
        public bool Calibrate(string axis) => channels.Move(axis, 0f);
    }
}

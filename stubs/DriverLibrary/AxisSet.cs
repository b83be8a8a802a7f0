// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        public string XAxis { get; set; }
        public string YAxis { get; set; }
        public string ZAxis { get; set; }
        public string RAxis { get; set; }
        public HXAxis X { get; set; }
        public HXAxis Y { get; set; }
        public string[] Tips { get; set; } = new string[0];
        public string[] Plunger { get; set; } = new string[0];
        public string[] Axis { get; set; } = new string[0];
        public string[] Axes { get; set; } = new string[0];
        public string[] Channels { get; set; } = new string[0];
        public int AxisChoiceChannelB { get; set; }
        public int AxisChoiceChannelS { get; set; }
        public int TipsType { get; set; }
        public int ArmIdU { get; set; }
        public int ArmIdL { get; set; }
        public string CrossAxis { get; set; }
        public string GripperAxis { get; set; }
        public string VacuumAxis { get; set; }
        public string Name { get; set; }

        /// <summary>Moves a channel by the given distances; the simulated move ends at once.</summary>
        public void MoveChannelDistance(int channel, float step, float x, float y, float z, float d, int mode, bool wait, M50_ReachedEventHandel reached)
        {
            reached?.Invoke(DriverLib.Engine.ResultType.Pass);
        }

        public DriverLib.Engine.HxResult MoveChannelHome(int axes)
        {
            return DriverLib.Engine.HxResult.Passed();
        }

        /// <summary>The axis group of an arm of the simulated machine, numbered from 1.</summary>
        internal static AxisSet ForArm(int armId)
        {
            string[] tips = new string[8];
            string[] plungers = new string[8];
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i] = "Tip" + armId + "_" + (i + 1);
                plungers[i] = "Plunger" + armId + "_" + (i + 1);
            }

            var set = new AxisSet
            {
                ArmId = armId,
                Name = "Arm" + armId,
                XAxis = "X",
                YAxis = "Y" + armId,
                ZAxis = "Z" + armId,
                RAxis = "S" + armId,
                CrossAxis = "GrabFB",
                GripperAxis = "Grab",
                VacuumAxis = "GrabUD",
                Tips = tips,
                Plunger = plungers,
                Channels = tips,
                Axis = new[] { "Z" + armId },
            };
            set.X = new HXAxis(set.XAxis);
            set.Y = new HXAxis(set.YAxis);
            set.Axes = new[] { set.XAxis, set.YAxis, set.ZAxis, set.RAxis };
            return set;
        }
    }
}

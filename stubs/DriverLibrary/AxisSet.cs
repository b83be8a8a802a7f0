// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];
    
        public string Name { get; set; } = string.Empty;
        public string FirstAxis { get; set; } = "X";
        public string SecondAxis { get; set; } = "Y";
        public string AxisX { get; set; } = "X";
        public string AxisY { get; set; } = "Y";
        public string AxisZ { get; set; } = "Z";
        public string AxisGrab { get; set; } = "GA";
        public string UploadStab { get; set; } = "X3_GrabZ";
        public string ClampPitch { get; set; } = "X3_GrabY";
        public string[] StabHeader { get; set; } = { "Z1", "Z2" };
        public string[] CameraHeader { get; set; } = { "Z1", "Z2" };
        public string[] AxisChoiceChannelS { get; set; } = { "Z1", "Z2" };
        public int[] ZAxisIds { get; set; } = { 1, 2 };

        /// <summary>The gripper axes of this arm: front/back, up/down and gripper Z.</summary>
        public HXAxis AxisGrabFB { get; set; } = new HXAxis { Name = "A" };
        public HXAxis AxisGrabUD { get; set; } = new HXAxis { Name = "X" };
        public HXAxis AxisGripZ { get; set; } = new HXAxis { Name = "Z" };
        public HXGripper Gripper { get; set; } = new HXGripper();

        /// <summary>Pairs each axis of the arm's gripper with its target, in the order given.</summary>
        public AxisSequence Sequencing(float[] current, float[] targets)
        {
            return new AxisSequence { Axes = new[] { AxisGrabFB, AxisGrabUD }, Targets = targets };
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Ids of the arm's axes on its robot: base Z and R, hand and hand R, and the channel axes.</summary>
        public int ZAxisID { get; set; }
        public int RAxisID { get; set; }
        public int HandAxisID { get; set; }
        public int HandRAxisID { get; set; }
        public int[] AxisIDs { get; set; } = new int[0];
        public string[] ChannelAxisIDs { get; set; } = { "Z1", "Z2" };
    }
}

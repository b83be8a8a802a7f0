// Stand-in for the robot driver's grippers (DriverLibrary.HXGripper, LGripper): a simulated
// gripper's stroke and, for the swivel gripper, its three axes and their positions.
namespace DriverLibrary
{
    public class HXGripper
    {
        public string Name { get; set; }
        public float MaxStroke { get; set; } = 100f;
        public float LowerStroke { get; set; }
        public float UpperStroke { get; set; } = 100f;
        public float YieldStartAxisxPos { get; set; }
    }

    public class LGripper : HXGripper
    {
        public object MoveArmAob { get; } = new Axis { Name = "Aob" };
        public object MoveArmShell { get; } = new Axis { Name = "Shell" };
        public object MoveGripper { get; } = new Axis { Name = "Gripper" };

        /// <summary>Where the gripper's three axes stand.</summary>
        public LPosition LPosition => new LPosition
        {
            Position = new[] { ((Axis)MoveArmAob).Position, ((Axis)MoveArmShell).Position, ((Axis)MoveGripper).Position },
            H = ((Axis)MoveGripper).Position,
        };
    }

    public class LPosition
    {
        public float[] Position { get; set; }
        public float H { get; set; }
    }
}

// Stand-in for the robot driver's gripper XY part of an arm (DriverManager): its X and Y axes on the
// grippers component, and the rack coordinate it stands at.
using DriverLibrary;

namespace DriverManager
{
    public class GripperXYComp
    {
        public GripperXYComp(AxesComp owner, int armId)
        {
            AxesComps = new GripperXYAxes
            {
                MotionDevice = new GripperMotionDevice
                {
                    axisX = owner.AxisSafeFind("GripperX" + armId),
                    axisY = owner.AxisSafeFind("GripperY" + armId),
                },
            };
        }

        public GripperXYAxes AxesComps { get; }
        public RackCoord RackCoord { get; } = new RackCoord();
    }

    public class GripperXYAxes
    {
        public GripperMotionDevice MotionDevice { get; set; }
    }

    public class GripperMotionDevice
    {
        public HXAxis axisX { get; set; }
        public HXAxis axisY { get; set; }
    }

    /// <summary>The region and hole the gripper stands at, and its lifted coordinate.</summary>
    public class RackCoord
    {
        public Point3D GripperRxyCoord { get; } = new Point3D();
        public string CurrentRegionIndex { get; set; } = "1";
        public int CurrentHoleIndex { get; set; } = 1;
    }
}

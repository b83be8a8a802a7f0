// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
        /// <summary>The bus's gripper motors; 0 is the code of success.</summary>
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { new HXAxis("HCMotor0"), new HXAxis("HCMotor1") };

        public int HomeSingle(HXAxis axis, int timeout)
        {
            axis.CurrentPosition = axis.HomePos;
            return 0;
        }

        public int MoveAbsSingleSync(HXAxis axis, float position)
        {
            axis.CurrentPosition = position;
            return 0;
        }

        public int MoveAbsSingleAsync(HXAxis axis, float position, int speed)
        {
            axis.CurrentPosition = position;
            return 0;
        }

        public int StopMove(HXAxis axis)
        {
            return 0;
        }
    }
}

// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
        /// <summary>The bus's axes: 0 the system axis, 1 the grasper.</summary>
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { new HXAxis { Name = "System" }, new HXAxis { Name = "Grasper" } };

        /// <summary>Drives return 0, the bus's code for done.</summary>
        public int HorizontalAxisDrive(HXAxis axis, int position)
        {
            axis.Posission = position;
            return 0;
        }

        public int CalibrationFunction(HXAxis axis, float position)
        {
            axis.Posission = position;
            return 0;
        }

        public int GrasperHorizontalDrive(HXAxis axis, float position, int speed)
        {
            axis.Posission = position;
            return 0;
        }

        public int SystemReset(HXAxis axis)
        {
            axis.Posission = 0f;
            return 0;
        }
    }
}

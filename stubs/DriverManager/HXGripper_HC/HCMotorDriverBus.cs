// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
        /// <summary>The bus's two axes: 0 the pump's Z, 1 the plunger.</summary>
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { new HXAxis("PumpZ"), new HXAxis("Plunger") { MaxLimit = 1000f } };

        /// <summary>Brings the axis back to its start; 0 means done.</summary>
        public int Z_Restore(HXAxis axis, int speed)
        {
            axis.CurPos = 0f;
            return 0;
        }

        /// <summary>Drives the plunger to its full stroke.</summary>
        public int R_Full(HXAxis axis, float maxSpeed)
        {
            axis.CurPos = axis.MaxLimit;
            return 0;
        }

        public int R_To(HXAxis axis, float maxSpeed, int position)
        {
            axis.CurPos = position;
            return 0;
        }

        public int Pump_Z_ReturnZero(HXAxis axis)
        {
            axis.CurPos = 0f;
            return 0;
        }

        public int HorizontalAxisDrive(HXAxis axis, int position)
        {
            axis.CurPos = position;
            return 0;
        }

        public int CalibrationFunction(HXAxis axis, float position)
        {
            axis.CurPos = position;
            return 0;
        }

        public int GrasperHorizontalDrive(HXAxis axis, float position, int speed)
        {
            axis.CurPos = position;
            return 0;
        }

        public int SystemReset(HXAxis axis)
        {
            axis.CurPos = 0f;
            return 0;
        }
    }
}

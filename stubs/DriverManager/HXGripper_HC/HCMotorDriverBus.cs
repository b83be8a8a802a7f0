// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
        /// <summary>The bus's two axes: the pump's Z axis and its plunger (rotate) axis.</summary>
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { new HXAxis { Name = "PumpZ" }, new HXAxis { Name = "PumpR" } };

        /// <summary>The commands return 0, the code of success.</summary>
        public int Z_Restore(HXAxis axis, int speed)
        {
            axis.Posission = 0f;
            return 0;
        }

        public int R_Full(HXAxis axis, float maxSpeed)
        {
            axis.Posission = axis.MaxAxisLengthmm;
            return 0;
        }

        public int R_To(HXAxis axis, float maxSpeed, int position)
        {
            axis.Posission = position;
            return 0;
        }

        public void Pump_Z_ReturnZero(HXAxis axis)
        {
            axis.Posission = 0f;
        }
    }
}

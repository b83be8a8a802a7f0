// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Collections.Generic;
using System.Threading.Tasks;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {

        /// <summary>The motors on the bus.</summary>
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { new HXAxis { Name = "GrabR", ID = 1 }, new HXAxis { Name = "GrabY", ID = 2 } };

        public int MotorParam { get; private set; }
        public Dictionary<HXAxis, float> Speeds { get; } = new Dictionary<HXAxis, float>();

        public Task SetMotorParamAsync(int param)
        {
            MotorParam = param;
            return Task.CompletedTask;
        }

        public object GetMotorParam() => MotorParam;

        /// <summary>Clears a motor fault; the simulated motors have none. 0 is success.</summary>
        public int CleanMotorFaultRestAsync(HXAxis axis, int timeout) => 0;

        /// <summary>Reverses the motor to its reset position.</summary>
        public int MotorReverseRstAsync(HXAxis axis, float position)
        {
            axis.CurPos = position;
            return 0;
        }

        public int ModifyMotorSpeed(HXAxis axis, float speed, int acceleration)
        {
            Speeds[axis] = speed;
            return 0;
        }

        /// <summary>The motor's positive limit.</summary>
        public int GetMotorLimit(HXAxis axis) => (int)axis.PositiveLimit;
    }
}

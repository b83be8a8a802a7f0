// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using System.Linq;
using DriverLibrary;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
        /// <summary>The bus's axes and channels by number.</summary>
        public HXAxis[] AxisCollect { get; } = Enumerable.Range(0, 8).Select(i => new HXAxis { Name = "Axis" + i, Origin = "Axis" + i }).ToArray();
        public HXAxis[] ChannelCollect { get; } = Enumerable.Range(0, 64).Select(i => new HXAxis { Name = "Channel" + i, Origin = "Channel" + i }).ToArray();

        /// <summary>Moves to the position given in microsteps; 0 is the bus's success code.</summary>
        public int MoveToPosToMicrostep(HXAxis axis, int microsteps)
        {
            axis.Position = microsteps;
            return 0;
        }

        public int MoveCW(HXAxis axis, float angle)
        {
            axis.Position += angle;
            return 0;
        }

        public int MoveCounterCW(HXAxis axis, float angle, int speed)
        {
            axis.Position -= angle;
            return 0;
        }

        /// <summary>Takes the axis's present position as its encoder zero.</summary>
        public int EncoderSet(HXAxis axis)
        {
            axis.Position = 0f;
            return 0;
        }

        public int DriverSetMaxSpeed(bool enable, HXAxis axis, int speed)
        {
            return 0;
        }
    }
}

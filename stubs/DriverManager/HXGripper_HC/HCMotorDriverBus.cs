// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
using DriverLibrary;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {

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

        /// <summary>The bus's axes and channels by number: axis 0 is the pump's Z, axis 1 the plunger.</summary>
        public HXAxis[] AxisCollect { get; } = new[] { "PumpZ", "Plunger" }
            .Concat(Enumerable.Range(2, 6).Select(i => "Axis" + i)).Select(SimulatedAxes.Find).ToArray();
        public HXAxis[] ChannelCollect { get; } = Enumerable.Range(0, 64).Select(i => SimulatedAxes.Find("Channel" + i)).ToArray();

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

        public int MotorParam { get; private set; }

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

        /// <summary>Sets the motor's speed; the simulated moves end at once at any speed. 0 is success.</summary>
        public int ModifyMotorSpeed(HXAxis axis, float speed, int acceleration) => 0;

        /// <summary>The motor's positive limit.</summary>
        public int GetMotorLimit(HXAxis axis) => (int)axis.PositiveLimit;


        /// <summary>Sends the axis to its calibration point, the zero; 0 is success.</summary>
        public int MoveAxisGoCaliPoint(HXAxis axis, int speed = 100)
        {
            axis.CurPos = 0f;
            return 0;
        }

        /// <summary>Moves the axis by the distance given; 0 is success.</summary>
        public int AxisRelationMoveEx(HXAxis axis, float distance, int speed = 100)
        {
            axis.CurPos += distance;
            return 0;
        }

        /// <summary>The tower axis: to a position, by a distance, and home; 0 means done.</summary>
        public int R1MoveToAbsoluteCursor(HXAxis axis, float position, int speed)
        {
            axis.CurPos = position;
            return 0;
        }

        public int R1MoveSpecificDis(HXAxis axis, float distance)
        {
            axis.CurPos += distance;
            return 0;
        }

        public int R1GoHomeOld(HXAxis axis, int timeout)
        {
            axis.CurPos = 0f;
            return 0;
        }

        public int R1GoHome(HXAxis axis)
        {
            axis.CurPos = 0f;
            return 0;
        }

        /// <summary>Sets the global speed of a device's motors; the simulated moves end at once at any speed.</summary>
        public void SetGlobalSpeed(float speed, int device)
        {
        }

        /// <summary>Squeezes the tip: the axis goes to its full stroke; 0 means done.</summary>
        public int DoSqueezeTip(HXAxis axis, float velocity)
        {
            axis.CurPos = axis.MaxLimit;
            return 0;
        }

        /// <summary>Releases the tip: the axis goes back to 0; 0 means done.</summary>
        public int DoReleaseTip(HXAxis axis, float velocity = 100f)
        {
            axis.CurPos = 0f;
            return 0;
        }

        /// <summary>The laser check of the axis; the simulated laser finds nothing in the way: 0.</summary>
        public int DoLaserCheck(HXAxis axis, int timeoutSeconds) => 0;

        public int DoTipBankBack(HXAxis axis, float position) => MoveAbsSingleSync(axis, position);

        public int DoTipBankGoOut(HXAxis axis, float position, int speed) => MoveAbsSingleAsync(axis, position, speed);

        // Members the Elisa screen calls. The bus drives the axes of the shared simulated machine.
        public List<HXAxis> Axes => (global::DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic[global::DriverLibrary.DeviceDriverInstance.DeviceDriver.Xy_Axis] as AxesComp).Axes;

        public object GetGripper(string name) => new HXGripper { Name = name };

        /// <summary>Whether the gripper holds nothing.</summary>
        public bool CheckObjectInHand(string gripper, bool wait, out bool notInHand, bool check)
        {
            notInHand = !GrippersComp.Holding;
            return true;
        }

        public bool MoveOneAxisWait(string axis, float position, int speed, float acceleration, int timeout)
        {
            return (global::DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic[global::DriverLibrary.DeviceDriverInstance.DeviceDriver.Xy_Axis] as AxesComp).MoveTo(axis, position, speed, true);
        }

        /// <summary>Runs the axis at a speed: it moves while the speed is not 0; 0 means done.</summary>
        public int SpeedMoveVel(HXAxis axis, float velocity = 0f, int acceleration = 0)
        {
            axis.IsMove = velocity != 0f;
            return 0;
        }

        // Members the nucleic-acid screen 2 calls; 0 is success.
        /// <summary>One step forward: the axis turns by one unit.</summary>
        public int OneStepForwardAxis(HXAxis axis, int speed) => MoveCW(axis, 1f);

        public int MoveAbsAxis(HXAxis axis, float position) => MoveAbsSingleSync(axis, position);

        /// <summary>Homes the axis and stops it the distance given off its limit.</summary>
        public int MoveLimitedHome(HXAxis axis, float distance, int speed) => MoveAbsSingleAsync(axis, distance, speed);

        public int ReturnHome(HXAxis axis) => SystemReset(axis);

        /// <summary>Makes the axis's present place the position given.</summary>
        public bool SetPointDefine(string axisName, float position)
        {
            SimulatedAxes.Find(axisName).CurPos = position;
            return true;
        }
    }
}

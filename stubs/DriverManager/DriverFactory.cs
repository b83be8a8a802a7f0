// Stand-in for the robot driver's factory of the device in use (DriverFactory): its user
// variables and axis lookup, its device service (safe-Z moves, single-axis moves, error status),
// the gripper steps of its method set, the device check by MAC address, and the error record.
// Moves put the simulated axes at their targets; commands succeed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public static class DriverFactory
    {
        public static UserVariables allUserVariables = new UserVariables();

        public static AxisNames axis { get; } = new AxisNames();

        public static FactoryDevice currentDevice { get; } = new FactoryDevice();

        public static FactoryDevice machineBase { get; } = new FactoryDevice();

        public static FactoryMethods methodAction { get; } = new FactoryMethods();

        /// <summary>Moves the arm's tip forward in Y to the position.</summary>
        public static bool ADPYMoveForward(int armId, int speed, float position) => AxesComp.Instance.MoveTo(AxesComp.Instance.GetAxisSet(armId).Y, position, speed, true);
    }

    public class UserVariables
    {
        public AxisFinder Axis { get; } = new AxisFinder();
    }

    public class AxisFinder
    {
        /// <summary>The motion set named by its axis names.</summary>
        public object FindAxis(string names) => new MotionSet();
    }

    /// <summary>A motion set: the X, Z and Y axes of the first arm.</summary>
    public class MotionSet
    {
        public AxisSet XAxisZAxisYAxis { get; } = AxesComp.Instance.GetAxisSet(1);
    }

    public class AxisNames
    {
        public string XYZAxisName { get; set; } = "X轴,Y轴,Z轴";

        public object GetAxis(string name) => AxesComp.Instance.AxisSafeFind(name);
    }

    public class DeviceErrorStatus
    {
        public string Remarks { get; set; } = string.Empty;
    }

    public class FactoryDeviceService
    {
        public DeviceErrorStatus ErrorStatus { get; } = new DeviceErrorStatus();

        /// <summary>Moves the first arm to X, Y, Z by way of the safe Z height.</summary>
        public bool AxisPosMoveToSafeZ(List<float> coordinates, int speedPercent, int accelerationPercent, float safeZOffset, int timeout)
        {
            AxisSet set = AxesComp.Instance.GetAxisSet(1);
            return AxesComp.Instance.MoveTo(set.X, coordinates[0], speedPercent, true)
                && AxesComp.Instance.MoveTo(set.Y, coordinates[1], speedPercent, true)
                && AxesComp.Instance.MoveTo(set.Z, coordinates[2], speedPercent, true);
        }

        public bool AxisMove(string axis, float position, bool wait, int speed, float safePosition, int timeout) => AxesComp.Instance.MoveTo(axis, position, speed, wait);
    }

    public class FactoryDevice
    {
        public FactoryDeviceService M_DeviceService { get; } = new FactoryDeviceService();

        public bool IsBusy { get; set; }

        /// <summary>The device's alarm text: none on the simulated device.</summary>
        public string GetGetDeviceAlarm() => string.Empty;
    }

    public class FactoryMethods
    {
        public HxResult GripperZDown(int armId, int speed) => HxResult.Passed();

        public HxResult GripperOpen(int armId, int speed) => HxResult.Passed();

        public HxResult GripperYMoveForward(int armId, int speed) => HxResult.Passed();
    }

    public class DeviceCheckResult
    {
        public bool Status { get; set; }
        public string Remarks { get; set; } = string.Empty;
    }

    public static class DeviceCoordinateConfiguration
    {
        /// <summary>Whether the named device (with the MAC address, when given) is configured: it is on the simulated machine.</summary>
        public static DeviceCheckResult HasMacDeviceStatic(string deviceName, ref UserVariables variables, string macAddress = null) => new DeviceCheckResult { Status = true };
    }

    public class DataRecord
    {
        public static DataRecord Instance { get; } = new DataRecord();

        public void WriteError(string source, Exception exception, string message) => Trace.WriteLine(source + ": " + exception + " " + message);
    }
}

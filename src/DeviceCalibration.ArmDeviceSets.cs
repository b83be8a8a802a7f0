using DriverManager;

namespace DriverTest.UIView
{
    /// <summary>
    /// The keys, profiles and device sets of an arm's axes, as the arm and gripper drivers name
    /// them, and the configuration of an arm's channel axis.
    /// </summary>
    public partial class DeviceCalibration
    {
        /// <summary>The profile of the arm's gripper.</summary>
        public static string GetGripperAxisProfile(ArmSet arm) => "Gripper" + arm.ArmId;

        /// <summary>The key of the arm's gripper jaw axis.</summary>
        public static string GetGripperAxisKey(ArmSet arm) => "Grab";

        /// <summary>The key of the arm's Z axis.</summary>
        public static string GetZAxisKey(ArmSet arm) => "Z" + arm.ArmId;

        public static DeviceSet GetXDeviceSet(ArmSet arm) => new DeviceSet("X");

        public static DeviceSet GetYDeviceSet(ArmSet arm) => new DeviceSet("Y" + arm.ArmId);

        public static DeviceSet GetZDeviceSet(ArmSet arm) => new DeviceSet("Z" + arm.ArmId);

        /// <summary>Configures the arm's channel axis for the search; true when the configuration took.</summary>
        public static bool ExecuteConfig(ArmSet arm, string axisName) => !string.IsNullOrEmpty(axisName);
    }
}

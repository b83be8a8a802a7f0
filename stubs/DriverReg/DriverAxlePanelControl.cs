// Stand-in for the robot driver's axis panel (DriverReg.UIControl, DriverReg.DeviceComm): the arm
// type in use and the port state of the simulated machine.
namespace DriverReg.UIControl
{
    public static class DriverAxlePanelControl
    {
        private static DriverRemoveArm.DriverArmType armType;

        public static DriverRemoveArm.DriverArmType GetArmtype() => armType;

        public static void SetArmtype(DriverRemoveArm.DriverArmType type) => armType = type;

        /// <summary>The simulated machine shows no error marks.</summary>
        public static void HideAllErrorType()
        {
        }
    }

    public class DriverRemoveArm
    {
        public enum DriverArmType
        {
            None,
            T200,
        }
    }
}

namespace DriverReg.DeviceComm
{
    public class ComOpenStateArgs
    {
        public bool IsOpen { get; set; }
    }
}

// Stand-in for the robot driver's axis and gripper readings (DriverLibrary.DriverLibraryFunction).
namespace DriverLibrary
{
    public static class DriverLibraryFunction
    {
        public static float GetAxisPosition(HXAxis axis) => axis.Posission;

        /// <summary>The simulated axes are safe at 0 and work at their forward limit.</summary>
        public static float GetSafePosition(HXAxis axis) => 0f;

        public static float GetWorkPosition(HXAxis axis) => axis.FsLimit;

        public static float GetGripperHeight(HXGripper gripper) => gripper.Height;

        public static float GetGripperTheta(HXGripper gripper) => gripper.Theta;

        public static float GetTransferTheta(HXGripper gripper) => gripper.TransferTheta;
    }
}

// Stand-in for the robot driver's helper library entry (HelperLib.DriverHXLib): the simulated
// machine's device manager: its tip commands are the engine's, its reset homes the arm.
using System;
using DriverLib.Engine;

namespace HelperLib
{
    public class DriverHXLib
    {
        private static readonly DriverHXLib driverLib = new DriverHXLib();

        /// <summary>The driver library; the simulated one is always there.</summary>
        public static DriverHXLib GetDriverLib(bool create) => driverLib;

        public DevDriverManager devDriverManager { get; } = new DevDriverManager();
    }

    /// <summary>The device manager's arm commands on the simulated machine.</summary>
    public class DevDriverManager
    {
        /// <summary>Resets the arm: its axes go home, to 0.</summary>
        public HxResult RobotReset(int armId)
        {
            string[] axes = global::DriverManager.DriverLibraryStorage.axesComp.GetAxisSet(armId).Axes;
            global::DriverManager.DriverLibraryStorage.axesComp.MoveAbsSingleSync(axes, new float[axes.Length]);
            return HxResult.Passed();
        }

        /// <summary>Loads tips on the engine; the tip state is reported with the loaded column.</summary>
        public HxResult LoadTip(LoadTipsMParamWH param, int armId, bool laserHome, Action<int[]> refreshTipState)
        {
            HxResult result = MethodAction.Instance.LoadTip(param);
            refreshTipState?.Invoke(new[] { param.ColumnIndex });
            return result;
        }

        public HxResult UnloadTip(UnloadTipsMParamWH param, int armId) => MethodAction.Instance.UnloadTip(param);

        public HxResult ChoiceTip(ChoiceMParamWH param, int armId) => MethodAction.Instance.Choice(param);

        public HxResult UltrasonicDivide(UltrasonicMParam param) => MethodAction.Instance.DistanceMeasure(param);
    }
}

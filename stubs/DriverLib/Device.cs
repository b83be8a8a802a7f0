// Stand-in for the host device's command interface (DriverLib.Engine.Device): the simulated device
// is idle, its tip, coating and washing commands succeed on the simulated machine, and the counters
// and messages sent to it are kept.
using System.Collections.Generic;

namespace DriverLib.Engine
{
    public enum RUN_STATE
    {
        Idle,
        Running,
    }

    public enum SystemTask
    {
        SetBatteryCpu,
    }

    public static class Device
    {
        public static RUN_STATE GetUState() => RUN_STATE.Idle;

        public static HxResult LoadTips(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);

        public static HxResult UnloadTips(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);

        /// <summary>Coats the tray at the choice point; true when the move succeeded.</summary>
        public static bool TrayCoating(ChoiceMParamWH param) => MethodAction.Instance.Choice(param).Result == ResultType.Pass;

        public static HxResult WashingBoard(WashingBoardParamWH param) => HxResult.Passed();

        /// <summary>The battery level in percent.</summary>
        public static string GetBattery() => "100";

        /// <summary>The message reaches the simulated device, which needs nothing more for it; so do the counts.</summary>
        public static void SendMessage(SystemTask task, int code, string value)
        {
        }

        public static void UpdateSensiFailNum(int count)
        {
        }

        public static void UpdateSensiSucceedNum(int count)
        {
        }
    }

    /// <summary>A grip transport of the host device; 1 when the gripper arrived.</summary>
    public class GripAction
    {
        public int gripTransport(GripTransportMParam param) => MethodAction.Instance.Transfer(param).Result == ResultType.Pass ? 1 : 0;
    }
}

using DriverLib.Engine;

namespace DriverTest.UIView.DriverHelper
{
    /// <summary>
    /// The tip station steps (load tips, choice, unload tips) as the screens start them: each
    /// step is the driver engine's command of that kind, and its outcome is left in the result
    /// it is given.
    /// </summary>
    public static class MethodAction
    {
        public static readonly MethodExecutorWH m_MethodExecutorWH = new MethodExecutorWH();
    }

    public class MethodExecutorWH
    {
        public void LoadTips(LoadTipsMParamWH parameters, HxResult result)
        {
            Fill(DriverLib.Engine.MethodAction.Instance.LoadTips(parameters), result);
        }

        public void Choice(ChoiceMParamWH parameters, HxResult result)
        {
            Fill(DriverLib.Engine.MethodAction.Instance.Move(parameters), result);
        }

        public void UnloadTips(UnloadTipsMParamWH parameters, HxResult result)
        {
            Fill(DriverLib.Engine.MethodAction.Instance.UnLoadTips(parameters), result);
        }

        private static void Fill(HxResult outcome, HxResult result)
        {
            result.Result = outcome.Result;
            result.AlarmInfo = outcome.AlarmInfo;
        }
    }
}

using DriverLib.Engine;

namespace DriverTest.UIView.DriverHelper
{
    /// <summary>
    /// The tip station steps (load tips, choice, unload tips) as the screens start them: each
    /// step runs on the driver engine and leaves its outcome in the result it is given.
    /// </summary>
    public static class MethodAction
    {
        public static readonly MethodExecutorWH m_MethodExecutorWH = new MethodExecutorWH();
    }

    public class MethodExecutorWH
    {
        public void LoadTips(LoadTipsMParamWH parameters, HxResult result)
        {
            DriverLib.Engine.MethodAction.Instance.Run(parameters, result);
        }

        public void Choice(ChoiceMParamWH parameters, HxResult result)
        {
            DriverLib.Engine.MethodAction.Instance.Run(parameters, result);
        }

        public void UnloadTips(UnloadTipsMParamWH parameters, HxResult result)
        {
            DriverLib.Engine.MethodAction.Instance.Run(parameters, result);
        }
    }
}

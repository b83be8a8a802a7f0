// Stand-in for the forklift head's driver (HPMiniTest.Driver.ForkliftControl): the simulated
// head loads a tip, probes and ejects it at once, and reports success in the result it is given.
using DriverLib.Engine;

namespace HPMiniTest.Driver
{
    public static class ForkliftControl
    {
        public static void loadTips(LoadTipsMParamWH param, HxResult result) => Fill(MethodAction.Instance.LoadTip(param), result);
        public static void choiceProbe(ChoiceMParamWH param, HxResult result) => Fill(MethodAction.Instance.Choice(param), result);
        public static void unloadTips(UnloadTipsMParamWH param, HxResult result) => Fill(MethodAction.Instance.UnloadTip(param), result);

        private static void Fill(HxResult from, HxResult result)
        {
            result.Result = from.Result;
            result.AlarmInfo = from.AlarmInfo;
        }
    }
}

using DriverLib.Engine;

namespace DriverTest.Methods
{
    /// <summary>
    /// The tip load, tip check and tip unload steps of the T200's partial-grip run: each runs the
    /// engine's command and writes its outcome into the result it is given.
    /// </summary>
    public class LoadTipsR14H01
    {
        public static LoadTipsR14H01 Instance { get; } = new LoadTipsR14H01();

        public void LoadTipsValue(HxResult result, LoadTipsMParamWH param)
        {
            Copy(MethodAction.Instance.LoadTip(param), result);
        }

        internal static void Copy(HxResult from, HxResult to)
        {
            to.Result = from.Result;
            to.AlarmInfo = from.AlarmInfo;
        }
    }

    public class ChoiceR22H01
    {
        public static ChoiceR22H01 Instance { get; } = new ChoiceR22H01();

        public void Choice(HxResult result, ChoiceMParamWH param)
        {
            LoadTipsR14H01.Copy(MethodAction.Instance.Choice(param), result);
        }
    }

    public class UnloadTipsR20H01
    {
        public static UnloadTipsR20H01 Instance { get; } = new UnloadTipsR20H01();

        public void UnloadTipsValue(HxResult result, UnloadTipsMParamWH param)
        {
            LoadTipsR14H01.Copy(MethodAction.Instance.UnloadTip(param), result);
        }
    }
}

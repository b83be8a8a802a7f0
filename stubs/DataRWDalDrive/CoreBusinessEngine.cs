// Stand-in for the maker's business engine (DataRWDalDrive.CoreBusinessEngine): tip loading,
// choice and unloading, carried out by the simulated machine.
using DriverLib.Engine;

namespace DataRWDalDrive
{
    public class CoreBusinessEngine
    {
        public static CoreBusinessEngine Current { get; } = new CoreBusinessEngine();

        public HxResult LoadTips(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);

        public HxResult Choice(ChoiceMParamWH param) => MethodAction.Instance.Choice(param);

        public HxResult UnloadTipsAction(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);
    }
}

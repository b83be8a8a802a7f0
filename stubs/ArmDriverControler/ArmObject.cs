// Stand-in for the arm driver (ArmDriverControler.ArmObject): the simulated arm carries out each
// job at once.
using System.Threading.Tasks;
using DriverLib.Engine;

namespace ArmDriverControler
{
    public class ArmObject
    {
        private static readonly ArmObject instance = new ArmObject();

        public static ArmObject GetInstance() => instance;

        public Task<HxResult> StartMoveGriptTransportAsync(GripTransportMParam param) => Task.FromResult(MethodAction.Instance.Pick(param));
        public Task<HxResult> StartHighSpeedLoadTipsAsync(LoadTipsMParamWH param) => Task.FromResult(MethodAction.Instance.LoadTip(param));
        public Task<HxResult> StartMoveWellhAsync(ChoiceMParamWH param) => Task.FromResult(MethodAction.Instance.Choice(param));
        public Task<HxResult> StartUnloadTipsAsync(UnloadTipsMParamWH param) => Task.FromResult(MethodAction.Instance.UnloadTip(param));
        public Task<HxResult> StartAspirateAsync(AspirateMParamWH param) => Task.FromResult(MethodAction.Instance.Aspirate(param));
    }
}

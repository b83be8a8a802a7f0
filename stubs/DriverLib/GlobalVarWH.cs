// Stand-in for the robot driver's shared device of the WH stations (DriverLib.Engine.GlobalVarWH):
// the liquid station's tip load, tip unload, ultrasonic search and reference probe, carried out by
// the simulated engine.
namespace DriverLib.Engine
{
    public static class GlobalVarWH
    {
        public static LiquidDeviceWH m_iDevice { get; } = new LiquidDeviceWH();
    }

    public class LiquidDeviceWH
    {
        public HxResult LiquidToLoadTipsMWH(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);

        public HxResult LiquidToUnloadTipsMWH(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);

        public HxResult LiquidToUltrasonicMWH(UltrasonicMParam param) => MethodAction.Instance.Ultrasonic(param);

        public HxResult LiquidToChoiceMWH(ChoiceMParamWH param) => MethodAction.Instance.Choice(param);
    }
}

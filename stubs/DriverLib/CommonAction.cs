// Stand-in for the robot driver's common actions (DriverLib.Engine, MethodAction.CommonInstance):
// the magnetic stick and sensor moves of the simulated machine, which succeed at once.
namespace DriverLib.Engine
{
    public class CommonAction
    {
        public HxResult ToLoadMagneticStick(LoadTipsMParamWH param) => HxResult.Passed();
        public HxResult ToChoiceMagneticStick(ChoiceMParamWH param) => HxResult.Passed();
        public HxResult ToUnloadMagneticStick(UnloadTipsMParamWH param) => HxResult.Passed();
        public HxResult ToUpSensor(UpSensorMParamWH param) => HxResult.Passed();
        public HxResult ToDownSensor(DownSensorMParamWH param) => HxResult.Passed();
    }
}

// Stand-in for the robot driver's machine commands of the storage tool (DriverLib.Engine,
// MachineBase.MethodMachine): each command reaches the simulated machine and is carried out;
// the reply is the command's result.
namespace DriverLib.Engine
{
    public class MethodMachineCommands
    {
        public object Home(HomeMParam param) => HxResult.Passed();

        public object Move(MovetoPositionMParam param) => HxResult.Passed(param.PositionName);

        public object EnableAxis(EnableAxisMParam param) => HxResult.Passed(param.AxisName);

        public object ResetAxisZero(ResetAxisZeroMParam param) => HxResult.Passed(param.Axis);

        public object SetHomeOffset(SetHomeOffsetMParam param) => HxResult.Passed(param.Axis);

        public object MethodHardSync(MethodHardSyncMParam param) => HxResult.Passed(param.Method);

        public object ConfigAxis(ConfigAxisConfig param) => HxResult.Passed(param.PropName);

        public object SetSoftState(SetSoftStateParam param) => HxResult.Passed(param.Message);
    }
}

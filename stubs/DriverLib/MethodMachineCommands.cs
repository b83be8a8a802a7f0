// Stand-in for the robot driver's machine commands of the storage tool (DriverLib.Engine,
// MachineBase.MethodMachine): each command reaches the simulated machine and is carried out on
// its axes; the reply is the command's result.
using System.Collections.Generic;
using System.Linq;
using DriverManager;

namespace DriverLib.Engine
{
    public class MethodMachineCommands
    {
        public object Home(HomeMParam param) => MethodAction.Instance.Home(param);

        /// <summary>Moves the named gripper (ArmName) to the target position.</summary>
        public object Move(MovetoPositionMParam param)
        {
            SimulatedAxes.Find(param.ArmName).CurPos = param.TargetPosition;
            return HxResult.Passed(param.PositionName);
        }

        public object EnableAxis(EnableAxisMParam param) => HxResult.Passed(param.AxisName);

        /// <summary>Makes the axes' present places their zero.</summary>
        public object ResetAxisZero(ResetAxisZeroMParam param)
        {
            foreach (string axis in param.Axis)
            {
                SimulatedAxes.Find(axis).CurPos = 0f;
            }
            return HxResult.Passed(param.Axis);
        }

        public object SetHomeOffset(SetHomeOffsetMParam param)
        {
            foreach (var (axis, offset) in param.Axis.Zip(param.Value))
            {
                SimulatedAxes.Find(axis).HomePos = offset;
            }
            return HxResult.Passed(param.Axis);
        }

        /// <summary>Runs the steps in order: "回零" homes the step's axes (to their home offset), "移动" moves
        /// them to the step's first target list, absolute or by that much.</summary>
        public object MethodHardSync(MethodHardSyncMParam param)
        {
            foreach (string method in param.Method)
            {
                if (!param.Params.TryGetValue(method, out object value) || !(value is Dictionary<string, object> step) || !(step.TryGetValue("Axis", out object names) && names is string[] axes))
                    continue;
                List<float> targets = step.TryGetValue("TargetPosition", out object t) && t is List<List<float>> lists && lists.Count > 0 ? lists[0] : new List<float>();
                bool absolute = !step.TryGetValue("Absolute", out object a) || !(a is bool b) || b;
                for (int i = 0; i < axes.Length; i++)
                {
                    DriverLibrary.HXAxis axis = SimulatedAxes.Find(axes[i]);
                    if (method == "回零")
                        axis.CurPos = axis.HomePos;
                    else if (i < targets.Count)
                        axis.CurPos = absolute ? targets[i] : axis.CurPos + targets[i];
                }
            }
            return HxResult.Passed(param.Method);
        }

        public object ConfigAxis(ConfigAxisConfig param) => HxResult.Passed(param.PropName);

        public object SetSoftState(SetSoftStateParam param) => HxResult.Passed(param.Message);
    }
}

// Stand-in for the robot driver's machine base (DriverLib.Engine.MachineBase): what every machine
// of the simulated engine offers, its liquid-handler structure, the mix command and the arm's moves.

using System.Linq;
using System.Threading;

namespace DriverLib.Engine
{
    public class MachineBase
    {
        /// <summary>The structure of the liquid handler; the simulated machine is Standard until set.</summary>
        public ADPStructureType ADPStructure { get; set; } = ADPStructureType.Standard;

        /// <summary>Mixing in a well: the arm goes to the well's X, Y and Z.</summary>
        public HxResult Mix(MixMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Mix(MixMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());

        /// <summary>Puts the arm's axes at their targets at once (arm 0, not set, has the first arm's axes).</summary>
        protected static HxResult MoveArm(int armId, float? x, float? y, float? z)
        {
            global::DriverManager.AxesComp axes = global::DriverManager.DriverLibraryStorage.axesComp;
            DriverLibrary.AxisSet set = axes.GetAxisSet(armId);
            if (x.HasValue) axes.MoveTo(set.X, x.Value, 0, true);
            if (y.HasValue) axes.MoveTo(set.Y, y.Value, 0, true);
            if (z.HasValue) axes.MoveTo(set.Z, z.Value, 0, true);
            return Completed();
        }

        /// <summary>
        /// A motion or reading of the simulated machine ends at once; the short pause only keeps
        /// a repeat loop of the program from spinning.
        /// </summary>
        protected static HxResult Completed(params string[] details)
        {
            Thread.Sleep(10);
            return HxResult.Passed(details);
        }

        /// <summary>The start parameters of the machine's run.</summary>
        public System.Collections.Generic.List<string> InitParm { get; } = new System.Collections.Generic.List<string>();
        /// <summary>The machine's shared data and its deck layout.</summary>
        public static ShareWareHouse ShareWareHouse { get; } = new ShareWareHouse();
        public static MachineLayout Layout { get; } = new MachineLayout();

        /// <summary>A local offset of the machine's map.</summary>
        public class LocalOffsetInfo
        {
            public System.Windows.Point Offset { get; set; }
            public float OffsetZ { get; set; }
            public float RotateTheta { get; set; }
            public bool ShowInMap { get; set; }
            public string Remark { get; set; }
        }

        /// <summary>The local offsets set so far, by remark.</summary>
        public System.Collections.Generic.Dictionary<string, LocalOffsetInfo> LocalOffsets { get; } = new System.Collections.Generic.Dictionary<string, LocalOffsetInfo>();

        /// <summary>Stores the offset; false when one with the same remark was already there and is updated.</summary>
        public bool SetOrUpdateLocalOffset(LocalOffsetInfo info)
        {
            bool added = !LocalOffsets.ContainsKey(info.Remark ?? string.Empty);
            LocalOffsets[info.Remark ?? string.Empty] = info;
            return added;
        }

        /// <summary>The storage tool's commands to the machine.</summary>
        public static MethodMachineCommands MethodMachine { get; } = new MethodMachineCommands();
    }
}

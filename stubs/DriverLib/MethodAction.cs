// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
using System;
using System.Collections.Generic;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class MethodAction
    {
        public static MethodAction Instance { get; } = new MethodAction();

        /// <summary>The simulated machine is of no real model.</summary>
        public ModelType ModelType { get; set; } = ModelType.Simulate;

        /// <summary>Plate magazines and plates in each, as the simulated machine is set up.</summary>
        public int DeviceCount { get; set; } = 1;
        public int PlateCount { get; set; } = 6;

        public bool IsInitialized { get; private set; }

        public HxResult Initialize()
        {
            IsInitialized = true;
            return HxResult.Passed();
        }

        public void InitSystem()
        {
            Initialize();
        }

        /// <summary>Speeds in percent: the global speed and the ratio applied to every move.</summary>
        public float GlobalSpeed { get; set; } = 30f;
        public float RatioSpeed { get; set; } = 30f;
        public bool IsDialogShowing { get; set; }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove()
        {
        }

        public event EventHandler<SignalChangedEventArgs> SignalChanged;

        /// <summary>Axis directions of the simulated machine.</summary>
        public bool YAxisForward { get; set; } = true;
        public bool IsReverseZ { get; set; }
        public bool XIsPositive { get; set; } = true;
        public bool YIsPositive { get; set; } = true;

        /// <summary>Layout of the simulated deck: plates, layers, tips and their steps.</summary>
        public int LayerCount { get; set; } = 1;
        public List<int> HighPlates { get; set; } = new List<int>();
        public int TeachLabwareIndex { get; set; } = 1;
        public int TipCount { get; set; } = 2;
        public int TipPosCount { get; set; } = 4;
        public int PlateLayerCount { get; set; } = 1;
        public int PlateLayerItemsCount { get; set; } = 6;
        public int ActionNumber { get; set; } = 1;
        public float StartReductions { get; set; } = 9f;
        public float YStartReductions { get; set; } = 9f;
        public int SPEED_LEVEL { get; set; } = 100;
        public int ACC_SPEED_LEVEL { get; set; } = 100;
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();
        public int[] ArmIds { get; set; } = { 1, 2, 3 };
        public float[] TipsTouchPlatePos { get; set; } = new float[3];
        public float[] PLATE_Z_INTERVAL { get; set; } = new float[64];
        public float[] Z { get; set; } = new float[64];

        public int GetRowCount() => PlateLayerCount;

        public int GetColumnCount() => PlateLayerItemsCount;

        private readonly Dictionary<int, int> tipTypes = new Dictionary<int, int>();

        /// <summary>Reads whether an arm holds a tip; 0 is success.</summary>
        public int ADPCheckTip(int armId, out bool hasTip, int tipsType)
        {
            lock (tipTypes)
            {
                hasTip = tipTypes.TryGetValue(armId, out int type) && type != 0;
            }

            return 0;
        }

        private void SetTipType(AxisSet axes, int type)
        {
            lock (tipTypes)
            {
                tipTypes[ArmIds[0]] = type;
            }

            if (axes != null)
            {
                axes.TipsType = type;
            }
        }

        public HxResult Choice(ChoiceMParamWH param) => HxResult.Passed();

        /// <summary>Loads tips of the given type; the arm's axis group then reports that type.</summary>
        public HxResult LoadTip(LoadTipsMParamWH param)
        {
            SetTipType(param.Axes, param.Type);
            return HxResult.Passed();
        }

        /// <summary>Drops the tips; the arm's axis group then reports no tip (type 0).</summary>
        public HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            SetTipType(param.Axes, 0);
            return HxResult.Passed();
        }

        public HxResult Aspirate(AspirateMParamWH param) => HxResult.Passed();

        public HxResult Dispense(DispenseMParamWH param) => HxResult.Passed();

        public HxResult Transfer(GripTransportMParam param) => HxResult.Passed();

        public HxResult GetHead(int index, AxisSet axes) => HxResult.Passed();

        public HxResult VisionFirstLoadTip(int index, AxisSet axes) => HxResult.Passed();

        public HxResult LiquidGetTip(int index, AxisSet axes) => HxResult.Passed();

        public HxResult MechGetHead(AxisSet axes) => HxResult.Passed();

        public HxResult MechSetHead(AxisSet axes) => HxResult.Passed();

        public HxResult MachineGetHead(AxisSet axes, int index) => HxResult.Passed();

        public HxResult Overturn(AxisSet axes) => HxResult.Passed();

        public HxResult GrabHeadPlate(int armId, AxisSet axes) => HxResult.Passed();

        public HxResult ReleaseHeadPlate(int armId, AxisSet axes) => HxResult.Passed();

        public HxResult LoadTips400(LoadTipsMParamWH param) => HxResult.Passed();

        public HxResult Ultrasonic400(UltrasonicMParam param) => HxResult.Passed();

        public HxResult Choice400(ChoiceMParamWH param) => HxResult.Passed();

        public HxResult UnloadTips400(UnloadTipsMParamWH param) => HxResult.Passed();
    }
}

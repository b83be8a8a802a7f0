// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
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

        /// <summary>The model as the engine names it when selecting or inserting equipment.</summary>
        public ModelType Model => ModelType;
        public ModelType ModelSelect => ModelType;

        public ModelType InsertEquipmentType()
        {
            return ModelType;
        }

        /// <summary>The simulated machine's two arms and its board of plates.</summary>
        public int[] ArmIds { get; set; } = { 1, 2 };
        public int PlateNum { get; set; } = 6;
        public int Qty { get; set; } = 1;
        public int PipeBarPerNum { get; set; } = 6;
        public int PCRPlateMax { get; set; } = 6;
        public int PCRPlateNumber { get; set; } = 1;
        public int BoardRowCount { get; set; } = 2;
        public int BoardColumnCount { get; set; } = 3;
        public float GlobalSpeed { get; set; } = 100f;
        public System.Collections.Generic.List<int> HighPlates { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.Dictionary<int, int> ReplacePlateNo { get; set; } = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>Offsets by arm or plate number; the simulated board has none.</summary>
        public float[] TipsTouchPlatePos { get; set; } = new float[64];
        public float[] PipeTouchPos { get; set; } = new float[64];
        public float[] LPosOffsetZ { get; set; } = new float[64];
        public int PipeTouchSpeed { get; set; } = 100;
        public int PipeTouchAcc { get; set; } = 100;
        public float YPosCompensate { get; set; } = 9f;
        public float HoleColumnOffset { get; set; } = 9f;
        public bool YPosCompensateEnable { get; set; }

        /// <summary>Raised when a sensor signal changes; the simulated machine has no sensors that change.</summary>
        public event System.EventHandler<DriverLibrary.SignalChangedEventArgs> SignalChanged;

        /// <summary>The engine's device handle for bus calls; the simulated machine is device 0.</summary>
        public static explicit operator int(MethodAction action)
        {
            return 0;
        }

        public HxResult Home(HomeMParam param)
        {
            DriverManager.DriverLibraryStorage.axesComp.GoHome();
            return HxResult.Passed();
        }

        public HxResult Reset()
        {
            return Home(new HomeMParam());
        }

        public HxResult Transfer(GripTransportMParam param)
        {
            return HxResult.Passed();
        }

        /// <summary>Switches an ADP amplifier; value gets its reading.</summary>
        public HxResult ADPAmp(int amplifier, bool on, ref uint value)
        {
            value = 0;
            return HxResult.Passed();
        }

        /// <summary>Checks the arm's channels for tips; 0 is the engine's success code.</summary>
        public int ADPCheckTip(int armId, ref bool hasTips, int[] channels)
        {
            hasTips = false;
            return 0;
        }

        public HxResult LoadTips(LoadTipsMParamWH param)
        {
            DriverManager.DriverLibraryStorage.tipsComp.LoadTipsMove(param.ArmId != 0 ? param.ArmId : param.armId, param.Channels ?? param.channelId ?? new int[0]);
            return HxResult.Passed();
        }

        public HxResult UnloadTips(UnloadTipsMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult ChoiceTIps(ChoiceMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult Choice(ChoiceMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult Ultrasonic(UltrasonicMParam param)
        {
            return HxResult.Passed();
        }
    }
}

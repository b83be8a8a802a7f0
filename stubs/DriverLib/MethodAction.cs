// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
using System.Collections.Generic;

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

        public string ConnectStatus => IsInitialized ? "Connected" : "Not connected";

        /// <summary>The powder in each plate slot of the simulated machine; none is loaded yet.</summary>
        public List<string> CurPowder { get; set; }

        public MethodAction()
        {
            CurPowder = new List<string>(new string[PlateCount]);
        }

        /// <summary>The simulated machine's layout: plate slots, racks, columns and groups.</summary>
        public int PlateNum { get; set; } = 6;
        public int RackCount { get; set; } = 1;
        public int ColCount { get; set; } = 6;
        public int RowCount { get; set; } = 1;
        public int ColumnCount { get; set; } = 6;
        public int UnitRow { get; set; } = 1;
        public int UnitColumn { get; set; } = 6;
        public int GroupCount { get; set; } = 1;
        public int GroupPlate { get; set; } = 6;
        public float CoordinateOffsetNum { get; set; }
        public float ZTravelTipSpacing { get; set; }
        public bool ZDownDirection { get; set; }
        public bool IsInverted { get; set; }
        public float[] TipsTouchPlatePos { get; set; } = new float[2];
        public float[] PlateHeights { get; set; } = new float[7];
        public object ZLocationDeviationList { get; set; } = new float[7];
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();
        public int[] ArmIds { get; set; } = { 1, 2 };
        public List<KeyValuePair<int, string>> ArmSns { get; set; } = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(1, "SIM-1"), new KeyValuePair<int, string>(2, "SIM-2") };
        public int[] GripperIds { get; set; } = { 1 };
        public float determinePostSpeed { get; set; } = 100f;
        public float assistMoveSpeed { get; set; } = 100f;
        public DriverManager.ArmsComp ArmsComp { get; } = new DriverManager.ArmsComp();
        public DriverManager.GrippersComp Grippers { get; } = new DriverManager.GrippersComp();
        public List<DriverManager.PositionCoordInfo> CalibPoints { get; } = new List<DriverManager.PositionCoordInfo>();

        /// <summary>The frame the distance sensor sent last; the simulated sensor measures zero.</summary>
        public SensorReading ReadSensor { get; } = new SensorReading();

        public bool Enabled { get; private set; }
        public bool DirectiveOn { get; private set; }
        public float GlobalSpeed { get; private set; } = 100f;

        /// <summary>Tips on the simulated arms: a tip check finds the tips a load left.</summary>
        private bool tipsLoaded;

        public event System.EventHandler<DriverLibrary.SignalChangedEventArgs> SignalReceived;

        public HxResult Home(HomeMParam param)
        {
            ArmsComp.Home(param);
            return HxResult.Passed();
        }

        public HxResult DistanceMeasure(UltrasonicMParam param)
        {
            System.Array.Clear(ReadSensor.CommunicationData, 0, ReadSensor.CommunicationData.Length);
            return HxResult.Passed();
        }

        public HxResult LoadTip(LoadTipsMParamWH param)
        {
            tipsLoaded = true;
            return HxResult.Passed();
        }

        public HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            tipsLoaded = false;
            return HxResult.Passed();
        }

        public HxResult Choice(ChoiceMParamWH param) => HxResult.Passed();

        public int ADPCheckTip(int armId, ref bool exists, int[] calibType)
        {
            exists = tipsLoaded;
            return 0;
        }

        public void ADPDropTip(int armId, int[] calibType)
        {
            tipsLoaded = false;
        }

        public void Close()
        {
            IsInitialized = false;
        }

        public void LoadParameters()
        {
        }

        public void SetEnable(bool enable) => Enabled = enable;
        public void SetGlobalSpeed(float speed) => GlobalSpeed = speed;
        public float GlobalSpeedGet() => GlobalSpeed;
        public void Directive(bool on) => DirectiveOn = on;
        public float GetRValueFromJsonValue() => 0f;
        public float GetPlateWidthFromJsonValue() => 0f;

        /// <summary>Runs a module command of the engine; the simulated machine carries it out at once.</summary>
        public void CallFunction(ref int lastError, int arm, int slave, int command, object param)
        {
            lastError = 0;
        }
    }

    public class SensorReading
    {
        public byte[] CommunicationData { get; } = new byte[64];
    }
}

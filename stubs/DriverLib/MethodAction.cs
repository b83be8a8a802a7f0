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

        // Members of the engine that the X5 screen calls. The simulated machine stores what is
        // set and carries out every command at once.
        public ModelType MachineType { get; set; } = ModelType.Simulate;
        public float GlobalSpeed { get; set; } = 100f;
        public System.Collections.Generic.List<int> HighPlates { get; set; } = new System.Collections.Generic.List<int>();
        public string LabwareName { get; set; } = string.Empty;
        public int PositionCount { get; set; } = 1;
        public int[] ArmIds { get; set; } = { 1, 2 };
        public int ArmAxisIndex1 { get; set; } = 4;
        public float[] TipsTouchPlatePos { get; set; } = { 0f, 0f };
        public float[] CreateTipsTouchPlatePos { get; set; } = new float[16];
        public float TipsTouchSpeed { get; set; } = 100f;
        public System.Collections.Generic.Dictionary<int, int> ReplacePlateNo { get; set; } = new System.Collections.Generic.Dictionary<int, int>();
        public int RowCount { get; set; } = 2;
        public int ColumnCount { get; set; } = 3;
        public bool IsXReversed { get; set; }
        public bool IsYReversed { get; set; }
        public bool IsYAxisReversed { get; set; }
        public float XPitch { get; set; } = 9f;
        public float YPitch { get; set; } = 9f;
        public float[] HeightOffsets { get; set; } = new float[16];
        public int GroupHead { get; set; }
        public bool MagnetIsUp { get; private set; }
        public CommonAction CommonInstance { get; } = new CommonAction();

        public event SignalChangedEventHandler SignalChanged;

        public void Init()
        {
            Initialize();
        }

        public int GetMaxNumber() => RowCount;
        public int GetSubPoolVert() => ColumnCount;
        public int getStationRow() => ColumnCount;
        public int getStationNum() => RowCount;

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void Stop()
        {
        }

        public void CloseDevice()
        {
            IsInitialized = false;
        }

        public void SetSpeedRatio(float ratio)
        {
            GlobalSpeed = ratio;
        }

        public void MagentMove(bool up)
        {
            MagnetIsUp = up;
        }

        /// <summary>One controller of each kind, numbered in order.</summary>
        public System.Collections.Generic.List<AxesId> GetAxesIds()
        {
            return new System.Collections.Generic.List<AxesId>
            {
                new AxesId { Id = (int)AxesType.CP, IocId = 1 },
                new AxesId { Id = (int)AxesType.SP, IocId = 2 },
                new AxesId { Id = (int)AxesType.SG, IocId = 3 },
                new AxesId { Id = (int)AxesType.GM, IocId = 4 },
            };
        }

        /// <summary>The machines are the components the registry holds.</summary>
        public System.Threading.Tasks.Task<global::DriverManager.AxesComp> CreateAxesMachineAsync(int axesIocId, int tipsIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.AxesComp>("Axes"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.TipsComp> CreateTipsMachineAsync(int tipsIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.TipsComp>("Tips"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.GrippersComp> CreateGrippersMachineAsync(int grippersIocId, int motorIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.GrippersComp>("Grippers"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.GripperMotorComp> CreateGripperMotorMachineAsync()
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.GripperMotorComp>("GripperMotor"));
        }

        private static T Component<T>(string key) where T : class
        {
            return global::DriverLibrary.Singleton<global::DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic[key] as T;
        }

        /// <summary>Moves the transport gripper; the simulated gripper reaches its target at once.</summary>
        public HxResult GripTransportMove(GripTransportMParam param)
        {
            return HxResult.Passed();
        }

        // Tip commands of the simulated machine: each is carried out at once.
        public HxResult LoadTips(LoadTipsMParamWH param) => HxResult.Passed();
        public HxResult UnloadTips(UnloadTipsMParamWH param) => HxResult.Passed();
        public HxResult Choice(ChoiceMParamWH param) => HxResult.Passed();
        public HxResult Ultrasonic(UltrasonicMParam param) => HxResult.Passed();
        public HxResult Reset() => HxResult.Passed();
    }
}

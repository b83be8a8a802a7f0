// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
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

        /// <summary>The model whose coordinates the screens load.</summary>
        public ModelType SelectedModel { get; set; } = ModelType.Simulate;
        public string LabwareName { get; set; } = string.Empty;

        public float Global_JogSpeed { get; private set; } = 50f;
        public void SetSpeedGlobal(float speed) => Global_JogSpeed = speed;

        public int[] ArmIds { get; set; } = { 1, 2 };
        public float Axis_Z1_Speed { get; set; } = 100f;
        public float Axis_Z1_Acc { get; set; } = 100f;
        public bool IsReverse { get; set; }
        public bool IsXReverse { get; set; }
        public bool IsYReverse { get; set; }

        /// <summary>The plate grid: cells per row and rows, their pitches and directions, each cell's height by its 1-based number.</summary>
        public int XKWZCount { get; set; } = 3;
        public int YKWZCount { get; set; } = 2;
        public float XJZ { get; set; } = 9f;
        public float YJZ { get; set; } = 9f;
        public bool XIncrease { get; set; }
        public bool YIncrease { get; set; }
        public float[] YPositions { get; set; } = new float[100];
        public int GetLengthX() => XKWZCount;
        public int GetLengthY() => YKWZCount;
        public int GetMaxCol() => XKWZCount;
        public int GetMaxRow() => YKWZCount;

        public List<int> HighPlates { get; set; } = new List<int>();
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();
        public float[] SytemPara { get; set; } = new float[100];
        public float[] TipsTouchPlatePos { get; set; } = new float[100];

        public event SignalChangedEventHandler SignalChanged;

        /// <summary>Whether the method run has started, the machine is stopped, and which way the model coordinates were last updated.</summary>
        public bool IsRunning { get; private set; }
        public bool IsStopped { get; private set; }
        public bool CoordinatesIncrease { get; private set; }

        public void StartMethodAction()
        {
            IsStopped = false;
            IsRunning = true;
            SignalChanged?.Invoke(this, new SignalChangedEventArgs { Name = nameof(IsRunning), Value = true });
        }

        public void EmergencyStop()
        {
            IsRunning = false;
            IsStopped = true;
        }

        public void UpdateModelCoordinates(bool increase) => CoordinatesIncrease = increase;

        public object Home(HomeMParam param) => HxResult.Passed();

        public HxResult LoadTips(LoadTipsMParamWH param) => HxResult.Passed();
        public HxResult Move(ChoiceMParamWH param) => HxResult.Passed();
        public HxResult UnLoadTips(UnloadTipsMParamWH param) => HxResult.Passed();
        public HxResult Ultrasonic(UltrasonicMParam param) => HxResult.Passed();
        public HxResult GripTransport(GripTransportMParam param) => HxResult.Passed();
        public HxResult DistanceMeasure(object param) => HxResult.Passed();

        /// <summary>Checks a move of the axis before it starts; the simulated machine has no obstacles.</summary>
        public bool MovePreCheck(string axis, string component, float[] range, int mode, float step, bool checkZ, bool checkR) => true;
    }
}

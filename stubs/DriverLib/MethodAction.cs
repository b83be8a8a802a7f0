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

        /// <summary>The layout of the simulated machine's deck and arms.</summary>
        public int AxisCount { get; set; } = 2;
        public int PointCount { get; set; } = 6;
        public int RowCount { get; set; } = 2;
        public int ColumnCount { get; set; } = 3;
        public int PlateRowCount { get; set; } = 2;
        public int PlateColCount { get; set; } = 3;
        public int SimplifiedMode { get; set; } = 1;
        public int ForMovePoints { get; set; } = 6;
        public List<int> HighPlates { get; set; } = new List<int>();
        public List<string> ArmIds { get; set; } = new List<string> { "Arm1", "Arm2", "Arm3" };
        public bool IsSimulate { get; set; }
        public bool XAxisReverse { get; set; }
        public bool ReverseX { get; set; }
        public float PitchX { get; set; } = 9f;
        public float PitchY { get; set; } = 9f;
        public float[] StackHeightOfEveryLayer { get; set; } = new float[64];
        public float[] TipsTouchPlatePos { get; set; } = new float[3];
        public float[] ZoffsetPosz { get; set; } = new float[64];
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();

        public float GlobalSpeed { get; private set; } = 100f;
        public bool IsRunning { get; private set; }
        public bool ChannelTriggered { get; private set; }

        /// <summary>Plate and pitch positions the screens set, by plate name.</summary>
        public Dictionary<string, Point3D> PlatePositions { get; } = new Dictionary<string, Point3D>();

        public SignalObject SignalObj { get; } = new SignalObject();

        public event EventHandler<SignalChangedEventArgs> SignalChanged;

        /// <summary>Loads the instrument configuration; the simulated one is already loaded.</summary>
        public HxResult OfflineLoad() => HxResult.Passed();

        /// <summary>The kind of controller board; the simulated machine has board 1.</summary>
        public int JudgeCPU() => 1;

        public bool Home()
        {
            Initialize();
            return true;
        }

        public void Start() => IsRunning = true;

        public void Stop() => IsRunning = false;

        public void GrippersInit()
        {
        }

        public void GlobalSpeedSize(float speed) => GlobalSpeed = speed;

        public void TriggerChanel(bool on)
        {
            ChannelTriggered = on;
            SignalChanged?.Invoke(this, new SignalChangedEventArgs());
        }

        public bool PlatePos(string plateNo, Point3D point, object rows, object columns, string armId, int rowCount, int columnCount, float pitchX, float pitchY)
        {
            PlatePositions[plateNo] = point;
            return true;
        }

        public bool OrderItemPitch(string plateNo, Point3D point, string armId, int posIndex, int pitch, string cell, bool checkPitch, bool apply, float pitchX, float pitchY)
        {
            PlatePositions[plateNo + "/" + posIndex] = point;
            return true;
        }

        /// <summary>Runs one station step (load tips, choice, unload tips, ultrasonic); it succeeds.</summary>
        public void Run(object parameters, HxResult result)
        {
            result.Result = ResultType.Pass;
        }

        /// <summary>Runs the loaded method; it succeeds.</summary>
        public void Run(HxResult result)
        {
            result.Result = ResultType.Pass;
        }
    }
}

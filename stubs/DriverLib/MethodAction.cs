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

        /// <summary>The simulated machine's number, speed and labware as the X9 screen reads them.</summary>
        public int MachineIDNum { get; set; } = 1;
        public float GlobalSpeed { get; set; } = 100f;
        public string LabwareName { get; set; } = "Default";
        public List<int> HighPlates { get; set; } = new List<int>();

        /// <summary>Raised when a signal of the simulated machine changes; it raises none.</summary>
        public event DriverLibrary.SignalChangedEventHandler SignalChanged;

        /// <summary>The plate grid of the simulated machine.</summary>
        public int RowCount { get; set; } = 1;
        public int ColumnCount { get; set; } = 6;
        public int Lattices { get; set; } = 1;
        public int PlateNum { get; set; } = 5;
        public int PlateLayer { get; set; } = 1;
        public int PlateRow { get; set; } = 4;
        public bool PlateIsLeftTopFirstPlace { get; set; }
        public float PlateColSpace { get; set; } = 9f;
        public float PlateRowSpace { get; set; } = 9f;
        public float XUnitPlateSpaceMM { get; set; } = 9f;
        public float YUnitPlateSpaceMM { get; set; } = 9f;
        public float[] PlateHeightOffset { get; set; } = new float[64];
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();
        public float[] TipsTouchPlatePos { get; set; } = new float[4];
        public float[] ArmOffsetValue { get; set; } = new float[64];

        /// <summary>The arms of the simulated machine and whether each holds tips.</summary>
        public int[] ArmIds { get; set; } = { 1, 2, 3, 4 };
        public bool[] hasTips { get; set; } = new bool[4];
        public bool undoIsChecked { get; set; }
        public TipManagerX9 mccTipManagerX9 { get; set; } = new TipManagerX9();

        public bool IsMaster { get; private set; }

        public void SetMaster()
        {
            IsMaster = true;
        }

        /// <summary>Checks the arm's tips; the simulated arm holds its tips and every check passes.</summary>
        public int ADPCheckTip(int armId, ref bool hasTip, int[] results = null)
        {
            hasTip = true;
            if (results != null)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = 1;
                }
            }
            return 0;
        }

        /// <summary>The last point each move key was sent to.</summary>
        public static Dictionary<string, DriverLibrary.Point3D> TaughtPoints { get; } = new Dictionary<string, DriverLibrary.Point3D>();

        public static bool PitchCheckAndApply(string moveKey, DriverLibrary.Point3D point, object checkParam, object applyParam, int armId, float xSpace, float ySpace, float xPitch, float yPitch)
        {
            TaughtPoints[moveKey] = point;
            return true;
        }

        public static bool GuideMove(string moveKey, DriverLibrary.Point3D point, int armId, int nozzle, int mode, string labware, bool withTips, bool isWaste, float xOffset, float yOffset)
        {
            TaughtPoints[moveKey] = point;
            return true;
        }

        public HxResult Home(HomeMParam param)
        {
            return HxResult.Passed();
        }

        public HxResult Transfer(GripTransportMParam param)
        {
            return HxResult.Passed();
        }

        public HxResult LoadTip(LoadTipsMParamWH param)
        {
            for (int i = 0; i < hasTips.Length; i++)
            {
                hasTips[i] = true;
            }
            return HxResult.Passed();
        }

        public HxResult Aspirate(AspirateMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            for (int i = 0; i < hasTips.Length; i++)
            {
                hasTips[i] = false;
            }
            return HxResult.Passed();
        }

        public HxResult Choice(ChoiceMParamWH param)
        {
            return HxResult.Passed();
        }

        /// <summary>Channel trigger, global speed and stop of the simulated machine.</summary>
        public bool TriggerChannel { get; private set; }

        public void TriggerChanel(bool on)
        {
            TriggerChannel = on;
        }

        public void GlobalSpeedSize(float speed)
        {
            GlobalSpeed = speed;
        }

        public bool IsStopped { get; private set; }

        public void Stop()
        {
            IsStopped = true;
        }
    }
}

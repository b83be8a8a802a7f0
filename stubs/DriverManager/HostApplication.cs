// Stand-in for the core of the host application the calibration wizard comes from (its settings,
// its main object with the machine's components and the sites database, homing, debug log): the
// settings hold plain defaults, the components are the simulated machine's, a site record is kept
// in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DriverManager
{
    public static class CurrentConfig
    {
        public static AppSetting AppSetting { get; } = new AppSetting();
    }

    public class AppSetting
    {
        public ProcessSetting Process { get; set; } = new ProcessSetting();
        public SpeedupSetting Speedup { get; set; } = new SpeedupSetting();
        public ArmSetting[] Arm { get; set; } = { new ArmSetting(), new ArmSetting() };
    }

    public class ProcessSetting
    {
        /// <summary>The arm that takes tips, numbered from 1; its type (0 fixed gun, 1 moving gun).</summary>
        public int TipArmId { get; set; } = 1;
        public int TipArmType { get; set; }
        public int Type { get; set; }
        /// <summary>The region and hole the tip is taken from.</summary>
        public string TipPointToRegion1 { get; set; } = "1";
        public int TipPointToRegion2 { get; set; } = 2;
    }

    public class SpeedupSetting
    {
        public bool IsCalibOnlyUseLocIndex { get; set; }
        public int RecycleArmId1 { get; set; } = 2;
    }

    /// <summary>The module ids of an arm's axes.</summary>
    public class ArmSetting
    {
        public int AxisX { get; set; } = 1;
        public int AxisGrab { get; set; } = 2;
        public int AxisGrabRotate { get; set; } = 3;
        public int AxisGrabUD { get; set; } = 4;
        public int AxisGrabFB { get; set; } = 5;
        public int AxisGrabCurrent { get; set; } = 6;
    }

    public static class app_main
    {
        public static PhysicAllViewModel physicAllViewModel { get; } = new PhysicAllViewModel();
        public static TipsComp tipsComp => DriverLibrary.ComponentsManager.Instance.ComponentDic["Tips"] as TipsComp;
        public static GrippersComp grippersComp => DriverLibrary.ComponentsManager.Instance.ComponentDic["Grippers"] as GrippersComp;
        public static DataRWDal dataRWDal { get; } = new DataRWDal();
    }

    public class PhysicAllViewModel
    {
        /// <summary>Works the interval coordinates out again from the sites; the simulated deck has nothing more to do.</summary>
        public void AnalysIntervalCoords()
        {
        }
    }

    public class DataRWDal
    {
        public RecordsSites recordsSites { get; } = new RecordsSites();
    }

    /// <summary>The sites table: a record with an id replaces the one stored under it, a new one gets the next id.</summary>
    public class RecordsSites
    {
        public List<RecordStatsSite> Records { get; } = new List<RecordStatsSite>();

        public int AddData(RecordStatsSite site)
        {
            lock (Records)
            {
                Records.RemoveAll(record => site.Id != 0 && record.Id == site.Id);
                if (site.Id == 0)
                    site.Id = Records.Count == 0 ? 1 : Records.Max(record => record.Id) + 1;
                Records.Add(site);
                return 1;
            }
        }
    }

    public class RecordStatsSite
    {
        public int Id { get; set; }
        public string Region { get; set; }
        public int Hole { get; set; }
        public int ArmId { get; set; }
        public float IP_X { get; set; }
        public float IP_Y { get; set; }
        public float Diameter { get; set; }
        public UInt16 CalibrateMode { get; set; }
        public byte Status { get; set; }
        public float XOffset { get; set; }
        public float YOffset { get; set; }
    }

    public enum CooridinateState : byte
    {
        Free,
    }

    public static class AppUtils
    {
        /// <summary>The rack regions of each arm, by arm id.</summary>
        public static Dictionary<int, int[]> UintArmToRackRegionIds { get; } = new Dictionary<int, int[]>
        {
            { 1, new[] { 1, 2 } },
            { 2, new[] { 3, 4 } },
        };
    }

    public static class FixedUtils
    {
        /// <summary>One true flag a channel.</summary>
        public static bool[] TrueValues() => Enumerable.Repeat(true, 8).ToArray();
    }

    public class DsidDebug
    {
        public static DsidDebug Singleton { get; } = new DsidDebug();

        /// <summary>The debug line goes to the trace output.</summary>
        public void Save(string line) => System.Diagnostics.Trace.WriteLine(line);
    }

    public class DriverHomeThread
    {
        public static DriverHomeThread interfaceDriverHomeThread { get; } = new DriverHomeThread();

        /// <summary>Homes the machine's axes and returns when they are home.</summary>
        public void WaitHome()
        {
            (DriverLibrary.ComponentsManager.Instance.ComponentDic["Axes"] as AxesComp)?.GoHome();
        }
    }
}

// Stand-in for the robot driver's task interface of the pipetting robot (the task variables
// written to the driver, the pipettor and the transfer task), and the driver connection settings
// of the arms. The simulated driver stores what is written; its tasks succeed.
using System.Collections.Generic;
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json.Linq;

namespace DriverManager
{
    /// <summary>The kind of a task variable written to the driver.</summary>
    public enum OpcuaServerDataTyep
    {
        String = 12,
        Point3D = 100
    }

    /// <summary>A request to the driver's task service.</summary>
    public class ReqTask
    {
        public string MOperation { get; set; }
        public JObject Data { get; set; }

        public string GetStr() => new JObject { ["MOperation"] = MOperation, ["Data"] = Data }.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>The driver address of an arm.</summary>
    public class IPMap
    {
        public string DriverIP { get; set; } = "localhost";
        public int DriverPort { get; set; } = 4840;
    }

    public class TcpSetting
    {
        private static readonly TcpSetting setting = new TcpSetting();

        public static TcpSetting GetSetting() => setting;

        /// <summary>The arm ids, by load model.</summary>
        public List<int> ArmIdList { get; } = new List<int> { 0, 1 };

        public IPMap GetArmMapData() => new IPMap();
    }

    public class PipettorRobot
    {
        /// <summary>The tasks the pipettor ran, by name.</summary>
        public List<string> Tasks { get; } = new List<string>();

        /// <summary>Runs the tip-load task on the channel: it holds a tip from then on.</summary>
        public bool loadTips(string taskName, int channel, object parameters, bool wait)
        {
            Tasks.Add(taskName);
            TipsComp.Mount("Tip" + channel, true);
            return true;
        }

        /// <summary>Checks the liquid detection from the start height down to the end height.</summary>
        public bool CheckLLDInit(float startHeight, float endHeight, object owner, int armId, float zPosition) => true;
    }

    public class TransferTask
    {
        /// <summary>Drops the arm's tips.</summary>
        public bool UnLoadTipsSync(int armId, float height)
        {
            TipsComp.Mount("Arm" + armId, false);
            return true;
        }
    }

}

// Stand-in for the robot driver's data tree of the two-head tip station (DriverManager.DataManager):
// the taught origins of each head's tip loading, the main panel and private parameters, the saved
// private configuration, and the flag that asks the driver to save it. The simulated driver keeps
// what is written; the head commands (HXDevHeads) move the simulated axes.
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;

namespace DriverManager
{
    /// <summary>A taught point: X, Y, Z and the angle, read from and written to its value array (HXFX teaches
    /// value[i] and loads tips at X, Y, Z).</summary>
    public class DCOriginXyz
    {
        public double X { get => this.value[0]; set => this.value[0] = value; }
        public double Y { get => this.value[1]; set => this.value[1] = value; }
        public double Z { get => this.value[2]; set => this.value[2] = value; }
        public double theta { get => this.value[3]; set => this.value[3] = value; }
        public double[] value { get; set; } = new double[4];
    }

    public class DCChannelOrgPos
    {
        public double[] value { get; set; } = new double[3];
    }

    public class DCMachineXYZLoadTips
    {
        public DCOriginXyz DCmorignXyz { get; set; } = new DCOriginXyz();
        public List<DCChannelOrgPos> DCChannelOrgPosList96 { get; set; } = new List<DCChannelOrgPos>();
    }

    public class DCStruLoadTips
    {
        public List<DCChannelOrgPos> DCChannelOrgPosList96 { get; set; } = Enumerable.Range(0, 96 * 3).Select(i => new DCChannelOrgPos()).ToList();
    }

    public class DCLoadTipMParam
    {
        public DCStruLoadTips DCStruLoadTips { get; set; } = new DCStruLoadTips();
        public DCOriginXyz DCmorignXyz { get; set; } = new DCOriginXyz();
    }

    public class DCStruCoatPosi
    {
        public DCChannelOrgPos[] DCChannelOrgPosList { get; set; } = Enumerable.Range(0, 96).Select(i => new DCChannelOrgPos()).ToArray();
        public DCChannelOrgPos[] DCChannelOrgPosList96 { get; set; } = Enumerable.Range(0, 96).Select(i => new DCChannelOrgPos()).ToArray();
    }

    public class DCCoatMotoPram
    {
        public DCStruCoatPosi DCcStruCoatPosi { get; set; } = new DCStruCoatPosi();
    }

    public class DCStationParam
    {
        public DCLoadTipMParam[] DCLoadTipMParam { get; set; } = { new DCLoadTipMParam(), new DCLoadTipMParam() };
        public DCCoatMotoPram[] DCcCoatMotoPram { get; set; } = { new DCCoatMotoPram(), new DCCoatMotoPram() };
    }

    public class DCMachineSingleMParam
    {
        public DCStationParam DCStationParam { get; set; } = new DCStationParam();
        public double Taylor_Machine_XOffset { get; set; }
        public double Taylor_Machine_YOffset { get; set; }
        public double Taylor_Machine_ZOffset { get; set; }
    }

    public class IPCMainPanelParam
    {
        public int nozleCapacity { get; set; } = 96;
        public bool[] IsThreshold { get; set; } = new bool[2];
        public float[] threshold { get; set; } = new float[2];
        public bool bIsThreshold { get; set; }
    }

    public class IPCPrivateParam
    {
        public DCMachineSingleMParam DCMachineSingleMParam { get; set; } = new DCMachineSingleMParam();
    }

    /// <summary>The liquid sensors' settings of the left and right heads.</summary>
    public class SWMJParam
    {
        public ushort cLeftJY { get; set; }
        public ushort cLeftQY { get; set; }
        public ushort cLeftXY { get; set; }
        public ushort cRightJY { get; set; }
        public ushort cRightQY { get; set; }
        public ushort cRightXY { get; set; }
    }

    public class DevParamBase
    {
        public SWMJParam SWMJ { get; set; } = new SWMJParam();
        public DCMachineSingleMParam DCMachineSingleMParam { get; set; } = new DCMachineSingleMParam();
    }

    public class SavePrivateConfigData
    {
        public DCMachineSingleMParam[] DCsMachineSingleParam { get; set; } = { new DCMachineSingleMParam() };
        public bool[] DCSWMJ { get; set; } = new bool[2];
    }

    public class CDataManager
    {
        /// <summary>Set to ask the driver to save the private configuration.</summary>
        public bool DCbtracingDataSavePramFlag { get; set; }
    }

    public class DevInstance
    {
        public bool bIsThreshold { get; set; }
    }

    public class DCEngines
    {
        public DevInstance devInstance { get; } = new DevInstance();
    }

    public static class DataManager
    {
        public static DCMachineXYZLoadTips[] _DCMachineXYZLoadTips { get; } = { new DCMachineXYZLoadTips(), new DCMachineXYZLoadTips() };
        public static IPCMainPanelParam IPCMainPanelParam { get; } = new IPCMainPanelParam();
        public static IPCMainPanelParam DCsIPCMainPanelParam { get; } = new IPCMainPanelParam();
        public static IPCPrivateParam IPCPrivateParam { get; } = new IPCPrivateParam();
        public static DevParamBase DevParamBase { get; } = new DevParamBase();
        public static SavePrivateConfigData DCcSavePrivateConfigData { get; } = new SavePrivateConfigData();
        public static CDataManager DCcCDataManager { get; } = new CDataManager();
        public static DCEngines DCEngines { get; } = new DCEngines();
    }

    /// <summary>The heads of the tip station: each command moves the head's simulated axes.</summary>
    public class HXDevHeads
    {
        private static AxisSetName Head(int headId) => new AxisSetName(AxesComp.Instance.GetAxisSet(headId));

        public bool GripMove(int headId, GripTransportMParam param) => Head(headId).MoveTo(param.xAxisVal, param.yAxisVal, param.zAxisVal);

        public bool LoadTips(int headId, LoadTipsMParamWH param) => Head(headId).MoveTo(param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault()) && MethodAction.MountTips(param.channelId, param.channelCount, true, HxResult.Passed());

        public bool UnloadTips(int headId, UnloadTipsMParamWH param) => Head(headId).MoveTo(param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault()) && MethodAction.MountTips(param.channelId, param.channelCount, false, HxResult.Passed());

        public bool CoatingReagent(int headId, CoatingMParamWH param) => Head(headId).MoveTo(param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());

        /// <summary>Raises the head's Z by the distance.</summary>
        public bool MoveUp(int headId, float distance)
        {
            string z = AxesComp.Instance.GetAxisSet(headId).Z;
            return AxesComp.Instance.MoveTo(z, AxesComp.Instance.GetPosition(z) + distance, 100, true);
        }

        public bool MotorEnable(int headId) => true;

        public bool MotorOff(int headId, int x, int y, int z, int r) => true;

        /// <summary>Reads the liquid sensors, with the settings given when there are any.</summary>
        public bool GetSensor(int head = 0, int channel = 0, ushort[] settings = null) => true;
    }

    internal class AxisSetName
    {
        private readonly global::DriverLibrary.AxisSet set;

        public AxisSetName(global::DriverLibrary.AxisSet set)
        {
            this.set = set;
        }

        public bool MoveTo(float x, float y, float z)
        {
            return AxesComp.Instance.MoveTo(set.X, x, 100, true) && AxesComp.Instance.MoveTo(set.Y, y, 100, true) && AxesComp.Instance.MoveTo(set.Z, z, 100, true);
        }
    }
}

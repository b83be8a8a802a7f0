// Stand-in for the robot driver's channel pump (its context, channel discovery and tip methods)
// and its environment log: the simulated machine has one connected channel.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DriverLib.Engine;

namespace DriverManager
{
    public class ChannelPumpDriver
    {
        public PumpContext MContext { get; } = new PumpContext();
        public TipMethodManager tipMethodMgr { get; } = new TipMethodManager();

        /// <summary>Runs the unload calibration with the set parameters; the key of its outcome.</summary>
        public Task<string> DirectLaunchAsync(object layout, Grid parent, ToggleButton toggle)
        {
            HxResult result = MethodAction.Instance.UnloadTip(tipMethodMgr.UnloadTipsMParamWH);
            return Task.FromResult(result.Result == ResultType.Pass ? "RunSuccess" : "RunFail");
        }
    }

    public class PumpContext
    {
        public PumpGlobalSetting GlobalSetting { get; } = new PumpGlobalSetting();
        public ChannelDiscoveryManager ChannelDiscoveryMgr { get; } = new ChannelDiscoveryManager();
    }

    public class PumpGlobalSetting
    {
        public double unloadTips_TrackbandDist_X { get; set; }
        public double unloadTips_TrackbandDist_Y { get; set; }
        public double unloadTips_TrackbandDist_Z { get; set; }
    }

    public class ChannelDiscoveryManager
    {
        public int[] ConnectedChannelIdArray { get; private set; } = new[] { 1 };

        public List<int> DiscoverConnectedChannels() => new List<int>(ConnectedChannelIdArray);
    }

    public class TipMethodManager
    {
        public UnloadTipsMParamWH UnloadTipsMParamWH { get; } = new UnloadTipsMParamWH();

        /// <summary>Takes the unload XYZ from the tip node; the simulated node holds none.</summary>
        public void ParamXYZUnLoadTips(object tipNode)
        {
        }
    }

    public class DriverEnvironmentLog
    {
        public void WriteLogIns(string message) => Trace.WriteLine(message);
    }
}

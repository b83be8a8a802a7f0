// Stand-in for the robot driver's device access of the X5 hardware page (DriverManager.HXDevice):
// the simulated axes of the registry, the pipetting channels of the page, and the device's
// hardware settings.
using System.Collections.Generic;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public static class HXDevice
    {
        private static readonly HXTips tips = new HXTips();

        public static DeviceParam EmDevice { get; } = new DeviceParam();

        public static HXTips AxisChoiceChannelS => tips;

        public static AxesComp GetAxesAll()
        {
            return global::DriverLibrary.Singleton<DriverLibrary.ComponentsManager>.Instance.ComponentDic["Axes"] as AxesComp;
        }

        public static HXTips GetTipsAll() => tips;
    }

    /// <summary>The page's pipetting channels: their Z axes and the spacing between them.</summary>
    public class HXTips
    {
        public string[] TipsAll { get; } = { "Tip1", "Tip2", "Tip3", "Tip4" };
        /// <summary>Spreads the channels by the distances: the channels' spread axes (TipLR1...) move there.</summary>
        public bool MoveSeparationDistance(int count, float[] distances, int speed)
        {
            for (int i = 0; i < count && i < distances.Length; i++)
            {
                SimulatedAxes.Find("TipLR" + (i + 1)).CurPos = distances[i];
            }
            return true;
        }

        public bool MoveAbsZ(string tip, float position, int speed)
        {
            SimulatedAxes.Find(tip).CurPos = position;
            return true;
        }
    }
}

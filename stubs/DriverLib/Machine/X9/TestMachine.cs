// Stand-in for the robot driver's X9 combined functions (DriverLib.Engine.Machine.X9.CombinedFunction):
// home the X, Y and Z axes, and move one channel to a point, on the simulated machine.
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>The combined functions nest in Machine, the class that holds the machine-level commands.</summary>
    public static partial class Machine
    {
    public static class X9
    {
    public static class CombinedFunction
    {
    public static class TestMachine
    {
        private static AxesComp Axes => Singleton<ComponentsManager>.Instance.ComponentDic["Axes"] as AxesComp;

        public static HxResult XYZHome()
        {
            AxisSet axisSet = Axes.GetAxisSet(1);
            Axes.MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y, axisSet.Z }, new float[3], 100, true, 60);
            return HxResult.Passed();
        }

        /// <summary>Moves X, Y, the channel's Z and its D axis to the set's Value[0..3].</summary>
        public static HxResult MovePoint(int channel, AxisSet axisSet, bool wait)
        {
            string zAxis = axisSet.AxisNames[channel - 1];
            string dAxis = axisSet.Tips[channel - 1];
            Axes.MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y, zAxis, dAxis }, axisSet.Value, 100, wait, 60);
            return HxResult.Passed();
        }
    }

    public static class ChannelTranslation
    {
        /// <summary>The channel number (from 1) of a channel list index (from 0).</summary>
        public static string ChannelTransForm(string channelIndex)
        {
            return (int.Parse(channelIndex) + 1).ToString();
        }
    }
    }
    }
    }
}

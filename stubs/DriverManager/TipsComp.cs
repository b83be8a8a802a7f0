// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;
using DriverManager.DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>The simulated machine's eight channels, TIP-1 to TIP-8.</summary>
        public List<HXTip> TipsAll { get; } = Enumerable.Range(1, 8).Select(i => new HXTip { HoldCode = "TIP-" + i }).ToList();

        /// <summary>The simulated machine's axes, which the channels share with the axis component.</summary>
        private static AxesComp Machine => (AxesComp)Singleton<ComponentsManager>.Instance.ComponentDic["Axes"];

        public IEnumerable<HXAxis> Axes => Machine.Axes;

        /// <summary>The choice (Z) and grab axes of the channels, with their stored values.</summary>
        public List<AxisSet> AxisChoiceChannelS { get; } = Enumerable.Range(1, 12).Select(i => new AxisSet { Name = "Choice" + i, ArmId = 1 + (i - 1) / 6, Region = string.Empty }).ToList();
        public List<AxisSet> AxisGrabChannelS { get; } = Enumerable.Range(1, 6).Select(i => new AxisSet { Name = "Grab" + i, ArmId = 1 }).ToList();

        private bool MoveChannel(string axis, float target)
        {
            Machine.MoveTo(axis, target, 100, true);
            foreach (AxisSet axisSet in AxisChoiceChannelS.Concat(AxisGrabChannelS).Where(a => a.Name == axis))
            {
                axisSet.CurPos = target;
            }
            return true;
        }

        public bool MoveAbsZ(string axis, float target, float speed = 100f, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool MoveAbsSingleSync(string axis, float target, float speed, bool wait = true, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool MoveToXY(string xAxis, string yAxis, float x, float y, int speed, bool wait) => MoveChannel(xAxis, x) && MoveChannel(yAxis, y);

        public bool Grip(string axis, float target, int speed, int force, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool Rotate(string axis, float target, int speed, int acceleration, int timeoutSeconds = 60) => MoveChannel(axis, target);

        private HXTip Tip(string name) => TipsAll.First(t => t.HoldCode == name);

        /// <summary>The simulated channels hold their tips.</summary>
        public bool CheckTip(string tip) => true;

        public bool CheckTipMound(string tip, bool reset, ref bool mounted)
        {
            mounted = true;
            return true;
        }

        public bool CheckTipMound(string tip, ref bool mounted) => CheckTipMound(tip, false, ref mounted);

        /// <summary>Aspirating and dispensing change the volume the tip's pump holds.</summary>
        public bool Aspirate(ref AlarmCodeType alarm, string tip, float volume, bool detectLiquid, bool wait)
        {
            Tip(tip).Pump.Position += volume;
            alarm = AlarmCodeType.None;
            return true;
        }

        public bool Dispense(ref AlarmCodeType alarm, string tip, float volume, float speed, bool wait)
        {
            Tip(tip).Pump.Position -= volume;
            alarm = AlarmCodeType.None;
            return true;
        }

        /// <summary>Liquid detection on the channels; the simulated liquid is found and no alarm is raised.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] tips, int speed, int depth, bool isStillarm, List<Func<object>> alarmProbes)
        {
            alarms = new AlarmCodeType[0];
            return true;
        }

        public int ADPCheckTip(int armId, ref bool hasTip, int[] results) => DriverLib.Engine.MethodAction.Instance.ADPCheckTip(armId, ref hasTip, results);
    }
}

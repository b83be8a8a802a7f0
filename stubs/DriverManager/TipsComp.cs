// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>The simulated machine's eight channels, TIP-1 to TIP-8.</summary>
        public TipCollection TipsAll { get; } = new TipCollection(Enumerable.Range(1, 8).Select(i => new HXTip { HoldCode = "TIP-" + i }));
        private readonly List<HXAxis> axes = new List<HXAxis>();
        private readonly Dictionary<string, bool> tipMounted = new Dictionary<string, bool>();


        /// <summary>The channels' Z axes shown so far; a copy, so pollers may walk it.</summary>
        public List<HXAxis> Axes
        {
            get { lock (axes) return new List<HXAxis>(axes); }
        }

        /// <summary>The channel axis of that name; the simulated machine has every axis it is asked for.</summary>
        public HXAxis AxisSafeFind(string name) => SimulatedAxes.FindOrAdd(axes, name);

        public HXAxis GetAxis(string name) => AxisSafeFind(name);

        /// <summary>Nothing stands in the way on the simulated machine: every Z move is safe.</summary>
        public bool CheckSafeMoveZ(string[] names, float[] positions, ref bool isSafe, ref List<int> conflicts, ref bool needLift, ref string message)
        {
            isSafe = true;
            conflicts = new List<int>();
            needLift = false;
            message = string.Empty;
            return true;
        }

        /// <summary>The same check, handing back the component that drives those Z axes.</summary>
        public bool CheckSafeMoveZ(string[] names, float[] positions, out bool isSafe, out List<int> conflicts, out bool needLift, out TipsComp device)
        {
            string message = null;
            isSafe = false;
            conflicts = null;
            needLift = false;
            device = this;
            return CheckSafeMoveZ(names, positions, ref isSafe, ref conflicts, ref needLift, ref message);
        }

        public void SetAxisParams(HXAxis axis, SetMoveParam param, int value)
        {
        }

        public HxResult RunToCoordAxis(HXAxis axis, float position, bool wait)
        {
            axis.CurPos = position;
            return HxResult.Passed();
        }

        public bool Aspirate(out AlarmCodeType alarm, string tip, float volume, bool liquidDetect, bool wait)
        {
            alarm = AlarmCodeType.None;
            return true;
        }

        public bool Dispense(out AlarmCodeType alarm, string tip, float volume, float airGap, bool wait)
        {
            alarm = AlarmCodeType.None;
            return true;
        }

        /// <summary>Picks a tip on the channel: from then on the channel reports a tip mounted.</summary>
        public bool PickTip(string tip)
        {
            lock (tipMounted) tipMounted[tip] = true;
            return true;
        }

        public bool CheckTipMound(string tip, out bool mounted)
        {
            lock (tipMounted) mounted = tipMounted.TryGetValue(tip, out bool value) && value;
            return true;
        }

        public bool CheckTipMound(string tip, bool wait, out bool mounted)
        {
            return CheckTipMound(tip, out mounted);
        }

        /// <summary>Drops the channel's tip: from then on the channel reports no tip.</summary>
        public bool UnloadTip(string tip)
        {
            lock (tipMounted) tipMounted[tip] = false;
            return true;
        }

        /// <summary>Runs the given moves, then the liquid detection, which succeeds.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] names, int speed, int timeout, bool wait, List<Func<object>> moves)
        {
            alarms = names.Select(n => AlarmCodeType.None).ToArray();
            return moves.All(move => !(move() is bool done) || done);
        }

        public bool StageInitAsync_1(string[] IOAxesCode, int speed, int timeout, bool wait)
        {
            foreach (string name in IOAxesCode)
            {
                AxisSafeFind(name).CurPos = 0f;
            }
            return true;
        }
    }
}

// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        private readonly HashSet<string> mountedTips = new HashSet<string>();

        public int TipsAll { get; set; } = 8;

        public IEnumerable<HXAxis> Axes => AxisSet.ForArm(1).Tips.Select(SimulatedAxes.Get);

        /// <summary>Z moves end at once, so no Z axis is moving.</summary>
        public bool getAxisZStates() => false;

        /// <summary>Picks up a tip on the channel; it is mounted afterwards.</summary>
        public bool GetTip(string tip)
        {
            lock (mountedTips)
            {
                mountedTips.Add(tip);
            }

            return true;
        }

        public bool CheckTipMound(string tip, bool wait, ref bool mounted)
        {
            return CheckTipMound(tip, ref mounted);
        }

        public bool CheckTipMound(string tip, ref bool mounted)
        {
            lock (mountedTips)
            {
                mounted = mountedTips.Contains(tip);
            }

            return true;
        }

        /// <summary>The sensor signal of a channel or plunger: on when a tip is mounted on it.</summary>
        public bool this[string name]
        {
            get
            {
                lock (mountedTips)
                {
                    return mountedTips.Contains(name.Replace("Plunger", "Tip"));
                }
            }
        }

        /// <summary>Liquid detection on the tips: each detector is read; the run succeeds.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarmCodes, string[] tips, int speed, int depth, bool isGoHome, List<Func<object>> detectors)
        {
            alarmCodes = new AlarmCodeType[tips.Length];
            foreach (Func<object> detector in detectors)
            {
                detector();
            }

            return true;
        }
    }
}

// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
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

        /// <summary>The simulated machine's eight channels, TIP-1 to TIP-8.</summary>
        public List<HXTip> TipsAll { get; } = Enumerable.Range(1, 8).Select(i => new HXTip { HoldCode = "TIP-" + i }).ToList();

        // The simulated channels aspirate and dispense at once, find a tip mounted and liquid
        // where they look for it.
        public bool Aspirate(ref AlarmCodeType alarm, string axis, float volume, bool detect, bool wait) => true;
        public bool Dispense(ref AlarmCodeType alarm, string axis, float volume, float speed, bool wait) => true;
        public bool OpenZSensor(string axis) => true;

        public bool CheckTipMound(string axis, bool deep, ref bool mounted)
        {
            mounted = true;
            return true;
        }

        public bool CheckTipMound(string axis, ref bool mounted) => CheckTipMound(axis, false, ref mounted);

        /// <summary>Searches where the tip came off; on the simulated machine it changed nothing.</summary>
        public System.Threading.Tasks.Task<bool> CheckTipOffSearch(string axis, bool deep, out float position, out float change)
        {
            position = 0f;
            change = 0f;
            return System.Threading.Tasks.Task.FromResult(true);
        }

        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] axes, int speed, int threshold, bool wait, List<System.Func<object>> readings)
        {
            alarms = new AlarmCodeType[axes.Length];
            return true;
        }

        public System.Threading.Tasks.Task<bool> F_BeamNoCovered() => System.Threading.Tasks.Task.FromResult(true);
        /// <summary>A pipetting job of the head, named as the screen names it, ends at once.</summary>
        public bool RunPipettingJob(string job) => true;
    }
}

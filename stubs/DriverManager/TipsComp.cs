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

        /// <summary>The channels that carry a tip.</summary>
        private readonly HashSet<string> mountedTips = new HashSet<string>();

        public bool Aspirate(ref AlarmCodeType code, string channel, float volume, bool withAir, bool wait) => true;

        public bool Dispense(ref AlarmCodeType code, string channel, float volume, float offset, bool wait) => true;

        public bool UnloadTip(string channel)
        {
            mountedTips.Remove(channel);
            return true;
        }

        public bool CheckTipMound(string channel, bool wait, ref bool mounted)
        {
            mounted = mountedTips.Contains(channel);
            return true;
        }

        public bool CheckTipMound(string channel, ref bool mounted)
        {
            return CheckTipMound(channel, true, ref mounted);
        }

        /// <summary>Liquid detection over the channels; each offset scan runs first, and the simulated channels find liquid.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarmCodes, IEnumerable<string> channels, int speed, int heigthFilterCycle, bool stop_when_failed, List<System.Func<object>> yoffset)
        {
            yoffset.ForEach(scan => scan());
            alarmCodes = new AlarmCodeType[channels.Count()];
            return true;
        }
    }
}

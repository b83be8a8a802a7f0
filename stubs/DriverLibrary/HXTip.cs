// Stand-in for the robot driver's pipetting channel (DriverLibrary.HXTip) and its pump.
using System.Collections.Generic;

namespace DriverLibrary
{
    public class HXTip
    {
        public string HoldCode { get; set; }
        public HXPump Pump { get; set; } = new HXPump();
        /// <summary>The tip's capacity and the volume it holds.</summary>
        public float MaxVolume => Pump.MaxVolume;
        public HXTipStatus Status { get; } = new HXTipStatus();
    }

    public class HXTipStatus
    {
        public float Volume { get; set; }
    }

    public class HXPump
    {
        public float Position { get; set; }
        public bool IsMoving { get; set; }

        /// <summary>The most liquid the pump's tip holds, in the pump's units.</summary>
        public float MaxVolume { get; set; } = 1000f;
    }

    /// <summary>
    /// A component's channels. Callers that take it as a number get the channel count.
    /// </summary>
    public class TipCollection : List<HXTip>
    {
        public TipCollection(IEnumerable<HXTip> tips) : base(tips)
        {
        }

        public static implicit operator int(TipCollection tips) => tips.Count;
    }
}

// Stand-in for the robot driver's pipetting channel (DriverLibrary.HXTip) and its pump.
using System.Collections.Generic;

namespace DriverLibrary
{
    public class HXTip
    {
        public string HoldCode { get; set; }
        public HXPump Pump { get; set; } = new HXPump();

        /// <summary>The channel's name: its hold code.</summary>
        public string Name { get => HoldCode; set => HoldCode = value; }
        public HXLiquid Liquid { get; } = new HXLiquid();
        public float MaxVolume => Pump.MaxVolume;
        public HXTipState TipState { get; } = new HXTipState();

        public HXTipStatus Status { get; } = new HXTipStatus();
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

namespace DriverLibrary
{
    /// <summary>The liquid in a channel's tip.</summary>
    public class HXLiquid
    {
        public float Volume { get; set; }
    }

    /// <summary>A channel's plunger: its volume position and whether it moves.</summary>
    public class HXTipState
    {
        public float VolumePos { get; set; }
        public bool IsMove { get; set; }
    }

    public class HXTipStatus
    {
        public float Volume { get; set; }
    }
}

// Stand-in for the robot driver's pipetting channel (DriverLibrary.HXTip) and its pump.
using System.Collections.Generic;

namespace DriverLibrary
{
    /// <summary>
    /// One channel of the simulated machine: whether a tip is mounted on it and the liquid it
    /// holds. The tip's liquid, its pump position and its status are the one volume.
    /// </summary>
    public class HXTip
    {
        public HXTip()
        {
            Pump = new HXPump(Liquid);
            Status = new HXTipStatus(Liquid);
            TipState = new HXTipState(Liquid);
        }

        public string HoldCode { get; set; }
        public HXPump Pump { get; }

        /// <summary>The channel's name as the mRNA screen looks it up: "TCOMB" and the channel's number (the hold code's "TIP-n").</summary>
        public string Name => "TCOMB" + HoldCode?.Substring(HoldCode.LastIndexOf('-') + 1);
        public HXLiquid Liquid { get; } = new HXLiquid();
        public float MaxVolume => Pump.MaxVolume;

        public HXTipStatus Status { get; }
        public HXTipState TipState { get; }

        /// <summary>Whether a tip is mounted on the channel.</summary>
        internal bool Mounted { get; set; }
    }

    public class HXPump
    {
        private readonly HXLiquid liquid;

        internal HXPump(HXLiquid liquid) => this.liquid = liquid;

        /// <summary>The plunger's position, in the pump's units: the volume it has drawn.</summary>
        public float Position => liquid.Volume;

        /// <summary>The simulated plunger reaches its position at once.</summary>
        public bool IsMoving => false;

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

    /// <summary>The liquid in a channel's tip.</summary>
    public class HXLiquid
    {
        public float Volume { get; set; }
    }

    /// <summary>A channel's plunger: its volume position and whether it moves.</summary>
    public class HXTipState
    {
        private readonly HXLiquid liquid;

        internal HXTipState(HXLiquid liquid) => this.liquid = liquid;

        public float VolumePos => liquid.Volume;
        public bool IsMove => false;
    }

    public class HXTipStatus
    {
        private readonly HXLiquid liquid;

        internal HXTipStatus(HXLiquid liquid) => this.liquid = liquid;

        public float Volume => liquid.Volume;
    }
}

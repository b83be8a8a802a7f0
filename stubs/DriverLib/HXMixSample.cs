// Stand-in for the robot driver's sample events (DriverLib.EventParam.HXMixSample): the simulated
// machine raises none.
using System;

namespace DriverLib.EventParam
{
    public static class HXMixSample
    {
        public static event EventHandler TipEventDelegate;
        public static event EventHandler MP6000EventDelegate;
        public static event EventHandler MpTipBJEventDelegate;
    }
}

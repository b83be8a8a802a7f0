// Stand-in for the robot driver's signal event (DriverLibrary.SignalChangedEventArgs): a sensor
// signal of the simulated machine that changed.
using System;

namespace DriverLibrary
{
    public class SignalChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public bool Value { get; set; }
    }
}

// Stand-in for the robot driver's signal change event (DriverLibrary): which input changed.
using System;

namespace DriverLibrary
{
    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);

    public class SignalChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public bool Value { get; set; }
    }
}

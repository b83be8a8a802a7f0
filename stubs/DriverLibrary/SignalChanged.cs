// Stand-in for the robot driver's signal events (DriverLibrary): a signal of the machine changed.
using System;

namespace DriverLibrary
{
    public class SignalChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public bool Value { get; set; }
    }

    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);
}

// Stand-in for the robot driver's signal events (DriverLibrary): a signal of the machine changed.
using System;

namespace DriverLibrary
{

    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);
}

// Stand-in for the robot driver's alarm codes and signal events (DriverLibrary).
using System;

namespace DriverLibrary
{
    public enum AlarmCodeType
    {
        None,
    }

    public class SignalChangedEventArgs : EventArgs
    {
    }
}

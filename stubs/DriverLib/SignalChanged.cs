// Stand-in for the robot driver's signal event (DriverLib.Engine): what the engine raises when a
// signal of the machine changes. The simulated machine's signals do not change.
namespace DriverLib.Engine
{
    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);

    public class SignalChangedEventArgs : System.EventArgs
    {
    }
}

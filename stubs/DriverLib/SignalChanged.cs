// Stand-in for the robot driver's signal notice (DriverLib.Engine): what the engine reports when
// a machine signal changes.
namespace DriverLib.Engine
{
    public class SignalChangedEventArgs : System.EventArgs
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);
}

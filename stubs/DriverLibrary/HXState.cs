// Stand-in for the robot driver's state callbacks: the kind of a state report and its value
// (the simulated machine raises none).
namespace DriverLibrary
{
    public enum stEnum
    {
        CurrentMode,
        CurrentAlarmMessage,
        DriveFB,
        DriveMove,
    }

    public class HXStateEventArgs : System.EventArgs
    {
        public stEnum DataName { get; set; }

        public object DataValue { get; set; }
    }

    /// <summary>The machine's operating mode, by its number.</summary>
    public enum MachineModes
    {
        Idle,
        Running,
        Paused,
        Alarm,
    }
}

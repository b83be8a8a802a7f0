// Stand-ins for small robot driver types (DriverLibrary): move callbacks, axis-group parts,
// alarm codes, signal events, gripper settings and the progress display.
using System;
using DriverLib.Engine;

namespace DriverLibrary
{
    public delegate void M50_ReachedEventHandel(ResultType result);

    public enum AxisSetPara
    {
        m_XYZD,
    }

    public enum AlarmCodeType
    {
        None,
    }

    public class SignalChangedEventArgs : EventArgs
    {
    }

    /// <summary>Heights and positions of a gripper arm.</summary>
    public class HXGripper
    {
        public float SafeX { get; set; }
        public float Z1 { get; set; }
        public float Cz1 { get; set; }
    }

    /// <summary>Progress and message of the running operation.</summary>
    public static class ApiHelper
    {
        public static int Progress { get; private set; }
        public static string CurrentMessage { get; private set; }

        public static void UpdateValue(int value, int total)
        {
            Progress = value * total;
        }

        public static void SetCurrentMessage(string message)
        {
            CurrentMessage = message;
        }
    }
}

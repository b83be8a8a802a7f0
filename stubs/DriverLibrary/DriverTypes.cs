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




    /// <summary>Progress and message of the running operation; the simulated machine shows neither.</summary>
    public static class ApiHelper
    {
        public static void UpdateValue(int value, int total)
        {
        }

        public static void SetCurrentMessage(string message)
        {
        }
    }
}

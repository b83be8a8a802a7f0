// Stand-in for the robot driver's static API (DriverLib.DriverAPI) and its log helper
// (DriverLib.Common.LogHelper).
using System;
using System.Diagnostics;
using DriverManager;

namespace DriverLib
{
    public static class DriverAPI
    {
        public const string DeviceCalibration_GoCalPosSuccess = "DeviceCalibration_GoCalPosSuccess";
        public const string DeviceCalibration_ReSetSuccess = "DeviceCalibration_ReSetSuccess";

        /// <summary>Homes the module (-1: the whole machine); homing ends at once.</summary>
        public static void GoHome(int module)
        {
        }

        /// <summary>Switches a gripper output of the component; true when it is on afterwards.</summary>
        public static bool GripperCaliming(GrippersComp comp, string output, int timeout)
        {
            return true;
        }
    }
}

namespace DriverLib.Common
{
    public static class LogHelper
    {
        public static void Error(string message)
        {
            Trace.WriteLine("Error: " + message);
        }
    

        public static void WriteError(string message)
        {
            Trace.TraceError(message);
        }
    

        public static void logInfo(string message) => Trace.TraceInformation(message);
        public static void logError(Exception exception, string memberName = "") => Trace.TraceError(memberName + ": " + exception);
    
}
}

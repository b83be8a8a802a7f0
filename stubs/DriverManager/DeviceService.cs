// Stand-in for the robot driver's device service: the active gripper head's axes, and the aging
// run that repeats a job.
using System;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public class ActiveAxisSet
    {
        public HXAxis AxisX { get; set; } = SimulatedAxes.Find("X");
        public HXAxis AxisGrabFB { get; set; } = SimulatedAxes.Find("GrabFB");
        public HXAxis AxisGrabUD { get; set; } = SimulatedAxes.Find("GrabUD");
    }

    public class DeviceService
    {
        public ActiveAxisSet ActiveAxis { get; } = new ActiveAxisSet();
    }

    public class TemplateHelper
    {
        /// <summary>Runs the aging job the number of times given.</summary>
        public HxResult ExcuteAgingLogic(string name, Action job, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                job();
            }
            return HxResult.Passed();
        }
    }
}

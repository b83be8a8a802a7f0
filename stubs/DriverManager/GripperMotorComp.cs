// Stand-in for the robot driver's transfer motors of the X5 (DriverManager): two simulated
// motors, 0 loading and 1 the transfer screw; each run puts its motor at its target at once.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public class GripperMotorComp
    {
        public List<HXAxis> AxisCollect { get; } = new List<HXAxis> { SimulatedAxes.Find("Load"), SimulatedAxes.Find("Transfer") };

        public bool RunResetScrewByFro(HXAxis axis, float force)
        {
            axis.CurrentPosition = 0f;
            return true;
        }

        public bool RunResetUSBByFro(HXAxis axis, float force)
        {
            axis.CurrentPosition = 0f;
            return true;
        }

        public bool RunMoveToTargetUSB(HXAxis axis, float target, int speed)
        {
            axis.CurrentPosition = target;
            return true;
        }

        public bool RunUpForBuckshot(HXAxis axis)
        {
            axis.CurrentPosition = axis.PositiveLimit;
            return true;
        }
    }
}

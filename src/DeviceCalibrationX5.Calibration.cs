using DriverLibrary;
using DriverManager;
using System.Collections.Generic;

namespace DriverTest.UIView
{
    /// <summary>
    /// The steps of the move to the typed point (Calibration): each moves some axes of the arm to
    /// the typed point, or back to their safe positions, and tells whether the move succeeded.
    /// </summary>
    public partial class DeviceCalibrationX5
    {
        /// <summary>The point typed for the selected position, read when the run starts.</summary>
        private Point3D calibrationTarget = new Point3D();

        private float Calibration_GetAxisPos_Act(HXAxis axis) => axis.CurrentPosition;

        private float Calibration_GetAxisDefaultPos(HXAxis axis) => axis.SafePos;

        private float Calibration_GetAxisMaxPos(HXAxis axis) => axis.PositiveLimit;

        private HXGripper GetGripper(AxesComp driver, string name) => driver.GetGripper(name);

        private bool Calibration_MoveUntilAxisIsReady(AxesComp driver, string axis, float position, int speed, bool wait, int timeout)
        {
            return driver.AxisMove(axis, position, speed, wait);
        }

        /// <summary>Moves each axis to its safe position.</summary>
        private bool Calibration_AxisMove(AxesComp driver, List<HXAxis> axes, int speed, int timeout)
        {
            bool ok = true;
            axes.ForEach(axis => ok &= Calibration_AxisMove(driver, axis, speed, timeout));
            return ok;
        }

        private bool Calibration_AxisMove(AxesComp driver, HXAxis axis, int speed, int timeout)
        {
            return driver.AxisMove(axis.Name, axis.SafePos, speed, true);
        }

        private bool Calibration_XMove(AxisSet set)
        {
            return axisDriver.MoveXYAbsSync(set.XAxis, set.YAxis, calibrationTarget.X, calibrationTarget.Y, 100, true);
        }

        private bool Calibration_ZMove(AxisSet set)
        {
            return axisDriver.AxisMove(set.ZAxis, calibrationTarget.Z, 100, true);
        }

        /// <summary>Brings the arm's Z axis back to its safe position.</summary>
        private bool Calibration_ZMove(AxesComp driver, AxisSet set)
        {
            return Calibration_AxisMove(driver, driver.GetAxis(set.ZAxis), 100, 60);
        }

        /// <summary>Puts the locating axis of the selected channel at the typed height.</summary>
        private bool Calibration_Position1_CorrectPos(AxisSet set, string locatorAxis)
        {
            return axisDriver.AxisMove(locatorAxis, calibrationTarget.Z, 100, true);
        }

        /// <summary>Moves the second arm (the gripper) over the typed point: X and the gripper's Y (GrabFB), as Teach reads them.</summary>
        private bool Calibration_SpitArmYMove(AxisSet set, int step)
        {
            return axisDriver.MoveXYAbsSync(set.XAxis, set.AxisGrabFB.Name, calibrationTarget.X, calibrationTarget.Y, 100, true);
        }

        /// <summary>Puts the gripper's Z (GrabUD), which Teach reads as the second arm's Z, at the typed height.</summary>
        private bool Calibration_SpitArmZMove(AxisSet set, int step)
        {
            return axisDriver.AxisMove(set.AxisGrabUD.Name, calibrationTarget.Z, 100, true);
        }

        /// <summary>Turns the arm's R axis to the typed angle.</summary>
        private bool Calibration_SpitArmOtherZMove(AxesComp driver, AxisSet set)
        {
            return driver.AxisMove(set.RAxis, calibrationTarget.R, 100, true);
        }
    }
}

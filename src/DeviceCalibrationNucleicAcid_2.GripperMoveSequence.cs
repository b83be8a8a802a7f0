/*
 * Drives one gripper through an optional pre-grip, a rotation, an XY move, a vertical move and a
 * final grip, returning false at the first failed step so later motions are skipped.
 */
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns true only if every step succeeds.
        /// </summary>
        private bool MoveGripperToPosition(AxisSet axisGrab, bool gripFirst, float rotatePos, float posX, float posFB, float posUD, float gripPos)
        {
            bool ok;
            if (gripFirst)
            {
                HXAxis axGrab = this.grippersComp.GetAxisByType(axisGrab.AxisGrab) as HXAxis;
                float CurveSaftPos = axGrab.CurPos + 8;
                // Clamps the pre-grip target to FsLimit: CurPos 95 with FsLimit 100 gives 100, not
                // 103; CurPos 50 gives 58.
                if (axGrab.CurPos + 8 > axGrab.FsLimit)
                {
                    CurveSaftPos = axGrab.FsLimit;
                }
                ok = this.grippersComp.Grip(axisGrab.Gripper, CurveSaftPos, 100, 100, 60);
                if (!ok)
                {
                    return ok;
                }
            }

            ok = this.grippersComp.Rotate(axisGrab.Gripper, rotatePos, 100, 0, 60);
            if (!ok)
            {
                return ok;
            }

            // X and front-back move in one call before the vertical axis moves.
            ok = this.axesComp.MoveToXY(axisGrab.AxisX, axisGrab.AxisGrabFB, posX, posFB, 100, true);
            if (!ok)
            {
                return ok;
            }

            ok = this.axesComp.MoveAbsSingleSync(axisGrab.AxisGrabUD, posUD, 100, true, 60);
            if (!ok)
            {
                return ok;
            }

            // The final grip passes 30 where the pre-grip passed 100.
            ok = this.grippersComp.Grip(axisGrab.Gripper, gripPos, 100, 30, 60);
            return ok;
        }
    }
}

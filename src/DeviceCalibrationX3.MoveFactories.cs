/*
 * Builds deferred hardware actions as delegates: absolute single-axis moves, gripper grip and
 * rotate, homing, a multi-step calibration sequence, and a predicate that filters position
 * coordinates. Positions are captured when a delegate is created, but nothing moves until it is
 * invoked. The axis, gripper and combo-box state is read at invocation time.
 */
using System;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3 : UserControl
    {
        private Func<bool> CreateX1Move(float position)
        {
            return () => axesComp.MoveAbsSingleSync(AxisType.X1.ToString(), position, 100, true, 60);
        }

        private Func<bool> CreateX3Move(float position)
        {
            return () => axesComp.MoveAbsSingleSync(AxisType.X3.ToString(), position, 100, true, 60);
        }

        private Func<bool> CreateWZMove(float position)
        {
            return () => axesComp.MoveAbsSingleSync(AxisType.WZ.ToString(), position, 100, true, 60);
        }

        private Func<bool> CreateGripperGrip(float position)
        {
            return () => grippersComp.Grip(AxisType.GA.ToString(), position, 100, 30f, 60);
        }

        private Func<bool> CreateGripperRotate(float position)
        {
            return () => grippersComp.Rotate(AxisType.GA.ToString(), position, 100, 0f, 60);
        }

        private Func<HxResult> CreateHome()
        {
            return () =>
            {
                HomeMParam param = new HomeMParam();
                // Homing runs with a default parameter object and returns its result cast to
                // HxResult.
                HxResult rc = (HxResult)MethodAction.Instance.Home(param);
                return rc;
            };
        }

        private Func<PositionCoord, bool> CreateArmRegionFilter(int regionIndex)
        {
            // SelectedIndex is zero-based, so +1 gives the arm id; for example, index 0 and region
            // 2 match ArmId 1 and Region "ArmZone1_2".
            return coord => coord.ArmId == idArmComboBox.SelectedIndex + 1 && coord.Region == string.Format("ArmZone1_{0}", regionIndex);
        }

        private Func<bool> CreateCalibrationSequence(AxisSet axisSet, bool gripFirst, float rotatePos, float xPos, float yPos, float zPos, float gripPos)
        {
            return () =>
            {
                // Each step runs in order and returns false at the first failure, skipping the
                // rest, so the axes may be left partly moved.
                bool rc;

                if (gripFirst)
                {
                    HXAxis axis = (HXAxis)grippersComp.GetAxisByType(axisSet.AxisGrab);
                    // Opens the gripper 8 units beyond its current position, clamped to MaxPos;
                    // for example, CurPos 95 with MaxPos 100 gives 100, and CurPos 50 gives 58.
                    float target = axis.CurPos + 8f > axis.MaxPos ? axis.MaxPos : axis.CurPos + 8f;
                    rc = grippersComp.Grip(axisSet.AxisGrab, target, 100, 100f, 60);
                    if (!rc)
                    {
                        return rc;
                    }
                }

                rc = grippersComp.Rotate(axisSet.AxisGrab, rotatePos, 100, 0f, 60);
                if (!rc)
                {
                    return rc;
                }

                rc = axesComp.MoveAbsMultiSync(axisSet.AxisX, axisSet.AxisY, xPos, yPos, 100, true);
                if (!rc)
                {
                    return rc;
                }

                rc = axesComp.MoveAbsSingleSync(axisSet.AxisZ, zPos, 100, true, 60);
                if (!rc)
                {
                    return rc;
                }

                // The final grip uses gripPos and 30f instead of 100f, and its result becomes the
                // sequence result.
                rc = grippersComp.Grip(axisSet.AxisGrab, gripPos, 100, 30f, 60);
                return rc;
            };
        }
    }
}

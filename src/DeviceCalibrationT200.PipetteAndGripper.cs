/*
 * Handles the buttons of a calibration view for pipetting heads and a gripper. Most handlers first
 * look up the axis set of the head picked in `head`, using `SelectedIndex + 1`. Tilt moves go
 * through JQE4tDlXet, and liquid and tip calls go to blo4WA2jpp on that set's Ax4Type. Gripper
 * handlers drive an HXAxis taken from dcJ4gVFHkc.AxisCollect with fixed numbers. Both tilt
 * handlers keep their state in the text of idBtnXYZPause: "ANGLE" means the next click tilts, and
 * "回正" means the next click resets.
 */
using DataRWDalDrive;
using DriverManager;
using System;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// The label is relabelled before any move, so it flips whatever the move results are. A
        /// label other than the two known ones leaves everything unchanged. Because `&amp;=` does
        /// not short-circuit, all four calls run even after one returns false, and isMove just ends
        /// false.
        /// </summary>
        private void OnTiltClick(object sender, RoutedEventArgs e)
        {
            bool isMove = true;
            // Index 0 of the head selector maps to axis set 1.
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString().Equals("ANGLE"))
            {
                idBtnXYZPause.Content = "回正";
                isMove &= JQE4tDlXet.TiltMove(axis.Ax1Type);
                isMove &= JQE4tDlXet.TiltMove(axis.Ax2Type);
                isMove &= JQE4tDlXet.TiltMove(axis.Ax3Type);
                isMove &= JQE4tDlXet.TiltMove(axis.Ax4Type);
            }
            else if (idBtnXYZPause.Content.ToString().Equals("回正"))
            {
                idBtnXYZPause.Content = "ANGLE";
                isMove &= JQE4tDlXet.TiltReset(axis.Ax1Type);
                isMove &= JQE4tDlXet.TiltReset(axis.Ax2Type);
                isMove &= JQE4tDlXet.TiltReset(axis.Ax3Type);
                isMove &= JQE4tDlXet.TiltReset(axis.Ax4Type);
            }
        }

        private void RefreshView()
        {
        }

        private void OnAbortClick(object e, RoutedEventArgs o)
        {
            // The left axes stop through JQE4tDlXet and the right axes through xpI4xAduvj, one
            // call after the other.
            JQE4tDlXet.StopMove(new string[] { AxisType.Height_L.ToString(), AxisType.TiltL.ToString() });
            xpI4xAduvj.StopMove(new string[] { AxisType.TiltR.ToString(), AxisType.Height_R.ToString() });
        }

        /// <summary>
        /// Shares the idBtnXYZPause label with OnTiltClick but touches only Ax5 and Ax6. For
        /// example, after OnTiltClick has set "回正", a click here resets Ax5 and Ax6 and sets the
        /// label back to "ANGLE".
        /// </summary>
        private void OnTiltRClick(object e, RoutedEventArgs o)
        {
            bool isMove = true;
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString().Equals("ANGLE"))
            {
                idBtnXYZPause.Content = "回正";
                isMove &= JQE4tDlXet.TiltMove(axis.Ax5Type);
                isMove &= JQE4tDlXet.TiltMove(axis.Ax6Type);
            }
            else if (idBtnXYZPause.Content.ToString().Equals("回正"))
            {
                idBtnXYZPause.Content = "ANGLE";
                isMove &= JQE4tDlXet.TiltReset(axis.Ax5Type);
                isMove &= JQE4tDlXet.TiltReset(axis.Ax6Type);
            }
        }

        /// <summary>
        /// 吸液
        /// </summary>
        private void OnAspirateClick(object sender, RoutedEventArgs e)
        {
            // An unticked or indeterminate (null) checkbox makes the click do nothing, with no
            // message.
            bool? isCheck = chkLiquidVolume.IsChecked;
            if (isCheck != true)
            {
                return;
            }
            // Empty or non-numeric text such as "abc" shows the prompt.
            if (!float.TryParse(txtLiquidVolume.Text, out float value))
            {
                MessageBox.Show("请输入液体体积");
                return;
            }
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            bool isMove = false;
            AlarmCodeType code = default(AlarmCodeType);
            // Only the bool result picks the message. The alarm code filled through `ref` is not
            // shown to the user.
            isMove = blo4WA2jpp.Aspirate(ref code, axis.Ax4Type, value, false, true);
            if (isMove)
            {
                MessageBox.Show("吸液成功");
            }
            else
            {
                MessageBox.Show("吸液失败");
            }
        }

        /// <summary>
        /// 排液
        /// </summary>
        private void OnDispenseClick(object sender, RoutedEventArgs e)
        {
            bool? isCheck = chkLiquidVolume.IsChecked;
            if (isCheck != true)
            {
                return;
            }
            // Same guards as aspirating, so a ticked box with text "abc" shows the prompt and
            // nothing is dispensed.
            if (!float.TryParse(txtLiquidVolume.Text, out float value))
            {
                MessageBox.Show("请输入液体体积");
                return;
            }
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            bool isMove = false;
            AlarmCodeType code = default(AlarmCodeType);
            // The parsed volume is dispensed on Ax4 with 0f and false as the extra arguments.
            isMove = blo4WA2jpp.Dispense(ref code, axis.Ax4Type, value, 0f, false);
            if (isMove)
            {
                MessageBox.Show("排液成功");
            }
            else
            {
                MessageBox.Show("排液失败");
            }
        }

        private void OnUnloadClick(object e, RoutedEventArgs o)
        {
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            bool isCleaning = false;
            bool isTipMount = false;
            // If UnloadTip returns false, the tip check on the next line still runs.
            isCleaning = blo4WA2jpp.UnloadTip(axis.Ax4Type);
            // Success needs the unload and the tip check true and no tip mounted afterwards.
            isCleaning &= blo4WA2jpp.CheckTipMound(axis.Ax4Type, false, ref isTipMount);
            isCleaning &= !isTipMount;
            if (isCleaning)
            {
                MessageBox.Show("Unload tips succeeded");
            }
            else
            {
                MessageBox.Show("Unload tips failed");
            }
        }

        /// <summary>
        /// 清洗
        /// </summary>
        private void OnCleanClick(object e, RoutedEventArgs o)
        {
            AxisSet axis = JQE4tDlXet.GetAxis(head.SelectedIndex + 1);
            bool isTipMount = false;
            bool isCleaning = blo4WA2jpp.CheckTipMound(axis.Ax4Type, ref isTipMount);
            // A false check result counts as no tip, so cleaning asks for a tip whenever the
            // check fails too.
            bool isCheck = isCleaning & isTipMount;
            // A mounted tip asks for its removal before cleaning, and every other case asks for a
            // tip to be loaded.
            if (isCheck) MessageBox.Show("请取下枪头后进行清洗");
            else MessageBox.Show("请装载枪头");
        }

        private void OnRecovery(object e, RoutedEventArgs o)
        {
            // Recovery, init and calibration all use AxisCollect[1], while origin uses
            // AxisCollect[0]. The int each call returns is stored, but nothing branches on it.
            HXAxis one = dcJ4gVFHkc.AxisCollect[1];
            int hr = dcJ4gVFHkc.HorizontalAxisDrive(one, 60);
        }

        private void OnInitClick(object e, RoutedEventArgs o)
        {
            // The init call passes 90 to CalibrationFunction, and the calibration click passes 10
            // and 100 to GrasperHorizontalDrive.
            float ff = 90f;
            HXAxis two = dcJ4gVFHkc.AxisCollect[1];
            int ss = dcJ4gVFHkc.CalibrationFunction(two, ff);
        }

        private void OnCalibrationClick(object e, RoutedEventArgs o)
        {
            float ff = 10f;
            HXAxis one = dcJ4gVFHkc.AxisCollect[1];
            int hr = dcJ4gVFHkc.GrasperHorizontalDrive(one, ff, 100);
        }

        private void OnOriginClick(object e, RoutedEventArgs o)
        {
            HXAxis one = dcJ4gVFHkc.AxisCollect[0];
            int ss = dcJ4gVFHkc.SystemReset(one);
        }

        private void AspirationTest(object e, DriverLibrary.SignalChangedEventArgs o)
        {
        }

        void OnDirectiveOn(object sender, System.EventArgs e)
        {
            // Both directive handlers call Directive on the single shared MethodAction.Instance,
            // with true here and false in OnDirectiveOff.
            MethodAction.Instance.Directive(true);
        }

        void OnDirectiveOff(object sender, System.EventArgs e)
        {
            MethodAction.Instance.Directive(false);
        }
    }
}

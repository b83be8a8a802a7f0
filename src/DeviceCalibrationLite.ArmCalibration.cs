/*
 * Handles the arm calibration button. It reads the target X, Y, Z and R of the checked station (1
 * to 4), refuses empty or non-numeric values, then drives the arm picked in idArmComboBox toward
 * that point. Selection 0 uses one axis set: it lowers the grab axis when Z is above zero, then
 * runs the X move routine. Other selections use base axis set 1: they back X and Y off to safe
 * positions, optionally level the lift Z axis, then move X, Y and Z in turn. Hardware routines run
 * on awaited worker tasks, and _isCalibrating blocks re-entry until finally clears it.
 */
#nullable disable
namespace DriverTest.UIView;

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using DriverLib.Engine;

public partial class DeviceCalibrationLite : UserControl
{



    #region 校准

    /// <summary>
    /// 机械手联调
    /// </summary>
    private async void DeviceCalibration_OnClick(object sender, RoutedEventArgs e)
    {
        // The flag is set only after input validation and is cleared in finally, so a click during
        // an awaited move is refused here instead of starting a second motion sequence.
        if (_isCalibrating)
        {
            MessageBox.Show("正在Calibration，请稍后！！");
            return;
        }

        // Holds the result of the most recent move step; each step that can abort is checked right
        // after its result is stored.
        bool _bForceMoveSafe;
        // Station number 1 to 4 from the radio buttons; it stays 0 when none is checked, but then
        // xStr is empty and the X check below returns before any move.
        int movePosIndex = 0;
        float x, y, z, r;
        x = 0.0f; y = 0.0f; z = 0.0f; r = 0.0f;
        string xStr = "";
        string yStr = "";
        string zStr = "";
        string rStr = "";
        try
        {
            if (rbPos1.IsChecked == true)
            {
                movePosIndex = 1;
                xStr = tbXMovePos1.Text;
                yStr = tbYMovePos1.Text;
                zStr = tbZMovePos1.Text;
                rStr = tbRMovePos1.Text;
            }
            else if (rbPos2.IsChecked == true)
            {
                movePosIndex = 2;
                xStr = tbXMovePos2.Text;
                yStr = tbYMovePos2.Text;
                zStr = tbZMovePos2.Text;
                rStr = tbRMovePos2.Text;
            }
            else if (rbPos3.IsChecked == true)
            {
                movePosIndex = 3;
                xStr = tbXMovePos3.Text;
                yStr = tbYMovePos3.Text;
                zStr = tbZMovePos3.Text;
                rStr = tbRMovePos3.Text;
            }
            else if (rbPos4.IsChecked == true)
            {
                movePosIndex = 4;
                xStr = tbXMovePos4.Text;
                yStr = tbYMovePos4.Text;
                zStr = tbZMovePos4.Text;
                rStr = tbRMovePos4.Text;
            }
            if (string.IsNullOrEmpty(xStr))
            {
                MessageBox.Show("待调教工位X位置不能为空！");
                return;
            }

            if (string.IsNullOrEmpty(yStr))
            {
                MessageBox.Show("待调教工位Y位置不能为空！");
                return;
            }

            if (string.IsNullOrEmpty(zStr))
            {
                MessageBox.Show("待调教工位Z位置不能为空！");
                return;
            }

            // R is required only for combo selection 2; for any other selection an empty R passes
            // this check.
            if (idArmComboBox.SelectedIndex == 2 && (string.IsNullOrEmpty(rStr)))
            {
                MessageBox.Show("待调教工位R位置不能为空！");
                return;
            }

            // Text that does not parse is refused before any move; only an empty R (allowed above)
            // stays 0. Parsing follows the current culture's decimal separator.
            if (!float.TryParse(xStr, out x) || !float.TryParse(yStr, out y) || !float.TryParse(zStr, out z)
                || (!float.TryParse(rStr, out r) && !string.IsNullOrEmpty(rStr)))
            {
                MessageBox.Show("待调教工位位置不是有效数值！");
                return;
            }

            _bForceMoveSafe = false;
            // Set only after all checks pass; every later return still goes through finally, which
            // clears it.
            _isCalibrating = true;
            // Selection 0, or -1 when nothing is selected, takes this single axis-set path; the
            // axis set number asked for is the selection plus one.
            if (idArmComboBox.SelectedIndex < 1)
            {

                var commDL = _armAxesComp;
                AxisSet XYR_Axes = commDL.GetAxisSet(idArmComboBox.SelectedIndex + 1); //获取机械手轴套定义

                if (XYR_Axes == null)
                {
                    MessageBox.Show("检查当前机械手轴套定义无此轴套实例，检查轴套定义之后再重启软件！");
                    return;
                }
                // First throws when no axis has that name; the catch shows the exception's
                // message.
                float curZ = commDL.Axes.First(h => h.AxisName == XYR_Axes.AxisZ).CurPos;

                //如果Zaxis大于0.01的位置就要执行安全移动
                if ((curZ > 0) && (Math.Abs(curZ) > 0.01))
                {
                    _bForceMoveSafe = commDL.MoveAbsSingleSync(XYR_Axes.AxisGrabUD, 0f, 100, true, 60); //先下降到0mm
                    if (!_bForceMoveSafe)
                    {
                        MessageBox.Show("检查当前机械手是否安全位置失败");
                    }
                }

                // StartNew runs the blocking routine off the UI thread, and the await resumes on
                // the UI thread, so MessageBox and control reads after it stay valid. This result
                // is shown but does not stop the sequence.
                bool AxisXMoveDLResult = await Task.Factory.StartNew(() => AxXMoveCalibrationPositionExec(XYR_Axes, x, y, z, r));

                _bForceMoveSafe = AxisXMoveDLResult;
                MessageBox.Show("机械手运动到安全位置结果" + (_bForceMoveSafe ? "成功" : "失败"));
                float curXpos = commDL.Axes.First(h => h.AxisName == XYR_Axes.AxisX).CurPos;
                // A failing cast here, like a missing axis name in First, ends in the catch below.
                HXAxis axisX = (HXAxis)commDL.GetAxisByType(XYR_Axes.AxisX);
                //如果当前X位置大于安全位置那么执行X的DL运动
                if ((curXpos > axisX.SafePos) && (Math.Abs(curXpos - axisX.SafePos) > 0.01))
                {
                    bool AxisXMoveDLResult2 = await Task.Factory.StartNew(() => AxXMoveCalibrationPositionExec(XYR_Axes, x, y, z, r));

                    _bForceMoveSafe = AxisXMoveDLResult2;
                    if (!_bForceMoveSafe)
                    {
                        MessageBox.Show("运动到待调教位置失败");
                        return;
                    }
                }

            }
            else
            {
                /////xyroz四轴机械手运动
                var commDL = _armAxesComp;
                // Both axis sets 1 and 2 must exist before anything moves; the later steps use set
                // 1.
                AxisSet Rbase_Axes = commDL.GetAxisSet(1);            //获取机械手机架基座轴套定义
                if (Rbase_Axes == null)
                {
                    MessageBox.Show("检查当前机械手轴套定义无此轴套实例，检查轴套定义之后再重启软件！");
                    return;
                }
                AxisSet Rside_Axes = commDL.GetAxisSet(2);             //获取机械手机架侧转机架轴套定义
                if (Rside_Axes == null)
                {
                    MessageBox.Show("检查当前机械手轴套定义无此轴套实例，检查轴套定义之后再重启软件！");
                    return;
                }
                //先xy轮换移动到安全位置
                float curXpos = commDL.Axes.First(h => h.AxisName == Rbase_Axes.AxisX).CurPos;
                // X above 0.01 triggers the routine; X at or below that, including negative
                // values, goes straight to the Y check.
                if ((curXpos > 0) && (Math.Abs(curXpos) > 0.01))
                {

                    bool AxisXMoveDLResult = await Task.Factory.StartNew(() => PXMoveCalibrationPositionExec(Rbase_Axes, x, y, z, r));
                    _bForceMoveSafe = AxisXMoveDLResult;
                    if (!_bForceMoveSafe)
                    {
                        MessageBox.Show("机械手运动到安全位置失败");
                        return;
                    }
                }
                HXAxis axisY = commDL.Axes.First(h => h.AxisName == Rbase_Axes.AxisY);
                float curYpos = axisY.CurPos;
                float safeYpos = axisY.SafePos;
                // Only a Y beyond its safe position by more than 0.01 is moved back; a Y below it
                // is left where it is.
                if ((curYpos > safeYpos) && (Math.Abs(curYpos - safeYpos) > 0.01))
                {
                    bool AxisYMoveDLResult = await Task.Factory.StartNew(() => YAxMoveCalibrationPositionExec(Rbase_Axes, safeYpos));
                    _bForceMoveSafe = AxisYMoveDLResult;
                    if (!_bForceMoveSafe)
                    {
                        MessageBox.Show("检查当前机械手是否安全位置失败");
                        return;
                    }

                }

                // An unchecked or indeterminate (null) grab-hold box levels Z; a checked box skips
                // this step.
                if ((chkIsGrabHold.IsChecked == null) || (chkIsGrabHold.IsChecked == false))
                {

                    var commDLMoveToW = _liftAxesComp;

                    // The Z axis is looked up by set 1's Z name in the lift component, not in the
                    // arm component used above.
                    HXAxis Zaxis2 = commDLMoveToW.Axes.First(h => h.AxisName == Rbase_Axes.AxisZ);
                    float Pos = Zaxis2.CurPos;
                    // Stations 1 and 2 use SafePos, and stations 3 and 4 use SafePos2.
                    float safePos = (movePosIndex == 1) || (movePosIndex == 2) ? Zaxis2.SafePos : Zaxis2.SafePos2;
                    //然后移动到对应待调教工位存在误差
                    if (Math.Abs(Pos - safePos) > 0.01)
                    {
                        // Unlike the X and Y checks, this tolerance applies both ways: with
                        // SafePos2 at 120, a Z at 119.5 or 120.5 is moved, but one at 120.005 is
                        // not.
                        bool bReslt = await Task.Factory.StartNew(() => ZaxMoveCalibrationPositionExec(Rbase_Axes, safePos));
                        _bForceMoveSafe = bReslt;
                        if (!_bForceMoveSafe)
                        {
                            MessageBox.Show("机械手Z垂直升降工位失败");
                            return;
                        }
                    }
                }

                // X, Y and Z are then driven one after another, each awaited and checked, so a
                // failing axis keeps the later ones from starting.
                _bForceMoveSafe = await Task.Factory.StartNew(() => RbXMoveExec(Rbase_Axes, x, y, z, r));
                if (!_bForceMoveSafe)
                {
                    MessageBox.Show("后续处理任务失败！");
                    return;
                }

                _bForceMoveSafe = await Task.Factory.StartNew(() => RbYMoveExec(Rbase_Axes, x, y, z, r));
                if (!_bForceMoveSafe)
                {
                    MessageBox.Show("机械手Y运动到待调教位置失败！");
                    return;
                }

                _bForceMoveSafe = await Task.Factory.StartNew(() => RbZMoveExec(Rbase_Axes, x, y, z, r));
                if (!_bForceMoveSafe)
                {
                    MessageBox.Show("机械手Z运动到待调教位置失败！");
                    return;
                }

                // Reaching here means all three moves succeeded, so this message always reports
                // success.
                MessageBox.Show("机械手运动到安全位置结果" + (_bForceMoveSafe ? "成功" : "失败"));
            }
        }
        catch (Exception ex)
        {
            // Catches exceptions from the awaited routines as well as from First and the cast, and
            // shows only the message; motion already done is left as it is.
            MessageBox.Show(ex.Message);
        }
        finally
        {
            // Runs on every return inside try, so validation failures and aborted moves leave the
            // button usable again.
            _isCalibrating = false;
        }
    }
}

#endregion

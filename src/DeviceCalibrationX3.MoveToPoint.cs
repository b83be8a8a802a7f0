/*
 * Moves the robot to one of four calibration positions typed into the form, after checking the
 * inputs and preparing the axes. DoMovePos1Move takes X, Y, Z and R from the text boxes of
 * whichever of rbPos1 to rbPos4 is checked and parses them. It then branches on idArmComboBox:
 * index 1 or higher runs a gripper path through one AxisSet from baseRobot.Gripers. Any other
 * index runs a path through Gripers entries 1 and 2. Each step returns early with a warning box
 * when it fails. The shared loadingmarquee flag blocks a second move while one is running and is
 * cleared in the finally block.
 */
using DriverLibrary;
using DriverTest.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationX3.xaml
    /// </summary>
    public partial class DeviceCalibrationX3 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Declared async void, so the UI thread does not wait for it. Each long robot step runs
        /// through Task.Factory.StartNew and is awaited, and the code after an await resumes on the
        /// UI thread, so the control reads and message boxes there stay on that thread.
        /// </summary>
        private async void DoMovePos1Move()
        {
            // The check comes before the try/finally, so returning here leaves loadingmarquee set;
            // the move already in progress still owns the flag and clears it.
            if (loadingmarquee)
            {
                MessageBoxExt.Show(("Cảnh Báo"), ("Robot đang di chuyển"));
                return;
            }
            try
            {
                try
                {
                    // posIndex stays 0 when no radio button is checked. Then all four strings stay
                    // empty, and the X check below stops the method.
                    int posIndex = 0;
                    float x = 0f, y = 0f, z = 0f, r = 0f;

                    string strMovePosX = ("");
                    string strMovePosY = ("");
                    string strMovePosZ = ("");
                    string strMovePosR = ("");
                    // IsChecked is a nullable bool, so both HasValue and Value must hold; an
                    // indeterminate button counts as unchecked. The buttons are tested in order,
                    // so the first checked one wins.
                    if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                    {
                        posIndex = 1;
                        strMovePosX = tbXMovePos1.Text;
                        strMovePosY = tbYMovePos1.Text;
                        strMovePosZ = tbZMovePos1.Text;
                        strMovePosR = tbRMovePos1.Text;
                    }
                    else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                    {
                        posIndex = 2;
                        strMovePosX = tbXMovePos2.Text;
                        strMovePosY = tbYMovePos2.Text;
                        strMovePosZ = tbZMovePos2.Text;
                        strMovePosR = tbRMovePos2.Text;
                    }
                    else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                    {
                        posIndex = 3;
                        strMovePosX = tbXMovePos3.Text;
                        strMovePosY = tbYMovePos3.Text;
                        strMovePosZ = tbZMovePos3.Text;
                        strMovePosR = tbRMovePos3.Text;
                    }
                    else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                    {
                        posIndex = 4;
                        strMovePosX = tbXMovePos4.Text;
                        strMovePosY = tbYMovePos4.Text;
                        strMovePosZ = tbZMovePos4.Text;
                        strMovePosR = tbRMovePos4.Text;
                    }

                    if (string.IsNullOrEmpty(strMovePosX))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí X dịch chuyển"));
                        return;
                    }
                    if (string.IsNullOrEmpty(strMovePosY))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí Y dịch chuyển"));
                        return;
                    }
                    if (string.IsNullOrEmpty(strMovePosZ))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí Z dịch chuyển"));
                        return;
                    }
                    // R is required only when arm index 2 is selected. For any other arm, an empty
                    // R is still allowed through.
                    if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(strMovePosR))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí R dịch chuyển"));
                        return;
                    }
                    // Text that is not a number stops the move. An empty R is taken as 0.
                    // Parsing uses the current culture's decimal separator.
                    if (!float.TryParse(strMovePosX, NumberStyles.Float, CultureInfo.CurrentCulture, out x))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí X dịch chuyển"));
                        return;
                    }
                    if (!float.TryParse(strMovePosY, NumberStyles.Float, CultureInfo.CurrentCulture, out y))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí Y dịch chuyển"));
                        return;
                    }
                    if (!float.TryParse(strMovePosZ, NumberStyles.Float, CultureInfo.CurrentCulture, out z))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí Z dịch chuyển"));
                        return;
                    }
                    // On failure TryParse sets r to 0. The extra IsNullOrEmpty test rejects only
                    // non-empty text that is not a number, so an empty R passes through as 0.
                    if (!float.TryParse(strMovePosR, NumberStyles.Float, CultureInfo.CurrentCulture, out r) && !string.IsNullOrEmpty(strMovePosR))
                    {
                        MessageBoxExt.Show(("Cảnh Báo"), ("Nhập vị trí R dịch chuyển"));
                        return;
                    }
                    bool ret = false;
                    // Set only after every input check passes. Any return from here on still
                    // passes through the finally block, which clears the flag.
                    loadingmarquee = true;
                    // Indexes 1 and up use the gripper path. Index 0, and -1 when nothing is
                    // selected, fall to the else branch.
                    if (idArmComboBox.SelectedIndex >= 1)
                    {
                        // The AxisSet is taken one position past the combo index; for example, arm
                        // index 1 reads Gripers element 2.
                        AxisSet BaseGripper = baseRobot.Gripers.ElementAt(idArmComboBox.SelectedIndex + 1);
                        if (BaseGripper == null)
                        {
                            MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Không tìm thấy BASEGRIPPER"));
                            return;
                        }

                        // First throws if no axis has the ID, and the outer catch turns that into
                        // a message box. The hand and base positions are read before any axis
                        // moves below.
                        HXAxis handAxis = handRobot.Axes.First(c => c.ID == BaseGripper.HandAxisID);
                        double handPos = handAxis.CurActPos;
                        double baseZPos = baseRobot.Axes.First(c => c.ID == BaseGripper.ZAxisID).CurActPos;
                        // Base Z is retracted to 0 only when it sits above 0 by more than 0.01.
                        // For example, 5.0 is moved and 0.005 is left alone; a negative position
                        // is never retracted here.
                        if (baseZPos > 0f && Math.Abs(baseZPos) > 0.01)
                        {
                            // Unlike the later steps, this move is called directly on the UI
                            // thread rather than through Task.Factory.StartNew.
                            ret = _Module.AxisMoveAbsolute(baseRobot, BaseGripper.ZAxisID, 0f, 100, true, 60);
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi trở Z"));
                                return;
                            }
                        }
                        // Read after the Z retract so it reflects the R axis position at this
                        // point.
                        double baseRPos = baseRobot.Axes.First(c => c.ID == BaseGripper.RAxisID).CurActPos;
                        HXGripper handGripper = handRobot.GripperByName(BaseGripper.Name);
                        // The base and hand are set up only when the target X is beyond the
                        // gripper's SafeX; for example, with SafeX 100, x = 120 runs this block
                        // and x = 80 skips it.
                        if (x > handGripper.SafeX)
                        {
                            bool inHand = false;
                            ret = handRobot.CheckObjectInHand(BaseGripper.Name, false, ref inHand, true);
                            // The non-short-circuit & still needs both the check result and inHand
                            // to be true. Hand R is zeroed only when it is off by more than 0.1.
                            if (ret & inHand)
                            {
                                HXAxis handRAxis = handRobot.Axes.First(c => c.ID == BaseGripper.HandRAxisID);
                                if (Math.Abs(handRAxis.CurActPos) > 0.1)
                                {
                                    ret = _Module.GripperRMove(handRobot, BaseGripper.Name, 0f, 100, 30f, 10);
                                    if (!ret)
                                    {
                                        MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi trở R"));
                                        return;
                                    }
                                }
                            }
                            // Base R is moved to the gripper's BasePosition only if it is off by
                            // more than 0.01. The hand is then moved to HandPosition only if it is
                            // off by more than 0.1. The baseRPos and handPos values compared here
                            // were read before these moves.
                            if (Math.Abs(baseRPos - handGripper.BasePosition) > 0.01)
                            {
                                ret = _Module.AxisMoveAbsolute(baseRobot, BaseGripper.RAxisID, handGripper.BasePosition, 100, true, 60);
                                if (!ret)
                                {
                                    MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển trục đế"));
                                    return;
                                }
                            }
                            if (Math.Abs(handPos - handGripper.HandPosition) > 0.1)
                            {
                                ret = _Module.GripperMoveAbsolute(handRobot, BaseGripper.Name, handGripper.HandPosition, 100, 0f, 60);
                                if (!ret)
                                {
                                    MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển trục tay gắp"));
                                    return;
                                }
                            }
                        }

                        // Each ID in BaseGripper.AxisIDs goes through GetAxisByID. MovetoPointGrip
                        // runs only when at least one resulting axis has iskHaveSensor set.
                        List<HXAxis> lsH = BaseGripper.AxisIDs.Select(GetAxisByID).ToList();
                        List<HXAxis> lsR = lsH.FindAll(c => c.iskHaveSensor);
                        if (lsR.Count > 0)
                        {
                            ret = await Task<bool>.Factory.StartNew(() => { return MovetoPointGrip(x, y, z, r, BaseGripper); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), ("Đã có lỗi ko di chuyển robot tới vị trí cần di chuyển"));
                                return;
                            }
                        }

                        // Runs after the optional grip move. If it fails, ret is false here, so
                        // the message below always reports NG.
                        ret = await Task<bool>.Factory.StartNew(() => { return MoveWorkSpace(x, y, z, r); });
                        if (!ret)
                        {
                            MessageBoxExt.Show(("Cảnh Báo"), string.Format(("Di chuyển tới điểm {0}"), _Module.Language.TranslateData(ret ? "OK" : "NG")));
                            return;
                        }
                        // Only the axis ID for the selected channel and the target z are passed,
                        // as single-element arrays. The out flags choose at most one corrective
                        // move; overR is checked first.
                        jfpRfmfIu0.CheckSafeMoveZ(new string[] { BaseGripper.ChannelAxisIDs[channel.SelectedIndex] }, new float[] { z }, out bool overR, out string breakorginname, out bool overZ, out List<string> errlistaxis);
                        if (overR)
                        {
                            // The channel index is read into a local on the UI thread because WPF
                            // controls cannot be read inside the thread-pool lambda. It is passed
                            // on one-based, so selected index 0 becomes channel 1.
                            int ch = channel.SelectedIndex;
                            ret = await Task<bool>.Factory.StartNew(() =>
                            {
                                return _Module.GripperAllAxis(baseRobot, "R", ch + 1, false);
                            });
                        }
                        else if (overZ)
                        {
                            ret = await Task<bool>.Factory.StartNew(() =>
                            {
                                return _Module.GripperZMove(handRobot, "GRIPPER", z, false);
                            });
                        }
                        // When neither flag is set, ret still holds the successful MoveWorkSpace
                        // result, so the message shows OK. Otherwise it shows the result of the
                        // corrective move.
                        MessageBoxExt.Show(("Cảnh Báo"), string.Format(("Di chuyển tới điểm {0}"), _Module.Language.TranslateData(ret ? "OK" : "NG")));
                    }
                    else
                    {
                        // Both Gripers entries 1 and 2 must be non-null for this path to go on.
                        // Only As is used for the moves that follow.
                        AxisSet As;
                        As = baseRobot.Gripers.ElementAt(1);
                        if (As == null)
                        {
                            MessageBoxExt.Show(("Cảnh Báo"), ("Không tìm thấy BASEGRIPPER"));
                            return;
                        }
                        AxisSet As1 = baseRobot.Gripers.ElementAt(2);
                        if (As1 == null)
                        {
                            MessageBoxExt.Show(("Cảnh Báo"), ("Không tìm thấy BASEGRIPPER"));
                            return;
                        }

                        // As in the gripper path, MoveLiquidCheck runs only when at least one of
                        // the axes mapped from As.AxisIDs has iskHaveSensor set.
                        List<HXAxis> lsH = As.AxisIDs.Select(GetAxisByID).ToList();
                        List<HXAxis> lsR = lsH.FindAll(c => c.iskHaveSensor);
                        if (lsR.Count > 0)
                        {
                            ret = await Task<bool>.Factory.StartNew(() => { return MoveLiquidCheck(x, y, z, r, As); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), ("Đã có lỗi ko di chuyển robot tới vị trí cần di chuyển"));
                                return;
                            }
                        }

                        HXAxis baseZAxis = baseRobot.Axes.First(c => c.ID == As.ZAxisID);
                        double curPos = baseZAxis.CurActPos;
                        double fMinPos = baseZAxis.MinSafetyValue;
                        // Base Z is raised to its MinSafetyValue only when it sits above that
                        // value by more than 0.01. For example, a minimum of 2.0 and a current
                        // position of 10.0 moves it, while 2.005 does not.
                        if (curPos > fMinPos && Math.Abs(curPos - fMinPos) > 0.01)
                        {
                            ret = await Task<bool>.Factory.StartNew(() => { return _Module.AxisMoveAbsolute(baseRobot, As.ZAxisID, fMinPos, 100, true, 60); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi trở Z"));
                                return;
                            }
                        }

                        // The hand axis is positioned only when the hold box is unchecked or
                        // indeterminate.
                        if (!chkIsGrabHold.IsChecked.HasValue || !chkIsGrabHold.IsChecked.Value)
                        {
                            HXAxis ax = handRobot.Axes.First(c => c.ID == As.HandAxisID);
                            double handPos = ax.CurActPos;
                            // Positions 1 and 2 send the hand to the axis MinSafetyValue, and
                            // positions 3 and 4 send it to MaxSafetyValue. A difference of 0.01 or
                            // less skips the move.
                            double targetPos = (posIndex == 1 || posIndex == 2) ? ax.MinSafetyValue : ax.MaxSafetyValue;
                            if (Math.Abs(handPos - targetPos) > 0.01)
                            {
                                ret = await Task<bool>.Factory.StartNew(() => { return _Module.AxisMoveAbsolute(handRobot, As.HandAxisID, targetPos, 100, true, 60); });
                                if (!ret)
                                {
                                    MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển Z tay gắp"));
                                    return;
                                }
                            }
                        }

                        // Plate selection 36 runs the workspace move before the grip move. Every
                        // other selection, including none (-1), runs the grip move first.
                        if (listviewPlate.SelectedIndex == 36)
                        {
                            ret = await Task<bool>.Factory.StartNew(() => { return MoveWorkSpace(x, y, z, r); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển"));
                                return;
                            }
                            ret = await Task<bool>.Factory.StartNew(() => { return MovetoPointGrip(x, y, z, r, As); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển tới vị trí gắp"));
                                return;
                            }
                        }
                        else
                        {
                            ret = await Task<bool>.Factory.StartNew(() => { return MovetoPointGrip(x, y, z, r, As); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển tới vị trí gắp"));
                                return;
                            }
                            ret = await Task<bool>.Factory.StartNew(() => { return MoveWorkSpace(x, y, z, r); });
                            if (!ret)
                            {
                                MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển"));
                                return;
                            }
                        }

                        // Runs only after both moves above have succeeded, so the OK message that
                        // follows is reached only when every step passed.
                        ret = await Task<bool>.Factory.StartNew(() => { return Move0(x, y, z, r, As); });
                        if (!ret)
                        {
                            MessageBoxExt.Show(("Cảnh Báo"), _Module.Language.TranslateData("Lỗi di chuyển về vị trí"));
                            return;
                        }
                        MessageBoxExt.Show(("Cảnh Báo"), string.Format(("Di chuyển tới điểm {0}"), _Module.Language.TranslateData(ret ? "OK" : "NG")));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the awaited tasks are rethrown at the await and end up here
                    // too, so they appear as a message box instead of escaping the async void
                    // method.
                    MessageBoxExt.Show(("Cảnh Báo"), ex.Message);
                }
            }
            finally
            {
                // Runs on every exit after the re-entry check, including the early returns and the
                // catch, so the next move request is accepted again.
                loadingmarquee = false;
            }
        }
    }
}

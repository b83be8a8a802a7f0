/*
 * Runs one manual move of the arm to one of four positions picked by radio buttons, each with X,
 * Y, Z and R targets and offsets typed into text boxes. The texts are checked and parsed first.
 * The arm combo box then picks one of two paths. Index 0 or below parks X and Y on selbeTixSystem,
 * then drives each axis to target plus offset. Higher indexes park Z and X, may also move the
 * grabSystem Z axis, then drive X, Y and Z, adding offsets as relative moves. Most moves run in
 * awaited background tasks, and IsExecuteOneStep stops a second run from starting while one is
 * under way.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using System.Xml.Serialization;
using PropertyChanged;
using DriverManager;
using static DriverTest.Resource.DriverOperate;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : System.Windows.Controls.UserControl
    {
        #region 一步执行逻辑
        /// <summary>
        /// Being async void, the caller never waits for it, so every failure has to be shown from
        /// inside the method through ErrorExist, and the try block turns thrown exceptions into a
        /// message too.
        /// </summary>
        async void oneExcuteMethodAsyny()
        {
            // This guard sits outside the try, so an early return here does not reach the finally
            // and leaves the running flag alone for the run that is still under way.
            if (this.IsExecuteOneStep) { ErrorExist(LanguageTransform.GetValue(10093)); return; }
            try
            {
                int firstStatus = 0;
                string strXpos = "";
                string strYpos = "";
                string strZpos = "";
                string strRpos = "";
                string strXoffsetpos = "";
                string strYoffsetpos = "";
                string strZoffsetpos = "";
                string strRoffsetpos = "";
                // The radio buttons are tested in order 1 to 4 and the first checked one wins. If
                // none is checked, all eight texts stay empty.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    #region 抓取1
                    firstStatus = 1;
                    strXpos = GetStringFromControl(tbXMovePos1);
                    strYpos = GetStringFromControl(tbYMovePos1);
                    strZpos = GetStringFromControl(tbZMovePos1);
                    strRpos = GetStringFromControl(tbRMovePos1);
                    strXoffsetpos = GetStringFromControl(tbOffsetXMovePos1);
                    strYoffsetpos = GetStringFromControl(tbOffsetYMovePos1);
                    strZoffsetpos = GetStringFromControl(tbOffsetZMovePos1);
                    strRoffsetpos = GetStringFromControl(tbOffsetRMovePos1);
                    #endregion
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    #region 抓取2
                    firstStatus = 2;
                    strXpos = GetStringFromControl(tbXMovePos2);
                    strYpos = GetStringFromControl(tbYMovePos2);
                    strZpos = GetStringFromControl(tbZMovePos2);
                    strRpos = GetStringFromControl(tbRMovePos2);
                    strXoffsetpos = GetStringFromControl(tbOffsetXMovePos2);
                    strYoffsetpos = GetStringFromControl(tbOffsetYMovePos2);
                    strZoffsetpos = GetStringFromControl(tbOffsetZMovePos2);
                    strRoffsetpos = GetStringFromControl(tbOffsetRMovePos2);
                    #endregion
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    #region 进样
                    firstStatus = 3;
                    strXpos = GetStringFromControl(tbXMovePos3);
                    strYpos = GetStringFromControl(tbYMovePos3);
                    strZpos = GetStringFromControl(tbZMovePos3);
                    strRpos = GetStringFromControl(tbRMovePos3);
                    strXoffsetpos = GetStringFromControl(tbOffsetXMovePos3);
                    strYoffsetpos = GetStringFromControl(tbOffsetYMovePos3);
                    strZoffsetpos = GetStringFromControl(tbOffsetZMovePos3);
                    strRoffsetpos = GetStringFromControl(tbOffsetRMovePos3);
                    #endregion
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    firstStatus = 4;
                    #region 温度
                    strXpos = GetStringFromControl(tbXMovePos4);
                    strYpos = GetStringFromControl(tbYMovePos4);
                    strZpos = GetStringFromControl(tbZMovePos4);
                    strRpos = GetStringFromControl(tbRMovePos4);
                    strXoffsetpos = GetStringFromControl(tbOffsetXMovePos4);
                    strYoffsetpos = GetStringFromControl(tbOffsetYMovePos4);
                    strZoffsetpos = GetStringFromControl(tbOffsetZMovePos4);
                    strRoffsetpos = GetStringFromControl(tbOffsetRMovePos4);
                    #endregion
                }
                // Sign checks run on the raw text before parsing. A failed check ends the method
                // before any axis moves.
                if (IsPosMinus(strXpos)) { ErrorExist(LanguageTransform.GetValue(10097)); return; }
                if (IsPosMinus(strYpos)) { ErrorExist(LanguageTransform.GetValue(10098)); return; }
                if (IsPosMinus(strZpos)) { ErrorExist(LanguageTransform.GetValue(10099)); return; }
                // The R target is sign-checked only when the arm combo box is at index 2. The
                // other arms accept any R text that parses.
                if ((idArmComboBox.SelectedIndex == 2) && IsPosMinus(strRpos)) { ErrorExist(LanguageTransform.GetValue(10240)); return; }
                float xpos = 0, ypos = 0, zpos = 0, rpos = 0, xoffsetpos = 0, yoffsetpos = 0, zoffsetpos = 0, roffsetpos = 0;
                // An empty field leaves its value at 0, and the arm moves to 0 on that axis. Text
                // that is not a number, for example "abc", refuses the run.
                string[] posTexts = { strXpos, strYpos, strZpos, strRpos, strXoffsetpos, strYoffsetpos, strZoffsetpos, strRoffsetpos };
                // Every non-empty field must parse before anything moves, so one bad offset
                // cancels the whole step rather than leaving the arm part way.
                if (posTexts.Any(s => s.Length > 0 && !float.TryParse(s, out _))) { ErrorExist(string.Format(LanguageTransform.GetValue(10245), LanguageTransform.GetValue(10120))); return; }
                // Parsing was already proven above, so these calls only fill in the values. An
                // empty text fails to parse and leaves its value at 0.
                float.TryParse(strXpos, out xpos);
                float.TryParse(strYpos, out ypos);
                float.TryParse(strZpos, out zpos);
                float.TryParse(strRpos, out rpos);
                float.TryParse(strXoffsetpos, out xoffsetpos);
                float.TryParse(strYoffsetpos, out yoffsetpos);
                float.TryParse(strZoffsetpos, out zoffsetpos);
                float.TryParse(strRoffsetpos, out roffsetpos);
                bool isRet = false;
                // The flag is set only after validation. From here on, every return, including the
                // cancel in the dialog below, passes through the finally that clears it.
                this.IsExecuteOneStep = true;
                // Index 0 uses axis set 1. An index of -1, meaning nothing is selected, also lands
                // here and asks for axis set 0, which the null check below rejects if no such set
                // exists.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    AxisSet aSet = selbeTixSystem.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (aSet == null) { ErrorExist(LanguageTransform.GetValue(2151)); return; }
                    // Status 1 and a work distance of 0 are set before any position is read or any
                    // axis is moved on this path.
                    selbeTixSystem.SetStatus(1);
                    selbeTixSystem.SetWorkDistance(0);
                    float posX = selbeTixSystem.Axes.First(thexAxis => thexAxis.Name == XAxis.AxisName).GetCurrentPosition();
                    // Taken together, the two tests mean X parks only when it is above 0 by more
                    // than 0.01. For example, 0.005 or -3 is left alone, while 5 is sent to 0.
                    if (posX > 0 && Math.Abs(posX) > 0.01)
                    {
                        // Unlike the other moves, this call runs directly on the calling thread
                        // rather than inside a background task.
                        isRet = selbeTixSystem.MoveAbsoluteWait(aSet.XAxisName, 0, 100, true, 60);
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10113)); return; }
                    }
                    float posY = selbeTixSystem.Axes.First(theyAxis => theyAxis.Name == YAxis.AxisName).GetCurrentPosition();
                    var yhxAxis = selbeTixSystem.GetAxis(aSet.YAxisName);
                    // Y returns to its home offset only when it sits above that offset by more
                    // than 0.01. A Y at or below home is not moved.
                    if (posY > yhxAxis.GetHomeOffset() && Math.Abs(posY - yhxAxis.GetHomeOffset()) > 0.01)
                    {
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet.YAxisName, yhxAxis.GetHomeOffset(), 100, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10113)); return; }
                    }
                    // All three axes move in one background task, in the order X, Y, Z. Each
                    // target is position plus offset, for example 100 + 2 = 102. The first failure
                    // logs its message and returns false, so later axes stay put.
                    isRet = await Task.Factory.StartNew(() =>
                    {
                        if (!selbeTixSystem.MoveAbsoluteWait(aSet, XAxis.AxisName, xpos + xoffsetpos, 80, true, 60))
                        {
                            SendLogInfo(LanguageTransform.GetValue(10103), false); return false;
                        }
                        if (!selbeTixSystem.MoveAbsoluteWait(aSet, YAxis.AxisName, ypos + yoffsetpos, 80, true, 60))
                        {
                            SendLogInfo(LanguageTransform.GetValue(10104), false); return false;
                        }
                        // Z gets a shorter timeout, 30 instead of 60.
                        if (!selbeTixSystem.MoveAbsoluteWait(aSet, ZAxis.AxisName, zpos + zoffsetpos, 80, true, 30))
                        {
                            SendLogInfo(LanguageTransform.GetValue(10106), false); return false;
                        }
                        return true;
                    });
                    // Success and failure both end in ErrorExist, with the same format string
                    // filled with one of two texts.
                    ErrorExist(string.Format(LanguageTransform.GetValue(10245), isRet ? LanguageTransform.GetValue(10119) : LanguageTransform.GetValue(10120)));
                }
                else
                {
                    // IsDoing is a second busy flag, checked only on this path and set further
                    // down when offsets are applied.
                    if (this.IsDoing) { ErrorExist(LanguageTransform.GetValue(10096)); return; }
                    // Both axis sets 1 and 2 must exist, even though the moves below use only set
                    // 1.
                    AxisSet aSet1 = selbeTixSystem.GetAxisSet(1);
                    if (aSet1 == null) { ErrorExist(LanguageTransform.GetValue(2151)); return; }
                    AxisSet aSet2 = selbeTixSystem.GetAxisSet(2);
                    if (aSet2 == null) { ErrorExist(LanguageTransform.GetValue(2151)); return; }
                    // Because of the negation, the confirm dialog appears only when the selected
                    // plate index is 11, 12 or 17. For example, index 12 asks first, while index 5
                    // skips straight to the moves.
                    if (!(listviewPlate.SelectedIndex != 11 && listviewPlate.SelectedIndex != 12 && listviewPlate.SelectedIndex != 12) || listviewPlate.SelectedIndex == 17)
                    {
                        // Choosing Cancel returns before anything moves. The finally still clears
                        // IsExecuteOneStep.
                        if (MessageBoxResult.Cancel == MessageBox.Show(LanguageTransform.GetValue(10121), LanguageTransform.GetValue(10087), MessageBoxButton.OKCancel)) return;
                    }
                    // This path uses status 2 instead of the status 1 used by the lower-index
                    // path.
                    selbeTixSystem.SetStatus(2);
                    selbeTixSystem.SetWorkDistance(0);
                    float posZ = selbeTixSystem.Axes.First(theaxis => theaxis.Name == ZAxis.AxisName).GetCurrentPosition();
                    // Z is lifted to 0 first, before X travels, and only when it is above 0 by
                    // more than 0.01. This uses the overload with the extra boolean and a 90
                    // timeout.
                    if (posZ > 0 && Math.Abs(posZ) > 0.01)
                    {
                        isRet = await Task.Factory.StartNew(() =>
                        {
                            return selbeTixSystem.MoveAbsoluteWait(ZAxis.AxisName, 0, 60, false, true, 90);
                        });
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10112)); return; }
                    }
                    var xAxis = selbeTixSystem.Axes.First(theXAxis => theXAxis.Name == XAxis.AxisName);
                    float posX = xAxis.GetCurrentPosition();
                    float xHomeOffset = xAxis.GetHomeOffset();
                    // X returns to its own home offset under the same rule: above home by more
                    // than 0.01.
                    if (posX > xHomeOffset && Math.Abs(posX - xHomeOffset) > 0.01)
                    {
                        isRet = await Task.Factory.StartNew(() =>
                        {
                            return selbeTixSystem.MoveAbsoluteWait(aSet1, XAxis.AxisName, xHomeOffset, 60, true, 30);
                        });
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10113)); return; }
                    }
                    // The grabSystem Z axis is moved only when the grab-hold box is unchecked.
                    if (!(chkIsGrabHold.IsChecked.HasValue && chkIsGrabHold.IsChecked.Value))
                    {
                        #region 非抓取仪器
                        var nozhAxis = grabSystem.Axes.First(theaxis => theaxis.Name == ZAxis.AxisName);
                        float posNoZ = nozhAxis.GetCurrentPosition();
                        // Plate index 15 sends the grabSystem Z axis to its lower limit. Every
                        // other index sends it to its home offset.
                        float posHomeZ = (listviewPlate.SelectedIndex == 15) ? nozhAxis.GetLowerLimit() : nozhAxis.GetHomeOffset();
                        // Here the test uses the absolute difference, so the axis moves from
                        // either side. For example, 3 against a target of 0 moves, while 0.004
                        // does not.
                        if (Math.Abs(posNoZ - posHomeZ) > 0.01)
                        {
                            isRet = await Task.Factory.StartNew(() =>
                            {
                                return grabSystem.MoveAbsoluteWait(ZAxis.AxisName, posHomeZ, 60, false, true, 60);
                            });
                            if (!isRet) { ErrorExist(LanguageTransform.GetValue(10116)); return; }
                        }
                        #endregion
                    }
                    // Any nonzero offset picks the two-stage route. A nonzero R offset alone does
                    // this too, even though R is not driven.
                    if (xoffsetpos != 0 || yoffsetpos != 0 || zoffsetpos != 0 || roffsetpos != 0)
                    {
                        // IsDoing is set only on the offset route.
                        IsDoing = true;
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, XAxis.AxisName, xpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10101)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, YAxis.AxisName, ypos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10217)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, ZAxis.AxisName, zpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10218)); return; }
                        // After the absolute moves to the base positions, offsets are added as
                        // relative moves in the order Y, X, Z. For example, x = 100 and an X
                        // offset of 2 go first to 100, then to 102.
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveRelativeWait(aSet1, YAxis.AxisName, yoffsetpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10217)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveRelativeWait(aSet1, XAxis.AxisName, xoffsetpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10101)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveRelativeWait(aSet1, ZAxis.AxisName, zoffsetpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10218)); return; }
                    }
                    else
                    {
                        // With all offsets zero, only the three absolute moves run: X, then Y,
                        // then Z.
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, XAxis.AxisName, xpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10101)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, YAxis.AxisName, ypos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10217)); return; }
                        isRet = await Task.Factory.StartNew(() => selbeTixSystem.MoveAbsoluteWait(aSet1, ZAxis.AxisName, zpos, 80, true, 60));
                        if (!isRet) { ErrorExist(LanguageTransform.GetValue(10218)); return; }
                    }
                    // Every failed move above has already returned, so reaching this line means
                    // isRet is true and the success text is shown.
                    ErrorExist(string.Format(LanguageTransform.GetValue(10245), isRet ? LanguageTransform.GetValue(10119) : LanguageTransform.GetValue(10120)));
                }
            }
            catch (Exception ex)
            {
                // Any exception, from a driver call or a First lookup with no matching axis, ends
                // the step with only its message shown.
                ErrorExist(ex.Message);
            }
            finally
            {
                // Clearing the flag here lets the next step run after success, failure, cancel or
                // exception alike.
                this.IsExecuteOneStep = false;
            }
        }
        #endregion
    }
}

/*
 * Four button handlers in the calibration view each read control values into a parameter object
 * and pass a pipettor call to TryExecute. Each handler runs its body on the UI thread through
 * Dispatcher.InvokeAsync and branches on Equipment.DCVersion: the value 2 reads the controls
 * suffixed WH and fills the WH parameter types, and any other value reads the plain controls. The
 * load and unload handlers send all selected channels, the choice handler sends only the first
 * selected channel, and the ultrasonic handler sends a lattice and grid description with no arm or
 * channel. Only the load handler can issue a second command, after its parameters have been sent.
 */
using DriverTest.DataManager;
using DriverLib;
using DriverLib.Engine;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Sends the tip-loading range for the selected arm and channels, and fine-adjusts the tips
        /// only when the move box is checked. The work runs on the UI thread, which reads the
        /// view's fields.
        /// </summary>
        private async void btnLoadTipsMove_Click(object sender, RoutedEventArgs e)
        {
            // Awaiting the dispatcher operation means the handler resumes only after the whole
            // block, including both pipettor calls, has run; an exception thrown inside surfaces
            // at this await, and because the method is async void there is no caller task to
            // receive it.
            await Dispatcher.InvokeAsync(() =>
            {
                // Only DCVersion 2 selects the WH controls and types; every other value, including
                // 0 or 1, takes the else branch.
                if (Equipment.DCVersion == 2)
                {
                    LoadTipsMParamWH mparam = new LoadTipsMParamWH();
                    // This is an unboxing cast, so SelectedValue must hold a boxed int; with
                    // nothing selected it throws here, before any command is sent.
                    mparam.armId = (int)cbTipChoiceArmIdWH.SelectedValue;
                    // channelId and channelCount on the next line are both read from the same
                    // channel control, so the array and the count describe one selection.
                    mparam.channelId = cbChoiceChannelWH.getSelectedValues().ToArray();
                    mparam.channelCount = cbChoiceChannelWH.SelectedValues.Count;
                    // loadModel is 1 only when the box is checked; an unchecked or indeterminate
                    // (null) box gives 0.
                    mparam.loadModel = ckLoadTipsMoveWH.IsChecked == true ? 1 : 0;
                    mparam.xAxisVal = (float)txLoadTipsMoveOffSet_xWH.Value;
                    mparam.yAxisVal = (float)txLoadTipsMoveOffSet_yWH.Value;
                    // The WH parameters carry two Z offsets in an array, taken from two separate
                    // inputs, where the other branch sends a single float.
                    mparam.zAxisVal = new float[] { (float)txLoadTipsMoveOffSet_zWH.Value, (float)txLoadTipsMoveOffSet_zWH_1.Value };
                    // Base Z comes from txLoadTipsMaxZ_z in both branches, and the unload handler
                    // reads the same input.
                    mparam.basezAxisVal = (float)txLoadTipsMaxZ_z.Value;
                    // The range parameters are sent before the optional move, so the move in the
                    // next call runs after the values just set; the lambda ignores its argument s.
                    TryExecute(s=> pipettor.LoadTipsMParam(mparam), "设置枪头范围参数");
                    // Example: with the move box checked, loadModel is 1, and LoadTipsMove is
                    // called with the same arm id and channel array that were just sent.
                    if (mparam.loadModel == 1)
                        TryExecute(s => pipettor.LoadTipsMove(mparam.armId, mparam.channelId), "精调枪头");
                }
                else
                {
                    LoadTipsMParam mparam = new LoadTipsMParam();
                    mparam.armId = (int)cbTipChoiceArmId.SelectedValue;
                    mparam.channelId = cbChoiceChannel.getSelectedValues().ToArray();
                    mparam.channelCount = cbChoiceChannel.SelectedValues.Count;
                    mparam.loadModel = ckLoadTipsMove.IsChecked == true ? 1 : 0;
                    mparam.xAxisVal = (float)txLoadTipsMoveOffSet_x.Value;
                    mparam.yAxisVal = (float)txLoadTipsMoveOffSet_y.Value;
                    // This branch has a single Z offset, unlike the two-element WH array.
                    mparam.zAxisVal = (float)txLoadTipsMoveOffSet_z.Value;
                    mparam.basezAxisVal = (float)txLoadTipsMaxZ_z.Value;
                    TryExecute(s => pipettor.LoadTipsMParam(mparam), "设置枪头范围参数");
                    if (mparam.loadModel == 1)
                        TryExecute(s => pipettor.LoadTipsMove(mparam.armId, mparam.channelId), "精调枪头");
                }
            });
        }

        /// <summary>
        /// Sends an ultrasonic positioning request built from the selected lattice, the object
        /// centre and the division grid inputs; unlike the other handlers it reads no arm or
        /// channel.
        /// </summary>
        private async void btnUltrasonicCalibration_Click(object sender, RoutedEventArgs e)
        {
            await Dispatcher.InvokeAsync(() =>
           {
               if (Equipment.DCVersion == 2)
               {
                   UltrasonicMParam mparam = new UltrasonicMParam();
                   // The as cast yields null when nothing is selected or the value is not a
                   // string, and that null is passed on unchecked.
                   mparam.latticeName = cbLatticeNameUlWH.SelectedValue as string;
                   mparam.objectCenterXVal = (float)txObjectCenterX_ulWH.Value;
                   mparam.objectCenterYVal = (float)txObjectCenterY_ulWH.Value;
                   // This hard cast throws if no object type is selected, whereas the lattice name
                   // above only becomes null.
                   mparam.ultrasonicObjectType = (int)cbChoiceObjectTypeWH.SelectedValue;
                   mparam.objectDivideRowCount = (int)txObjectDivideRowCount_ulWH.Value;
                   mparam.objectDivideColumnCount = (int)txObjectDivideColCount_ulWH.Value;
                   mparam.objectDividePointA1ToA2Val = (float)txObjectDividePointA1ToA2_ulWH.Value;
                   mparam.objectDividePointA1ToB1Val = (float)txObjectDividePointA1ToB1_ulWH.Value;
                   mparam.objectDividePointA1ToLongVal = (float)txObjectDividePointA1ToLong_ulWH.Value;
                   mparam.objectDividePointA1ToWideVal = (float)txObjectDividePointA1ToWide_ulWH.Value;
                   // The X and Y division points are each two-element arrays, filled from a pair
                   // of inputs in a fixed order: the _1 input first, then _2.
                   mparam.objectDividePointXVal = new float[] { (float)txObjectDividePointX_ul_1WH.Value, (float)txObjectDividePointX_ul_2WH.Value };
                   mparam.objectDividePointYVal = new float[] { (float)txObjectDividePointY_ul_1WH.Value, (float)txObjectDividePointY_ul_2WH.Value };
                   TryExecute(s => pipettor.UltrasonicMove(mparam), "超声定位");
               }
               else
               {            
                   // Both branches build the same UltrasonicMParam type; only the source controls
                   // differ.
                   UltrasonicMParam mparam = new UltrasonicMParam();
                   mparam.latticeName = cbLatticeNameUl.SelectedValue as string;
                   mparam.objectCenterXVal = (float)txObjectCenterX_ul.Value;
                   mparam.objectCenterYVal = (float)txObjectCenterY_ul.Value;
                   mparam.ultrasonicObjectType = (int)cbChoiceObjectType.SelectedValue;
                   mparam.objectDivideRowCount = (int)txObjectDivideRowCount_ul.Value;
                   mparam.objectDivideColumnCount = (int)txObjectDivideColCount_ul.Value;
                   mparam.objectDividePointA1ToA2Val = (float)txObjectDividePointA1ToA2_ul.Value;
                   mparam.objectDividePointA1ToB1Val = (float)txObjectDividePointA1ToB1_ul.Value;
                   mparam.objectDividePointA1ToLongVal = (float)txObjectDividePointA1ToLong_ul.Value;
                   mparam.objectDividePointA1ToWideVal = (float)txObjectDividePointA1ToWide_ul.Value;
                   mparam.objectDividePointXVal = new float[] { (float)txObjectDividePointX_ul_1.Value, (float)txObjectDividePointX_ul_2.Value };
                   mparam.objectDividePointYVal = new float[] { (float)txObjectDividePointY_ul_1.Value, (float)txObjectDividePointY_ul_2.Value };
                   TryExecute(s => pipettor.UltrasonicMove(mparam), "超声定位");
               }
           });
        }

        /// <summary>
        /// Sends the tip-choice range parameters for a single channel; no move command follows.
        /// </summary>
        private async void btnChoiceAction_Click(object sender, RoutedEventArgs e)
        {
            await Dispatcher.InvokeAsync(() =>
            {
                if (Equipment.DCVersion == 2)
                {
                    ChoiceMParamWH mparam = new ChoiceMParamWH();
                    mparam.armId = (int)cbTipChoiceArmIdWH.SelectedValue;
                    // Only the first selected channel is used; with no channel selected, index 0
                    // throws before anything is sent.
                    mparam.channelId = (int)cbChoiceChannelWH.SelectedValues[0];
                    mparam.xAxisVal = (float)txChoiceMoveXOffSet_xWH.Value;
                    mparam.yAxisVal = (float)txChoiceMoveXOffSet_yWH.Value;
                    mparam.zAxisVal = (float)txChoiceMoveXOffSet_zWH.Value;
                    mparam.basezAxisVal = (float)txChoiceMaxZ_z.Value;
                    mparam.currentLengthOfTip = (float)txChoiceRealLength.Value;
                    mparam.xLengthOfGap = (float)txChoiceLengthOfGap.Value;
                    mparam.yLengthOfGap = (float)txChoiceWidthOfGap.Value;
                    mparam.latticeName = cbChoiceChoiceLatticeWH.SelectedValue as string;
                    // The reference-point combo is shared by both branches, while the lattice
                    // combo differs.
                    mparam.centerPointVal = cbChoiceChoiceLatticeRefPoint.SelectedValue as string;
                    // enableSupersonic and choiceMode both follow the ultrasonic box: checked
                    // gives true and 1, otherwise false and 0.
                    mparam.enableSupersonic = ckUseUltrasonic.IsChecked == true;
                    mparam.choiceMode = ckUseUltrasonic.IsChecked == true ? 1 : 0;
                    // Only the WH parameters carry choiceAfterDelay, set to 1 from the
                    // shortest-calculation box.
                    mparam.choiceAfterDelay = ckCalibrationCalculateShortestWH.IsChecked == true ? 1 : 0;
                    TryExecute(s => pipettor.ChoiceMParam(mparam), "设置取枪头范围参数");
                }
                else
                {
                    ChoiceMParam mparam = new ChoiceMParam();
                    mparam.armId = (int)cbTipChoiceArmId.SelectedValue;
                    mparam.channelId = (int)cbChoiceChannel.SelectedValues[0];
                    mparam.xAxisVal = (float)txChoiceMoveXOffSet_x.Value;
                    mparam.yAxisVal = (float)txChoiceMoveXOffSet_y.Value;
                    mparam.zAxisVal = (float)txChoiceMoveXOffSet_z.Value;
                    mparam.basezAxisVal = (float)txChoiceMaxZ_z.Value;
                    mparam.currentLengthOfTip = (float)txChoiceRealLength.Value;
                    mparam.xLengthOfGap = (float)txChoiceLengthOfGap.Value;
                    mparam.yLengthOfGap = (float)txChoiceWidthOfGap.Value;
                    mparam.latticeName = cbChoiceChoiceLattice.SelectedValue as string;
                    mparam.centerPointVal = cbChoiceChoiceLatticeRefPoint.SelectedValue as string;
                    mparam.enableSupersonic = ckUseUltrasonic.IsChecked == true;
                    mparam.choiceMode = ckUseUltrasonic.IsChecked == true ? 1 : 0;
                    TryExecute(s => pipettor.ChoiceMParam(mparam), "设置取枪头范围参数");
                }
            });
        }

        /// <summary>
        /// Sends the unload range for the selected arm and channels; unlike loading, no follow-up
        /// move is issued.
        /// </summary>
        private async void btnUnLoadTipsMove_Click(object sender, RoutedEventArgs e)
        {
            await Dispatcher.InvokeAsync(() =>
            {
                if (Equipment.DCVersion == 2)
                {
                    UnloadTipsMParamWH mparam = new UnloadTipsMParamWH();
                    mparam.armId = (int)cbTipChoiceArmIdWH.SelectedValue;
                    mparam.channelId = cbChoiceChannelWH.getSelectedValues().ToArray();
                    mparam.channelCount = cbChoiceChannelWH.SelectedValues.Count;
                    mparam.xAxisVal = (float)txUnloadTipsMoveOffSet_xWH.Value;
                    mparam.yAxisVal = (float)txUnloadTipsMoveOffSet_yWH.Value;
                    // As with loading, the WH variant sends two Z offsets from separate inputs.
                    mparam.zAxisVal = new float[] { (float)txUnloadTipsMoveOffSet_zWH.Value, (float)txUnloadTipsMoveOffSet_zWH_1.Value };
                    mparam.basezAxisVal = (float)txLoadTipsMaxZ_z.Value;
                    TryExecute(s => pipettor.UnloadTipsMParam(mparam), "设置弃枪头范围参数");
                }
                else
                {
                    // Mirrors the WH branch, using the plain controls and a single Z offset.
                    UnloadTipsMParam mparam = new UnloadTipsMParam();
                    mparam.armId = (int)cbTipChoiceArmId.SelectedValue;
                    mparam.channelId = cbChoiceChannel.getSelectedValues().ToArray();
                    mparam.channelCount = cbChoiceChannel.SelectedValues.Count;
                    mparam.xAxisVal = (float)txUnloadTipsMoveOffSet_x.Value;
                    mparam.yAxisVal = (float)txUnloadTipsMoveOffSet_y.Value;
                    mparam.zAxisVal = (float)txUnloadTipsMoveOffSet_z.Value;
                    mparam.basezAxisVal = (float)txLoadTipsMaxZ_z.Value;
                    TryExecute(s => pipettor.UnloadTipsMParam(mparam), "设置弃枪头范围参数");
                }
            });
        }
    }
}

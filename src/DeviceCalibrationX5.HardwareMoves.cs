/*
 * Handlers that drive the X5 calibration hardware. Most move buttons read a target from a text box
 * on the UI thread, then start a thread-pool task that calls MoveAbs on HXDevice.GetAxesAll() for
 * one axis. Some first set tip spacing with GetTipsAll().MoveSeparationDistance, and others follow
 * with a tip Z move. Values parsed before the task starts are captured by the local ThreadAction
 * closure, so the task itself reads no controls. Calibration start and hardware init end in three
 * homing invokes on HXDevice.EmDevice; init first connects over CAN while a Loading overlay is
 * shown. ReadConfig and HardwareInfoSave bind a property grid to device parameters and write them
 * as JSON to UIConfig\hardwareConfig.json.
 */
using DriverLibrary;
using DriverManager;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {

        private void ClearPlatform_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Passes strahxAxisPosit to MoveAbs as the target with position 100, and shows the
        /// driver's message in a dialog if it returns false; no text box is read.
        /// </summary>
        private void MoveOrigin_Click(object sender, RoutedEventArgs e)
        {
            // ThreadAction is a local async void function with no await inside, so once StartNew
            // hands it to a pool thread it runs straight through there. The click handler returns
            // at once and the UI stays responsive while the axis moves.
            async void ThreadAction()
            {
                string strMessage = "";
                // strMessage starts empty and is filled by MoveAbs through ref, so it carries
                // driver text only after a false return.
                if (!HXDevice.GetAxesAll().MoveAbs(strahxAxisPosit, 100, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void TBoxCobrex_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// The six ButtonMoveX handlers share one shape and differ only in axis: Xa to Xf drive
        /// EM01 to EM06 to the position typed in TBoxCobrex.
        /// </summary>
        private void ButtonMoveXa_Click(object sender, RoutedEventArgs e)
        {
            // Parsing happens here on the UI thread because WPF controls may only be read there.
            // float.TryParse follows the current culture, and text such as "" or "abc" makes the
            // handler return without starting a move. For "12.5" the captured position is 12.5f.
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                // The trailing 30000, true, 60 arguments are the same in every MoveAbs call in
                // this file; only the axis and the position change.
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM01, position, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMoveXb_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM02, position, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMoveXc_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM03, position, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMoveXd_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM04, position, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMoveXe_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM05, position, 30000, true, 60, ref strMessage))
                {
                    MessageBox.Show(strMessage);
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMoveXf_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                // Unlike the EM01 to EM05 handlers, a false return here ends the action without a
                // dialog, so strMessage is not shown.
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM06, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        /// <summary>
        /// This handler and the next three move EM16, EM17, EM18 and EM19 to the TBoxCobrex
        /// position. The if bodies are empty, so the MoveAbs result changes nothing afterwards.
        /// </summary>
        private void ButtonMove26IgShaft_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM16, position, 30000, true, 60, ref strMessage))
                {


                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMove27Tip_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM17, position, 30000, true, 60, ref strMessage))
                {

                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMove28IgStage_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM18, position, 30000, true, 60, ref strMessage))
                {

                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonMove29IgWash_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";
                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM19, position, 30000, true, 60, ref strMessage))
                {

                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        /// <summary>
        /// ButtonSetLoader and ButtonSetX_flag run the same two steps: a spacing call, then an EM08
        /// move to the typed position. EM08 moves only if MoveSeparationDistance returns true.
        /// </summary>
        private void ButtonSetLoader_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                // The array literal has three rows of ten, so thirty values are passed, all 10.
                // The 9 before it and the 100 after it go to the driver as they are.
                if (!HXDevice.GetTipsAll().MoveSeparationDistance(9,
                                new float[]
                                {
                                                10,10,10,10,10,10,10,10,10,10,
                                                10,10,10,10,10,10,10,10,10,10,
                                                10,10,10,10,10,10,10,10,10,10,
                                }, 100))
                {
                    return;
                }

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM08, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonSetX_flag_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex.Text, out float position))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetTipsAll().MoveSeparationDistance(9,
                                new float[]
                                {
                                                10,10,10,10,10,10,10,10,10,10,
                                                10,10,10,10,10,10,10,10,10,10,
                                                10,10,10,10,10,10,10,10,10,10,
                                }, 100))
                {
                    return;
                }

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM08, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        /// <summary>
        /// Same two steps as ButtonSetLoader but with no text input. The first row of the spacing
        /// array is 60, 76 and then eight 60s, and EM08 goes to the fixed position 290.
        /// </summary>
        private void ButtonSetF1_flag_Click(object sender, RoutedEventArgs e)
        {
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetTipsAll().MoveSeparationDistance(9,
                                new float[]
                                {
                                                60,76,60,60,60,60,60,60,60,60,
                                                10,10,10,10,10,10,10,10,10,10,
                                                10,10,10,10,10,10,10,10,10,10,
                                }, 100))
                {
                    return;
                }

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM08, 290, 30000, true, 60, ref strMessage))
                {

                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        /// <summary>
        /// The P1, P2 and P3 handlers move EM01, EM02 or EM03 to the TBoxCobrex2 position, then
        /// move the first tip's Z to the TBoxCobrex3 height.
        /// </summary>
        private void ButtonSetP1_flag_Click(object sender, RoutedEventArgs e)
        {
            // Both boxes must parse. Because || short-circuits, a bad position skips parsing the
            // height. The height must be a whole number: "40" passes, while "40.5" fails
            // int.TryParse and nothing moves.
            if (!float.TryParse(TBoxCobrex2.Text, out float position) || !int.TryParse(TBoxCobrex3.Text, out int height))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM01, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }

                // The Z move runs only after the axis move reports true, and targets the first
                // entry of HXDevice.AxisChoiceChannelS.TipsAll.
                if (!HXDevice.GetTipsAll().MoveAbsZ(HXDevice.AxisChoiceChannelS.TipsAll[0], height, 100))
                {
                    return;
                }

            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonSetP2_flag_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex2.Text, out float position) || !int.TryParse(TBoxCobrex3.Text, out int height))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM02, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }

                if (!HXDevice.GetTipsAll().MoveAbsZ(HXDevice.AxisChoiceChannelS.TipsAll[0], height, 100))
                {
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        private void ButtonSetP3_flag_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(TBoxCobrex2.Text, out float position) || !int.TryParse(TBoxCobrex3.Text, out int height))
            {
                return;
            }
            async void ThreadAction()
            {
                string strMessage = "";

                if (!HXDevice.GetAxesAll().MoveAbs(DriverLibrary.HXAxis.EM03, position, 30000, true, 60, ref strMessage))
                {

                    return;
                }

                if (!HXDevice.GetTipsAll().MoveAbsZ(HXDevice.AxisChoiceChannelS.TipsAll[0], height, 100))
                {
                    return;
                }
            }
            Task.Factory.StartNew(ThreadAction);
        }

        /// <summary>
        /// Runs a fixed calibration sequence: EM01 to EM06 to 85, tip spacing, one axis to 50, the
        /// first tip's Z to 100, then three homing invokes.
        /// </summary>
        private void ButtonStartCalibration_Click(object sender, RoutedEventArgs e)
        {
            async void ThreadAction()
            {
                string strMessage = "";

                // These six calls use the overload taking an axis name string and no message.
                // Their return values are not checked, so the sequence goes on to the spacing step
                // whatever they report.
                HXDevice.GetAxesAll().MoveAbs("EM01", 85, 30000, true, 60);
                HXDevice.GetAxesAll().MoveAbs("EM02", 85, 30000, true, 60);
                HXDevice.GetAxesAll().MoveAbs("EM03", 85, 30000, true, 60);
                HXDevice.GetAxesAll().MoveAbs("EM04", 85, 30000, true, 60);
                HXDevice.GetAxesAll().MoveAbs("EM05", 85, 30000, true, 60);
                HXDevice.GetAxesAll().MoveAbs("EM06", 85, 30000, true, 60);

                // The first argument is the full tip count (Count() - 0) and the array holds one
                // value fewer. With 8 tips, this passes 8 and an array of seven 9f values.
                bool fg = HXDevice.GetTipsAll().MoveSeparationDistance(HXDevice.GetTipsAll().TipsAll.Count() - 0, Enumerable.Repeat(9f, Enumerable.Count(HXDevice.GetTipsAll().TipsAll) - 1).ToArray(), 100);

                if (!fg)
                {
                    // On false, a fixed message is shown and the remaining moves and homing are
                    // skipped.
                    MessageBox.Show("设计间距");
                    return;
                }
                // Takes the second entry of AxisChoiceChannelS on GetAxesAll() and moves it to 50.
                // A false return here, or from the tip Z move below, also stops the sequence
                // before homing.
                if (!HXDevice.GetAxesAll().MoveAbs(HXDevice.GetAxesAll().AxisChoiceChannelS[1], 50, 30000, true, 60, ref strMessage))
                {
                    return;
                }
                if (!HXDevice.GetTipsAll().MoveAbsZ(HXDevice.GetTipsAll().TipsAll[0], 100, 100))
                {
                    return;
                }


                DriverLib.Engine.HxResult result = null;
                // Each of the three homing invokes passes MethodAction.Instance and a new
                // HomeMParam. They run back to back, and only when every earlier guarded step
                // returned true.
                result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
                result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
                result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
            }
            Task.Factory.StartNew(ThreadAction);
        }

        DataTable dt;
        private void ButtonAddNewTab_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Built once when the control is created. GetFullPath turns the base directory plus the
        /// relative part into a single absolute path.
        /// </summary>
        string Path_hard = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"UIConfig\hardwareConfig.json");
        /// <summary>
        /// If the file exists, the grid edits HXDevice.EmDevice itself and the file's contents are
        /// not read here. Otherwise a default DeviceParam is shown and written out at once, so the
        /// file exists the next time. File.WriteAllText does not create folders, so the UIConfig
        /// folder must already exist.
        /// </summary>
        public void ReadConfig()
        {
            if (File.Exists(Path_hard))
            {
                PropertyGrid1.SelectedObject = HXDevice.EmDevice;
            }
            else
            {
                PropertyGrid1.SelectedObject = new DriverLib.Engine.DeviceParam();
                File.WriteAllText(Path_hard, Newtonsoft.Json.JsonConvert.SerializeObject(PropertyGrid1.SelectedObject));
            }
        }
        /// <summary>
        /// Serializes whichever object the grid holds, the live EmDevice or the default
        /// DeviceParam, and overwrites the whole file.
        /// </summary>
        private void HardwareInfoSave_Click(object sender, RoutedEventArgs e)
        {
            File.WriteAllText(Path_hard, Newtonsoft.Json.JsonConvert.SerializeObject(PropertyGrid1.SelectedObject));
        }

        private void HardInit_Click(object sender, RoutedEventArgs e)
        {
            // Connects over CAN, homes three times if the connection succeeds, and keeps the
            // Loading overlay visible for the whole run.
            async void ThreadAction()
            {
                // Loading is a WPF control, so the pool thread sets its Visibility through
                // Dispatcher.Invoke. Every exit path below hides it again.
                Dispatcher.Invoke(() => Loading.Visibility = Visibility.Visible);
                DriverLib.Engine.HxResult result = null;
                // EmDevice is cast to DeviceParam to reach ConnectCAN, and the returned object is
                // cast to HxResult. Rt on that result decides whether homing runs.
                result = (DriverLib.Engine.HxResult)((DriverLib.Engine.DeviceParam)HXDevice.EmDevice).ConnectCAN();
                if (result.Rt)
                {
                    // Each call reassigns result, so the check below sees the Rt and Message of
                    // the third homing call.
                    result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
                    result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
                    result = HXDevice.EmDevice.Invoke(DriverLib.Engine.MethodAction.Instance, new DriverLib.Engine.HomeMParam());
                    if (!result.Rt)
                    {
                        Dispatcher.Invoke(() => Loading.Visibility = Visibility.Hidden);
                        MessageBox.Show(result.Message);
                        return;
                    }
                }
                else
                {
                    // The overlay is hidden before MessageBox.Show blocks, so it is not left over
                    // the view while the connection error is on screen.
                    Dispatcher.Invoke(() => Loading.Visibility = Visibility.Hidden);
                    MessageBox.Show(result.Message);
                    return;
                }
                // The success path hides the overlay without showing any message.
                Dispatcher.Invoke(() => Loading.Visibility = Visibility.Hidden);

            }
            Task.Factory.StartNew(ThreadAction);
        }
    }
}

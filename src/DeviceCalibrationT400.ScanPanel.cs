/*
 * Handlers for the T400 calibration panel that turn the current selections and stored coordinates
 * (rkk, rkz, rle) into driver parameter objects and pass them to pHI.Calibration on a background
 * task, then report the result with a localized message box. The Loaded handlers fill the shared
 * zAxisVal and channelId arrays that the Click handlers read later, so a Loaded handler must run
 * before its Click handler. When ric is set, the Loaded handlers pick a random channel-count entry
 * and use fixed eight-entry arrays. The unload click runs two calibrations in sequence: unload,
 * then a choice step after the pulse position is refreshed.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Does nothing unless ric is true. The arm id and channel count are looked up by the
        /// selected combo indices, so both combos need a selection.
        /// </summary>
        private async void LoadTipsMParam_Click(object sender, RoutedEventArgs e)
        {
            if (ric)
            {
                LoadTipsMParamWH paramWH = new LoadTipsMParamWH
                {
                    armId = rjT[hvR.SelectedIndex],
                    channelCount = rjs[rjz.SelectedIndex],
                    xAxisVal = Convert.ToSingle(rkk),
                    yAxisVal = Convert.ToSingle(rkz),
                    zAxisVal = zAxisVal,
                    channelId = channelId,
                    basezAxisVal = Convert.ToSingle(rle),
                    loadModel = rjR.SelectedIndex
                };
                // Calibration runs off the UI thread. The modal MessageBox.Show blocks inside the
                // task, so the await finishes only after the box is closed.
                await Task.Factory.StartNew(() =>
                {
                    var ret = pHI.Calibration(paramWH);
                    if (ret == DError.E_SUCCESS)
                    {
                        MessageBox.Show(MultiLanguage.Get("Device_T400_LoadTips_ScanSuccess"));
                    }
                    else
                    {
                        MessageBox.Show(MultiLanguage.Get("Device_T400_LoadTips_ScanFailed") + ": " + ret.ToString());
                    }
                });
            }

        }

        private void LoadTipsMParam_Loaded(object sender, RoutedEventArgs e)
        {
            if (ric)
            {
                Random random = new Random();
                // Next(0, Count) returns 0 to Count-1, so with three entries the index is 0, 1 or
                // 2. rjs must not be empty.
                rjz.SelectedIndex = random.Next(0,rjs.Count);
                int count = rjs[rjz.SelectedIndex];
                // The arrays always have eight entries, whatever count the random index selects.
                // Channel ids alternate 1 and 0.
                zAxisVal = new float[8] { 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f };
                channelId = new int[8] { 1, 0, 1, 0, 1, 0, 1, 0 };
            }
        }

        public LoadTipsMParamWH paramValues { get; set; }
        /// <summary>
        /// Unlike the load handler, this runs whether or not ric is set. Both parameter objects are
        /// built before either calibration, so they read the same rkk, rkz and rle values. The
        /// choice object uses rle as its zAxisVal and 0 as its base.
        /// </summary>
        private async void UnloadTipsMParam_Click(object sender, RoutedEventArgs e)
        {
            var param = new UnloadTipsMParamWH
            {
                armId = unloadArmIds[Convert.ToInt32(jS1rLo7qOq106uqD0iHz.SelectedIndex)],
                channelCount = rjs[rlq.SelectedIndex],
                xAxisVal = Convert.ToSingle(rkk),
                yAxisVal = Convert.ToSingle(rkz),
                zAxisVal = zAxisVal,
                channelId = channelId,
                basezAxisVal = Convert.ToSingle(rle),
            };
            ChoiceMParamWH choiceMParam = new ChoiceMParamWH
            {
                armId = unloadArmIds[Convert.ToInt32(jS1rLo7qOq106uqD0iHz.SelectedIndex)],
                channelId = channelId[0],
                xAxisVal = Convert.ToSingle(rkk),
                yAxisVal = Convert.ToSingle(rkz),
                zAxisVal = Convert.ToSingle(rle),
                basezAxisVal = 0,
                currentLengthOfTip = Convert.ToSingle(rnV.TipLength),
                latticeName = Convert.ToString(riW),
                centerPointVal = Convert.ToString(rs6),
                enableSupersonic = false,
                choiceMode = ric ? 7 : 0,
                choiceAfterDelay = 0,
            };
            await Task.Factory.StartNew(() =>
            {
                var ret = pHI.Calibration(param);
                if (ret == DError.E_SUCCESS)
                {
                    MessageBox.Show(MultiLanguage.Get("Common_OperateSuccess"));
                }
                else
                {
                    MessageBox.Show(MultiLanguage.Get("Common_OperateFailed"));
                }
            });

            // This second task starts after the first has finished, whether the unload succeeded
            // or failed.
            await Task.Factory.StartNew(() =>
            {
                // The step is Dis divided by PulseYCountPerMM; the cast to double applies only
                // after that division. Both x and y use the Y pulse count. For rsk = 19, x gains 2
                // steps (19 / 8) and y loses step × rll × 4 (1 + 19 % 8).
                double x = Convert.ToDouble(rkk) + (double)(pHI.mDevInfoEngine.TipLayout.SpotsXCountAndDist.Dis / pHI.mDevInfoEngine.PulseYCountPerMM) * (Convert.ToInt32(rnV.rsk / 8));
                double y = Convert.ToDouble(rkz) - (double)(pHI.mDevInfoEngine.TipLayout.SpotsXCountAndDist.Dis / pHI.mDevInfoEngine.PulseYCountPerMM) * rnV.rll * (1 + Convert.ToInt32(rnV.rsk % 8));
                rnV.RefreshPulse(x, y, pHI.mDevInfoEngine.PulseXCountPerMM, pHI.mDevInfoEngine.PulseYCountPerMM);
                // choiceMParam was built before RefreshPulse, so its own x and y fields still hold
                // the original rkk and rkz.
                var ret = pHI.Calibration(choiceMParam);
                if (ret == DError.E_SUCCESS)
                {
                    MessageBox.Show(MultiLanguage.Get("Common_OperateSuccess"));
                }
                else
                {
                    MessageBox.Show(MultiLanguage.Get("Common_OperateFailed"));
                }
            });

        }

        private void UnloadTipsMParam_Loaded(object sender, RoutedEventArgs e)
        {
            if (ric)
            {
                Random random = new Random();
                rlq.SelectedIndex = random.Next(0, rjs.Count);
                int count = rjs[rlq.SelectedIndex];
                zAxisVal = new float[8] { 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f, 61.2f };
                channelId = new int[8] { 1, 0, 1, 0, 1, 0, 1, 0 };
            }
            else
            {
                // Sizes both arrays to the selected channel count, with every entry 0. This needs
                // an item selected in rlq.
                int count = rjs[rlq.SelectedIndex];
                zAxisVal = new float[count];
                channelId = new int[count];
                zAxisVal.Initialize();
                channelId.Initialize();
            }
        }

        /// <summary>
        /// Stops with a prompt when no lattice (riW) is chosen. Either branch runs its calibration
        /// on a background task.
        /// </summary>
        private async void ChoiceMParam_Click(object sender, RoutedEventArgs e)
        {
            if (riW == null)
            {
                MessageBox.Show(MultiLanguage.Get("Device_T400_LoadTips_Select_Latitude"));
                return;
            }
            // .Value throws if the checkbox is in the indeterminate (null) state.
            if (rN7.IsChecked.Value)
            {
                // Reads the rpm grid by fixed cells. Row 0 holds the type and centre X/Y, row 1
                // the divide counts, and rows 3 and 4 the distances. Row 5 holds JSON float
                // arrays, and a null cell gives a null array.
                var ultrasonicParam = new UltrasonicMParam
                {
                    latticeName = Convert.ToString(riW),
                    ultrasonicObjectType = Convert.ToInt32(rpm[0, 0]),
                    objectCenterXVal = Convert.ToSingle(rpm[0, 1]),
                    objectCenterYVal = Convert.ToSingle(rpm[0, 2]),

                    objectDivideRowCount = Convert.ToInt32(rpm[1, 1]),
                    objectDivideColumnCount = Convert.ToInt32(rpm[1, 2]),

                    objectDividePointA1ToA2Val = Convert.ToSingle(rpm[3, 1]),
                    objectDividePointA1ToB1Val = Convert.ToSingle(rpm[3, 2]),
                    objectDividePointA1ToLongVal = Convert.ToSingle(rpm[4, 1]),
                    objectDividePointA1ToWideVal = Convert.ToSingle(rpm[4, 2]),

                    objectDividePointXVal = rpm[5, 1] == null ? null : JsonConvert.DeserializeObject<float[]>(Convert.ToString(rpm[5, 1])),
                    objectDividePointYVal = rpm[5, 2] == null ? null : JsonConvert.DeserializeObject<float[]>(Convert.ToString(rpm[5, 2])),
                };

                // The returned code is discarded, and no message is shown in this branch.
                await Task.Run(() => pHI.Calibration(ultrasonicParam));
            }
            else
            {
                // This branch reads channelId[0] and zAxisVal[0], so the arrays must have at least
                // one entry. Tip length and both gaps are fixed constants.
                var param = new ChoiceMParamWH
                {
                    armId = rjT[hvR.SelectedIndex],
                    channelId = channelId[0],
                    xAxisVal = Convert.ToSingle(rkk),
                    yAxisVal = Convert.ToSingle(rkz),
                    zAxisVal = zAxisVal[0],
                    basezAxisVal = Convert.ToSingle(rle),
                    currentLengthOfTip = 61f,
                    xLengthOfGap = Convert.ToSingle(3.13858),
                    yLengthOfGap = Convert.ToSingle(2.251125),
                    latticeName = Convert.ToString(riW),
                    centerPointVal = Convert.ToString(rN6),
                    enableSupersonic = rN7.IsChecked.Value,
                    choiceMode = ric ? 7 : hQ0.SelectedIndex,
                    choiceAfterDelay = 0,
                };
                await Task.Factory.StartNew(() =>
                {
                    var ret = pHI.Calibration(param);
                    if (ret == DError.E_SUCCESS)
                    {

                        // Dispatcher.Invoke shows the box on the UI thread and blocks the worker
                        // until the box is closed.
                        Dispatcher.Invoke(() => MessageBox.Show(MultiLanguage.Get("Common_OperateSuccess")));
                    }
                    else
                    {
                        Dispatcher.Invoke(() => MessageBox.Show(MultiLanguage.Get("Common_OperateFailed")));
                    }

                });

            }
        }
    }
}

/*
 * Runs a calibration start request for the device picked in a separate device list. It reads the X
 * and Y range boxes, checks that each range splits into equal steps, and asks GenCalibration to
 * build the point set before any device-specific step. It then walks the operator through
 * confirmation prompts and copies settings such as the start well, the axis letter and the
 * transport grip values into the shared fm object. Only when the auto-calibration radio is checked
 * does it await the ExecAutoCalibration routine that matches the device name, which is compared
 * against fixed strings plus a substring test for names containing "motrix". Any exception from
 * parsing or from an awaited routine ends in a single message box.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// Async void click handler, so every failure it can raise is caught at the bottom and
        /// nothing escapes the handler. Steps run strictly top to bottom, and each failed check
        /// shows a message and returns, so later steps never see the rejected input.
        /// </summary>
        private async void CalibrationStartBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Range values start at zero, so a box that is missing from its panel leaves its
                // value at zero instead of failing.
                float xMin = 0;
                float xMax = 0;
                float xCount = 0;

                float yMin = 0;
                float yMax = 0;
                float yCount = 0;

                // Scans the X panel's children and picks TextBoxes by their Name. float.Parse
                // throws on empty or non-numeric text, which jumps straight to the catch at the
                // end.
                foreach (var item in XPointValue.Children)
                {
                    if (item is TextBox)
                    {
                        if (((TextBox)item).Name == "XMin")
                        {
                            xMin = float.Parse(((TextBox)item).Text);
                        }
                        if (((TextBox)item).Name == "XMax")
                        {
                            xMax = float.Parse(((TextBox)item).Text);
                        }
                        if (((TextBox)item).Name == "XCount")
                        {
                            xCount = float.Parse(((TextBox)item).Text);
                        }
                    }
                }

                // Same scan for the Y panel, matching the YMin, YMax and YCount boxes.
                foreach (var item in YPointValue.Children)
                {
                    if (item is TextBox)
                    {
                        if (((TextBox)item).Name == "YMin")
                        {
                            yMin = float.Parse(((TextBox)item).Text);
                        }
                        if (((TextBox)item).Name == "YMax")
                        {
                            yMax = float.Parse(((TextBox)item).Text);
                        }
                        if (((TextBox)item).Name == "YCount")
                        {
                            yCount = float.Parse(((TextBox)item).Text);
                        }
                    }
                }

                // A reversed range is rejected. Equal min and max passes this test, and 0 % (count
                // - 1) is 0, so a zero-width range also passes the step check.
                if (xMax - xMin < 0)
                {
                    MessageBox.Show("请按实际情况修改 XMin 与 XMax 值");
                    return;
                }
                else
                {
                    // The span must split into whole equal steps. With XMin 0, XMax 100 and XCount
                    // 5, 100 % 4 is 0 and passes (steps of 25), while XCount 4 gives 100 % 3 = 1
                    // and is rejected. XCount 1 makes the divisor 0; the float remainder is then
                    // NaN, NaN != 0 is true, so it is rejected too.
                    if (((xMax - xMin) % (xCount - 1)) != 0)
                    {
                        MessageBox.Show("XCount 值无法设计当前间距点数");
                        return;
                    }
                }

                // The Y range gets the same two checks as X.
                if (yMax - yMin < 0)
                {
                    MessageBox.Show("请按实际情况修改 YMin 与 YMax 值");
                    return;
                }
                else
                {
                    if (((yMax - yMin) % (yCount - 1)) != 0)
                    {
                        MessageBox.Show("YCount 值无法设计当前间距点数");
                        return;
                    }
                }

                // The float counts are cast to int, dropping any fraction. The point set is built
                // here, before the device name has been read.
                GenCalibration(xMin, xMax, (int)xCount, yMin, yMax, (int)yCount);

                // Reads the device name chosen in the DeviceList control. If DeviceList is not
                // that type, the as cast yields null and the member access throws into the catch.
                SelecDeviceName = (DeviceList as UIView.DeviceList).SelecDeviceName;
                if (SelecDeviceName == null)
                {
                    MessageBox.Show("请先选择设备");
                    return;
                }

                // StartButton needs the operator to acknowledge a manual reset, followed by a
                // whole-number start well that is stored in fm.group.
                if (SelecDeviceName == "StartButton")
                {
                    bool GripperReset = false;
                    // The prompt is shown again and again until the message box returns OK.
                    while (!GripperReset)
                    {
                        if (MessageBoxResult.OK == MessageBox.Show("裁切器已经移动到安全位置 ，请手动复位"))
                        {
                            GripperReset = true;
                        }
                        else
                        {
                            GripperReset = false;
                        }
                    }

                    // Text such as 3.5 or an empty box fails TryParse and stops the handler before
                    // fm.group changes.
                    if (int.TryParse(this.CalibrationStartWellTB.Text, out int well))
                    {
                        this.fm.group = well;
                    }
                    else
                    {
                        MessageBox.Show("请输入正确的点位");
                        return;
                    }
                }

                // The Yes/No prompt loop runs as a separate task via Task.Factory.StartNew. The
                // await resumes the handler in its original context once the operator answers Yes.
                if (SelecDeviceName == "BeginButton")
                {
                    await Task.Factory.StartNew(() =>
                    {
                        // Each No answer waits 500 ms and then asks again; only Yes ends the loop.
                        while (MessageBoxResult.Yes != MessageBox.Show("请使用夹爪取358号枪头，完成后点击 Yes 取消点击 No", "", MessageBoxButton.YesNo))
                        {
                            Task.Delay(500).Wait();
                            continue;
                        }
                    });
                }

                // Because of the Contains test, every device whose name includes motrix also gets
                // this prompt, not just the three FB devices.
                if (SelecDeviceName == "FBrotateButton" || SelecDeviceName == "FBpress" || SelecDeviceName == "FBgetwaste" || SelecDeviceName.Contains("motrix"))
                {
                    await Task.Factory.StartNew(() =>
                    {
                        // Repeats the confirmation until the operator answers Yes.
                        while (MessageBoxResult.Yes != MessageBox.Show("请确定夹爪内没有枪头或废料", "", MessageBoxButton.YesNo))
                        {
                            Task.Delay(500);
                            continue;
                        }
                    });
                }

                // Any motrix device needs a selected axis. This guard is what lets the later
                // motrix branch read axis.Name without a null check.
                if (SelecDeviceName.Contains("motrix"))
                {
                    if (this.axis is null)
                    {
                        MessageBox.Show("please choice axis");
                        return;
                    }
                }

                // Only the exact name motrix maps the grab axis enum text to a letter:
                // FrontBackMover gives S, LeftRightMover gives T, and anything else gives the
                // string NULL. When axisSet is null, fm.axisName keeps whatever it already held.
                if (SelecDeviceName == "motrix")
                {
                    if (this.axisSet != null)
                    {
                        this.fm.axisName = (this.axisSet.AxisGrabFB.ToString() == "FrontBackMover") ? "S" 
                                          : ((this.axisSet.AxisGrabFB.ToString() == "LeftRightMover") ? "T" : "NULL");
                    }
                }

                // Every transport value comes from text boxes in the two child controls. One
                // unparsable box throws before fm.transParam is replaced, so the earlier value
                // stays in place.
                if (SelecDeviceName == "TransportControlX280")
                {
                    GripTransportMParam TransportParam = new GripTransportMParam
                    {
                        gripState = 0,
                        xAxisVal = float.Parse(XYZ_X9device.xvalue.Text),
                        yAxisVal = float.Parse(XYZ_X9device.yvalue.Text),
                        zAxisVal = float.Parse(XYZ_X9device.zvalue.Text),
                        basezAxisVal = float.Parse(XYZ_X9device.zvalue_base.Text),
                        angleVal = float.Parse(ATMve_axis.AngleValue.Text),
                        squeezeVal = float.Parse(ATMve_axis.SqueezeValue.Text),
                        spreadVal = float.Parse(ATMve_axis.SpreadValue.Text),
                        gripSpeed = float.Parse(ATMve_axis.GripSpeed.Text),

                    };


                    this.fm.transParam = TransportParam;
                }

               
                // IsChecked is nullable, and a null state counts as unchecked. Without the radio
                // checked, the handler ends here after only the setup above.
                if (this.AutoCalibration_R.IsChecked ?? false)
                {
                    // Each device branch below follows the same pattern: await its routine, then
                    // show a named error and return if the routine did not run to completion.
                    if (SelecDeviceName == "ALUX3L")
                    {
                        // The returned task is awaited before its status is read; a faulted task
                        // throws at the await and ends in the catch below.
                        var task = ExecAutoCalibrationSwitchX3L();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("ALuX3L Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "ALUX9S")
                    {
                        var task = ExecAutoCalibrationSwitchX9S();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("ALuX9S Exec Auto Calibration error");
                            return;
                        }
                    }

                    // The StartButton routine runs only after fm.group has been set from the start
                    // well box above.
                    if (SelecDeviceName == "StartButton")
                    {
                        var task = ExecAutoCalibrationStart();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("StartButton Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "BeginButton")
                    {
                        var task = ExecAutoCalibrationBegin();
                        await task;
                        // This check uses only the task status. A faulted task never reaches it,
                        // because it throws at the await above.
                        if (task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("BeginButton Exec Auto Calibration error");
                            return;
                        }
                    }

                    // The FB routines run only after the operator has confirmed that the gripper
                    // is empty.
                    if (SelecDeviceName == "FBrotateButton")

                    {
                        var task = ExecAutoCalibrationFBrotate();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("FBrotateButton Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "FBpress")
                    {
                        var task = ExecAutoCalibrationFBPress();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("FBpress Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "FBgetwaste")
                    {
                        var task = ExecAutoCalibrationFBGetWaste();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("FBgetwaste Exec Auto Calibration error");
                            return;
                        }
                    }

                    // fm.transParam is filled only for TransportControlX280, so in this call this
                    // branch runs without that step.
                    if (SelecDeviceName == "TransportControlX9")
                    {
                        var task = ExecAutoCalibrationTransportControlX9();
                        await task;

                        if (task.IsFaulted || task.Status != TaskStatus.RanToCompletion)
                        {
                            MessageBox.Show("TransportControlX9 Exec Auto Calibration error");
                            return;
                        }
                    }

                    // On success, builds a three-channel load-tips parameter set. A faulted
                    // routine never reaches the else, because it throws at the await into the
                    // catch.
                    if (SelecDeviceName == "LoadTipsWH")
                    {
                        var task = ExecAutoCalibrationLoadTipsWH();
                        await task;

                        if (!task.IsFaulted && task.Status == TaskStatus.RanToCompletion)
                        {
                            LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                            loadTipsParam.armId = 0;
                            loadTipsParam.channelCount = 3;
                            loadTipsParam.xAxisVal = LoadTipsMParamWH_x;
                            loadTipsParam.yAxisVal = LoadTipsMParamWH_y;
                            // A new float array holds zeros, so every channel's Z starts at 0. Its
                            // length follows channelCount, which is 3 here and matches the three
                            // channel ids below.
                            loadTipsParam.zAxisVal = new float[loadTipsParam.channelCount];
                            loadTipsParam.channelId = new[] { 359, 360, 361 };
                            loadTipsParam.basezAxisVal = 200.0f;
                            loadTipsParam.loadModel = 0;
                        }
                        else
                        {
                            MessageBox.Show("LoadTipsWH Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "ChoicHotWellWH")
                    {
                        var task = ExecAutoCalibrationChoicHotWellWH();
                        await task;

                        if (!task.IsFaulted && task.Status == TaskStatus.RanToCompletion)
                        {
                            // The hot-well choice takes X, Y and Z from the HX2pt point and uses a
                            // base Z of zero.
                            ChoiceMParamWH choiceParam = new ChoiceMParamWH
                            {
                                armId = 0,
                                channelId = 0,
                                xAxisVal = HX2pt.X,
                                yAxisVal = HX2pt.Y,
                                zAxisVal = HX2pt.Z,
                                basezAxisVal = 0.0f,
                            };
                        }
                        else
                        {
                            MessageBox.Show("ChoicHotWellWH Exec Auto Calibration error");
                            return;
                        }
                    }

                    if (SelecDeviceName == "AspirateWH")
                    {
                        // This branch has no status check. A faulted routine throws at the await
                        // into the catch, and any other outcome goes on to build the aspirate
                        // settings.
                        var task = ExecAutoCalibrationAspirateeWH();
                        await task;

                        AspirateMParamWH aspirateParam = new AspirateMParamWH();
                        aspirateParam.armId = 0;
                        // The channel count is the selector value cast to int. The Z, channel id
                        // and pAxisVal arrays all take that length, and a negative count makes
                        // array creation throw an OverflowException that the catch handles.
                        aspirateParam.channelCount = (int)idSelect.Value;
                        aspirateParam.xAxisVal = 0;
                        aspirateParam.yAxisVal = 0;
                        aspirateParam.zAxisVal = new float[aspirateParam.channelCount];
                        aspirateParam.channelId = new int[aspirateParam.channelCount];
                        aspirateParam.basezAxisVal = 200.0f;
                        aspirateParam.aspirateSpeed = 1000f;
                        aspirateParam.aspirateAcceleration = 5791.9287f;
                        aspirateParam.aspirateDeceleration = 5791.9287f;


                        aspirateParam.isBeforeAir = false;
                        aspirateParam.beforeAirpAxisVal = 0;
                        aspirateParam.beforeAirDelay = 0;
                        aspirateParam.isAfterAir = false;
                        aspirateParam.afterAirpAxisVal = 80;
                        aspirateParam.afterAirDelay = 0;


                        aspirateParam.isSurvey = false;
                        aspirateParam.aspirateEnterSpeed = 0;
                        aspirateParam.aspirateOutSpeed = 600;
                        aspirateParam.isMix = false;
                        aspirateParam.mixCount = 0;
                        aspirateParam.mixvolume = 0;
                        aspirateParam.mixzAxisVal = 0;
                        aspirateParam.pAxisVal = new float[(int)idSelect.Value];
                        aspirateParam.isIncLiquidBefore = false;
                        aspirateParam.IncLiquidBeforepAxisVal = 0;
                        aspirateParam.isIncLiquidAfter = false;
                        aspirateParam.IncLiquidAfterpAxisVal = 0;
                        aspirateParam.aspirateDelay = 0;
                        aspirateParam.isKnockWall = false;
                        aspirateParam.knockDirection = 0;
                        aspirateParam.knockWellzAxisVal = 0;
                        aspirateParam.knockWellxOryAxisVal = 5;
                        aspirateParam.knockSpeed = 30;
                        aspirateParam.knockWallDelay = 0;
                    }

                    if (SelecDeviceName == "UnloadTipsWH")
                    {
                        var task = ExecAutoCalibrationUnloadTipsWH();
                        await task;

                        // Same shape as LoadTipsWH: on success, a three-channel unload set is
                        // built from the UnloadTipsMParamWHX and UnloadTipsMParamWHY fields, with
                        // every Z value at zero.
                        if (!task.IsFaulted && task.Status == TaskStatus.RanToCompletion)
                        {
                            UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
                            unloadTipsParam.armId = 0;
                            unloadTipsParam.channelCount = 3;
                            unloadTipsParam.xAxisVal = UnloadTipsMParamWHX;
                            unloadTipsParam.yAxisVal = UnloadTipsMParamWHY;
                            unloadTipsParam.zAxisVal = new float[unloadTipsParam.channelCount];
                        }
                        else
                        {
                            MessageBox.Show("UnloadTipsWH Exec Auto Calibration error");
                            return;
                        }
                    }

                    // The axis name is upper-cased before comparing, so x, Y or tipaxis all match.
                    if (SelecDeviceName.Contains("motrix"))
                    {
                        if (this.axis.Name.ToUpper() == "X" || axis.Name.ToUpper() == "Y" || axis.Name.ToUpper() == "Z")
                        {
                            // GenCalibration runs again with the same validated inputs. The points
                            // are then read from the Calibration property and passed, together
                            // with the axis name, to the motrix routine.
                            GenCalibration(xMin, xMax, (int)xCount, yMin, yMax, (int)yCount);
                            float[] points = this.Calibration;
                            await ExecAutoCalibrationMotrix(axis.Name, points);
                        }
                        else if (axis.Name.ToUpper() == "TIPAXIS")
                        {
                            // The tip axis routine receives only the axis name and no generated
                            // points.
                            await ExecAutoCalibrationMotrixTipAxis(axis.Name);
                        }
                        else
                        {
                            MessageBox.Show($"请选择有效的 Axis 名字");
                            return;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Catches parse errors, failed casts and exceptions rethrown by awaited routines,
                // and shows only the exception message; nothing is retried.
                MessageBox.Show($"The CalibrationStartBtn occur exception: {ex.Message}");
            }
        }
    }
}

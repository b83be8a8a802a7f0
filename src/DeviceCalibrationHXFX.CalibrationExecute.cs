/*
 * Runs one of ten single device actions, chosen by a step number, and reports the outcome in a
 * modal dialog. Calibration_Execute maps each step to a fixed device number and to a device method
 * of this partial class. It runs that call on a thread pool thread, awaits it, and then shows a
 * message on the UI side. Steps 1 to 4 use device 19 and steps 5 to 10 use device 18. Nine steps
 * read the outcome from an HxResult, while step 6 reads an integer code and an out flag instead.
 */
using DriverLib.Engine;
using DriverManager;
using System;
using System.CodeDom;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 设备校准
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Because the method is async void, callers cannot await it or see when the dialog closes.
        /// It returns to its caller at the first await, and the rest of the chosen case runs later
        /// as a continuation.
        /// </summary>
        public async void Calibration_Execute(int step)
        {

            // A step outside 1 to 10 matches no case, so the method does nothing and shows no
            // dialog. Each case sits in its own braces, which lets every block reuse the local
            // names deviceNo and result.
            switch (step)
            {
                case 1:
                    {
                        int deviceNo = 19;
                        // The local gets a value before the lambda so the compiler accepts reading
                        // it after the await. The lambda then replaces it with the object that the
                        // device call returns.
                        HxResult result = new HxResult();
                        // Task.Run moves the blocking device call off the UI thread so the control
                        // stays responsive. No ConfigureAwait is used, so the continuation resumes
                        // on the captured WPF context and the dialog is raised from the UI thread.
                        await Task.Run(() => { result = ExtractPos(deviceNo); });
                        // Only OK, TimeOut and NG produce a dialog; any other ResultType value
                        // passes every branch and the step ends silently. The OK and TimeOut texts
                        // say the action succeeded or timed out. All three branches pass
                        // Strings.ERROR as the dialog caption.
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            // For NG, the message is Strings.Error followed by a CRLF and then the
                            // AlarmInfo carried in the result, so the alarm text appears on its
                            // own line below the generic error.
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 2:
                    {
                        // Steps 2, 3, 4, 5, 7, 8, 9 and 10 follow step 1's pattern and differ only
                        // in the device method called and the device number passed to it.
                        int deviceNo = 19;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ExtractorOn(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 3:
                    {
                        int deviceNo = 19;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ExtractorVaccumOn(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 4:
                    {
                        int deviceNo = 19;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ExtractorVaccumOff(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 5:
                    {
                        // From this step on the device number is 18 instead of 19, and it is
                        // passed unchanged to the device method.
                        int deviceNo = 18;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ChuckVacuumOn(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 6:
                    {
                        int deviceNo = 18;
                        // Both locals need initial values because only the lambda writes them, and
                        // the compiler cannot prove the lambda has run before they are read after
                        // the await.
                        int errorCode = 0;
                        bool isOn = false;
                        // Unlike the other steps, this call returns an integer code and reports an
                        // on or off state through the out argument, which writes into the captured
                        // isOn local on the worker thread.
                        await Task.Run(() => { errorCode = ExtractorPosHX(deviceNo, out isOn); });
                        // Zero counts as success, and any other code, positive or negative, goes
                        // to the error dialog. For example, a return of 0 with isOn true shows
                        // "执行成功!ON" plus a line break. A return of 3 shows Strings.Error and a
                        // line break and never reads isOn.
                        if (errorCode == 0)
                        {
                            MessageBox_HX.ShowDialog("执行成功!" + (isOn ? "ON" : "OFF") + "\r\n", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else
                        {
                            // The failure message here carries no detail, since this call supplies
                            // no alarm text, only the code, which is not shown.
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 7:
                    {
                        int deviceNo = 18;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ChuckMoveTo0(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 8:
                    {
                        int deviceNo = 18;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ChuckVacuumOff(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 9:
                    {
                        int deviceNo = 18;
                        HxResult result = new HxResult();
                        await Task.Run(() => { result = ExtractorMoveTo(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
                case 10:
                    {
                        int deviceNo = 18;
                        HxResult result = new HxResult();
                        // Step 10 is the highest handled step, so any larger value reaches no
                        // case.
                        await Task.Run(() => { result = ChuckMoveTolLoadUnload(deviceNo); });
                        if (result.Result == ResultType.OK)
                        {
                            MessageBox_HX.ShowDialog("执行成功!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.TimeOut)
                        {
                            MessageBox_HX.ShowDialog("执行超时!", Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        else if (result.Result == ResultType.NG)
                        {
                            MessageBox_HX.ShowDialog(Strings.Error + "\r\n" + result.AlarmInfo, Strings.ERROR, EMessageBoxButton_HX.OK);
                        }
                        break;
                    }
            }
        }
    }
}

/*
 * Runs a three-round tip test on the device in the background and reports the outcome in a dialog.
 * Each round measures distance, loads a tip at column 1, calls Choice at column 0, unloads the tip
 * at column 1, then calls Choice with no column set. The first step that does not return Success
 * ends the whole test, and its result picks the message.
 */
using DriverLib.Engine;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        private async void TestContinuousTips_OnClick(object sender, RoutedEventArgs e)
        {
            // Declared outside the task so the delegate writes each step's result here and the
            // code after the await reads the last one: the first non-Success result, or the final
            // Success.
            HxResult hxResult = new HxResult();
            // Runs the blocking device calls on a thread-pool thread so the UI stays responsive;
            // after the await, execution returns to the UI thread for the dialog.
            await Task.Factory.StartNew(delegate
            {
                // Three full cycles; each step must succeed before the next one starts.
                for (int i = 0; i < 3; i++)
                {
                    hxResult = MethodAction.Instance.DistanceMeasure(new UltrasonicMParam
                    {
                        MachineCode = MachineCodeCur,
                        ModuleCode = "JZC_02"
                    });
                    if (hxResult.Result != ResultType.Success)
                    {
                        // Leaves the whole delegate, not just this round, so no later rounds run.
                        return;
                    }
                    hxResult = MethodAction.Instance.LoadTip(new LoadTipsMParamWH
                    {
                        MachineCode = MachineCodeCur,
                        ModuleCode = "JZC_02",
                        ColumnIndex = 1
                    });
                    if (hxResult.Result != ResultType.Success)
                    {
                        return;
                    }
                    hxResult = MethodAction.Instance.Choice(new ChoiceMParamWH
                    {
                        MachineCode = MachineCodeCur,
                        ColumnIndex = 0
                    });
                    if (hxResult.Result != ResultType.Success)
                    {
                        return;
                    }
                    hxResult = MethodAction.Instance.UnloadTip(new UnloadTipsMParamWH
                    {
                        MachineCode = MachineCodeCur,
                        ModuleCode = "JZC_02",
                        ColumnIndex = 1
                    });
                    if (hxResult.Result != ResultType.Success)
                    {
                        return;
                    }
                    hxResult = MethodAction.Instance.Choice(new ChoiceMParamWH
                    {
                        MachineCode = MachineCodeCur
                    });
                    if (hxResult.Result != ResultType.Success)
                    {
                        return;
                    }
                }
            });
            // Any result other than Stop, Success or Alarm shows no dialog.
            if (hxResult.Result == ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("测试停止!", "连续羚角三次,提示信息", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("测试通过!", "连续羚角三次,提示信息", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Alarm)
            {
                MessageBox_HX.ShowDialog("测试失败,报警：" + hxResult.AlarmInfo, "连续羚角三次,提示信息", EMessageBoxButton_HX.OK);
            }
        }
    }
}

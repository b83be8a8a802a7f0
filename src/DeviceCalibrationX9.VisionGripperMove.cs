/*
 * Two button handlers on a calibration control, each running blocking hardware work on a
 * background task and awaiting it so the UI thread stays responsive, then reporting the outcome in
 * a dialog. The first requests a vision front calibration command for the nozzle position with the
 * general camera type, passing three axis sets, and maps the returned result type to a message.
 * The second validates five coordinate text boxes, asks the user to confirm, resolves the selected
 * head's axis set, and calls NestPosPointToGripper while the IsBusy flag blocks reentry.
 */
using DriverLib.DriverConfig.Model;
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverManager;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        private async void BtnLeakCmdX_OnClick(object sender, RoutedEventArgs e)
        {
            // The lambda assigns ret, but the compiler cannot prove it ran, so ret needs an
            // initial value; after the await the task has finished and ret holds the engine's
            // result.
            HxResult ret = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                ret = BoardCardX.Engine.GetVision_CaliFrontJsonCmd(1, IntPtr.Zero, 2, this.GetAxisSet(EAxisSet.ZeroAxis), this.wkfGRk1wBP.GetAxisSet((int)EAxisSet.FirstOrCatCAxis), this.wkfGRk1wBP.GetAxisSet((int)EAxisSet.SecondOrFrameAxis), EFrontPositionEnum.ICS_NOZZLE, ECameraTypeEnum.General);
            });
            // Only Succeed, Cancel and Failed show a dialog; any other result value shows nothing.
            if (ret.Result == ResultType.Succeed)
            {
                MessageBox_HX.ShowDialog("成功", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ret.Result == ResultType.Cancel)
            {
                MessageBox_HX.ShowDialog("已取消", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ret.Result == ResultType.Failed)
            {
                MessageBox_HX.ShowDialog("失败\n" + ret.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void Btn_NestPosPointToGripper_Click(object sender, RoutedEventArgs e)
        {
            // Reentry guard: IsBusy is set before the await and cleared after it, both on the UI
            // thread.
            if (IsBusy)
            {
                MessageBox.Show("正在执行，请稍候！");
                return;
            }
            bool isSucceed = false;
            float grabPos = 0f;
            float xDestPos = 0f;
            float zDestPos = 0f;
            float yDestPos = 0f;
            float rDestPos = 0f;
            // Each empty field stops the click with the same message, checked in the order X, Y,
            // Z, R, then grab.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("目的坐标不能为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("目的坐标不能为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("目的坐标不能为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("目的坐标不能为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("目的坐标不能为空");
                return;
            }
            // Every coordinate must parse as a number; otherwise nothing moves.
            if (!float.TryParse(tbGrabDestPos.Text, out grabPos)
                || !float.TryParse(tbXDestPos.Text, out xDestPos)
                || !float.TryParse(tbGrabYDestPos.Text, out yDestPos)
                || !float.TryParse(tbGrabZDestPos.Text, out zDestPos)
                || !float.TryParse(tbGrabRDestPos.Text, out rDestPos))
            {
                MessageBox.Show("目的坐标必须为数字");
                return;
            }
            // Cancel ends the click before any flag is set or axis is moved.
            MessageBoxResult result = MessageBox.Show("不松开Z轴是否已放在治具盖板上?", "确认已放在治具盖板上", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }
            // The combo index is offset by one, so the first head (index 0) requests axis set 1
            // and the second requests axis set 2.
            AxisSet axisSet = wkfGRk1wBP.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("未找到机头轴组！");
                return;
            }
            // IsChecked is a nullable bool, so an indeterminate checkbox counts as unchecked.
            bool isLoosenFirst = chkIsLoosenFirst.IsChecked.HasValue && chkIsLoosenFirst.IsChecked.Value;
            // Set only after every validation passes, so no early return leaves the control marked
            // busy.
            IsBusy = true;
            await Task.Factory.StartNew(() =>
            {
                isSucceed = NestPosPointToGripper(axisSet, xDestPos, yDestPos, zDestPos, rDestPos, grabPos, isLoosenFirst);
            });
            IsBusy = false;
            MessageBox.Show("执行" + (isSucceed ? "成功" : "失败"));
        }
    }
}

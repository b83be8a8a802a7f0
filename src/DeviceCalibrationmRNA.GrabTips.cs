/*
 * Handles the grab-tips button. It refuses the click while another motion runs, checks that five
 * position boxes are filled and parse as floats, and asks the operator to confirm. It then picks
 * the axis set for the selected head and runs LoadTip on a background task, with the shared
 * isRunning flag set around it, and finally shows success or failure.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// 取料
        /// </summary>
        private async void btnGrabTips_Click(object sender, RoutedEventArgs e)
        {
            // isRunning is a field shared by this partial class, so a second click here is refused
            // while a motion is still in flight.
            if (isRunning)
            {
                MessageBox.Show("动作正在执行，请稍后再试！");
                return;
            }

            bool isSuccess = false;
            float grabX = 0f;
            float posX = 0f;
            float posZ = 0f;
            float posY = 0f;
            float posR = 0f;

            // The boxes are checked one at a time, so only the first empty one is reported before
            // returning.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("X位置不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("取料Y位置不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("取料Z位置不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("取料R位置不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("取料X位置不能为空！");
                return;
            }

            // A value that fails to parse is rejected before any motion is started.
            if (!float.TryParse(tbGrabDestPos.Text, out grabX) ||
                !float.TryParse(tbXDestPos.Text, out posX) ||
                !float.TryParse(tbGrabYDestPos.Text, out posY) ||
                !float.TryParse(tbGrabZDestPos.Text, out posZ) ||
                !float.TryParse(tbGrabRDestPos.Text, out posR))
            {
                MessageBox.Show("位置格式不正确！");
                return;
            }

            //弹窗确认
            if(MessageBox.Show("是否进行在取料位置取料操作！", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;
            // Child is indexed from the head selection plus one, so selected index 0 asks for
            // child 1. Any lookup that gives null stops the action before a motion starts.
            AxisSet x2 = (AxisSet)axisGroup.Child(head.SelectedIndex + 1);
            if (x2 == null)
            {
                MessageBox.Show("未找到取料轴组！");
                return;
            }

            bool isLoosenFirst = chkIsLoosenFirst.IsChecked == true;
            isRunning = true;
            // LoadTip runs on a pool thread so the UI stays responsive. The await brings control
            // back to the UI context before the flag is cleared and the message box is shown.
            await Task.Factory.StartNew(()=>
            {
                // The Z target is passed as a one-element array. All safe-up values and Ry are
                // zero, the tip-sensor check is off, and the safe-grab step is on.
                LoadTipsMParamWH loadTipsMParamWH = new LoadTipsMParamWH
                {
                    AxisSet = x2,
                    IsNeedLink = false,
                    Tip = new DriverLib.Engine.Tip(),
                    PosX = grabX,
                    PosY = posY,
                    PosRx = posR,
                    PosRy = 0,
                    PosZ = new[] { posZ },

                    SafeUpX = 0f,
                    SafeUpY = 0f,
                    SafeUpRy = 0f,
                    SafeUpRx = 0f,
                    SafeUpZ = 0f,

                    IsNeedSafeTipsSensor = false,
                    IsNeedSafeGrab = true
                };

                // Only ResultType.Success counts as success. Any other result is reported as a
                // failure.
                HxResult hxResult = (HxResult)MethodAction.Instance.LoadTip(loadTipsMParamWH);
                isSuccess = hxResult.Result == ResultType.Success;
            });
            // Clearing the flag only after the task completes lets the next click through.
            isRunning = false;
            MessageBox.Show("取料结果：" + (isSuccess ? "成功" : "失败"));
        }
    }
}

/*
 * Runs one calibration move for the selected head, toward the four target positions typed into the
 * X, Y, Z and D boxes. StartRun first checks that no run is active, that every box holds a number
 * and that an axis set exists for the head, then asks the user to confirm. The move itself runs on
 * a worker task through a Bfc object. Meanwhile the isAutoCalibrating flag blocks a second start
 * until that task ends or throws.
 */
using DriverLibrary;
using DriverManager;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// 执行标定动作
        /// </summary>
        private async void StartRun()
        {
            // The flag is only set after every check and the confirmation have passed, so an early
            // return never leaves it stuck on true.
            if (isAutoCalibrating)
            {
                MessageBox.Show("当前已开启自动标定");
                return;
            }

            bool isSetParams = false;
            float XPos = 0;
            float YPos = 0;
            float ZPos = 0;
            float DPos = 0;
            bool isXEn = !string.IsNullOrEmpty(this.tbXDestPos.Text);
            bool isYEn = !string.IsNullOrEmpty(this.tbYDestPos.Text);
            bool isZEn = !string.IsNullOrEmpty(this.tbZDestPos.Text);
            bool isDEn = !string.IsNullOrEmpty(this.tbDDestPos.Text);

            if (isXEn == false)
            {
                MessageBox.Show("未指定目标点");
                return;
            }
            if (isYEn == false)
            {
                MessageBox.Show("未指定目标点");
                return;
            }
            if (isZEn == false)
            {
                MessageBox.Show("未指定目标点");
                return;
            }
            if (isDEn == false)
            {
                MessageBox.Show("未指定目标点");
                return;
            }

            // Text that fails to parse stops the run before any motion.
            if (!(float.TryParse(this.tbXDestPos.Text, out XPos)
                && float.TryParse(this.tbYDestPos.Text, out YPos)
                && float.TryParse(this.tbZDestPos.Text, out ZPos)
                && float.TryParse(this.tbDDestPos.Text, out DPos)))
            {
                MessageBox.Show("未指定目标点");
                return;
            }

            // GetAxisSet is passed the head's list position plus one, so the first head
            // (SelectedIndex 0) requests set 1; with nothing selected, SelectedIndex is -1 and set
            // 0 is requested.
            AxisSet curSet = (AxisSet)BRvNiLc1aE.GetAxisSet(this.head.SelectedIndex + 1);
            if (curSet == null)
            {
                MessageBox.Show("通道连接异常");
                return;
            }

            BRvNiLc1aE.CurrentMoveArmID = 1;
            BRvNiLc1aE.CurrentActionType = 0;

            var isValid = MessageBox.Show("验证模式指修改本地文件，未修改通道，是否继续？", "TEST", MessageBoxButton.OKCancel);
            if (isValid == MessageBoxResult.Cancel)
                return;

            var channel = this.channel.SelectedIndex;

            isAutoCalibrating = true;

            try
            {
            // Awaiting keeps the UI thread free, and an exception thrown inside the task surfaces
            // at this await, which lets the catch reset the flag.
            await Task.Factory.StartNew(() =>
            {
                Bfc cali = new Bfc();
                cali.Screen = this;
                cali.CurSet = curSet;
                cali.TargetX = XPos;
                cali.TargetY = YPos;
                cali.TargetZ = ZPos;
                cali.TargetD = DPos;
                cali.IsSetParams = isSetParams;
                cali.MoveToTarget();
            });
            }
            catch (Exception ex)
            {
                isAutoCalibrating = false;
                MessageBox.Show(ex.Message);
                return;
            }

            isAutoCalibrating = false;

            // isSetParams stays false in this method, so this always shows the get message.
            MessageBox.Show("Calibrate: " + (isSetParams ? "Set Calibrate Params" : " Get Calibrate Params"));
        }
    }
}

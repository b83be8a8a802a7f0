/*
 * Reads a destination position from a text box, runs one GrabTip call on a background task, then
 * shows its boolean result in a message box.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private async void Btn_smake_Copyall_Click_3(object sender, RoutedEventArgs e)
        {

            bool IsTextAllowed = (tbGrabRDestPos.Text.Length > 0);
            // Empty text skips to the same not-set message shown after this block.
            if (IsTextAllowed)
            {
            bool flag = false;
            // Non-numeric text shows the not-set warning here, before any move starts.
            float destPos;
            if (!float.TryParse(tbGrabRDestPos.Text, out destPos))
            {
                MessageBox.Show("枪头取放程序参数" + "未设置！");
                return;
            }
            // GrabTip runs off the UI thread; flag is set inside the task and read only after the
            // await completes.
            Task<bool> ret =Task.Factory.StartNew(() =>
            {

                flag = 
                    GrabAndPlace.GetInstance().GrabTip(1, "AllCalib",
                    1, destPos,
                    0);
                    
                return flag;
            });
            await ret;
            MessageBox.Show("枪头取放结果：" + (flag ? "成功" : "失败"));
            return;
            }
            string str2 = "枪头取放程序参数" + "未设置！";
            MessageBox.Show(str2);
        }
    }
}

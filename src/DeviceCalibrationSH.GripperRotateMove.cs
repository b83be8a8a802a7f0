/*
 * Parses the destination position typed into the text box, runs the move off the UI thread, and
 * shows a message box with the outcome.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;
using DriverLibrary;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// A SH设备点位示教界面
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        #region 事件

        #region 点击事件

        private async void btnMoveGrabRDestPos_Click(object sender, RoutedEventArgs e)
        {
            float destPos = 0;
            // Empty text skips parsing, and non-numeric text also fails; "12.5" yields 12.5f under
            // the current culture.
            bool ret = tbGrabRDestPos.Text.Length > 0 && float.TryParse(tbGrabRDestPos.Text, out destPos);
            if (ret)
            {
                bool isMoved = false;
                // The move runs on a background task so the UI stays responsive; isMoved is set
                // inside the lambda and read only after the await.
                await Task.Factory.StartNew(() => isMoved = UiFuncModuleMoveGrabRDestPos(destPos));
                MessageBox.Show("" + (isMoved ? "" : ""));
            }
            else
            {
                MessageBox.Show("");
            }
        }

        #endregion

        #endregion
    }
}

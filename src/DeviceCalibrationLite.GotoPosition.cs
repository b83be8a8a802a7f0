/*
 * Two button handlers of a calibration control: one runs a go-to action for the selected head, the
 * other moves axes to typed target positions. Each handler checks the UI selection or inputs,
 * blocks repeat clicks, awaits a background task, then restores the UI and reports the outcome in
 * a dialog. The isBusy flag is checked and set only by the second handler.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using PropertyChanged;
using System.Threading.Tasks;
using DriverManager;
using Newtonsoft.Json.Linq;
using MahApps.Metro.Controls;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        /// <summary>
        /// Returns before touching any state when no head is selected. Otherwise the XYZ home
        /// button stays disabled while the task is awaited, and it is re-enabled only after the
        /// result dialog closes.
        /// </summary>
        private async void goto_0Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a head first!");
                return;
            }

            idBtnXYZHome.IsEnabled = false;


            int nhead = head.SelectedIndex + 1; //saturn2 NO1 board index is 1,not 0.

            HxResult result = new HxResult();

            await Task.Factory.StartNew(() =>
            {


            });



            // Success, Abort and Fail each show their own dialog, and only Fail appends AlarmInfo.
            // Any other result value shows no dialog.
            if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("Goto XY Load first done[我使用了Asp控制布局成功] Successfully. ", "Info", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Abort)
            {
                MessageBox_HX.ShowDialog("Status: [我使用了Asp控制布局成功] Abort. ", "Info", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("Goto XY Load first done[我使用了Asp控制布局成功] failed. " + result.AlarmInfo, "Info", EMessageBoxButton_HX.OK);
            }

            idBtnXYZHome.IsEnabled = true;
        }


        private async void go_0Click(object sender, RoutedEventArgs e)
        {
            if (isBusy)
            {
                MessageBox.Show("Axis is moving, please wait!");
                return;
            }

            bool success = false;
            float xPos = 0f;
            float yPos = 0f;
            float zPos = 0f;
            float dPos = 0f;

            // The X, Y, Z and D fields are checked in that order, and the handler stops at the
            // first empty one.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("Please input the target X position!");
                return;
            }
            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show("Please input the target Y position!");
                return;
            }
            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show("Please input the target Z position!");
                return;
            }
            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show("Please input the target D position!");
                return;
            }

            // The TryParse return values are ignored, so text that is not a valid float leaves
            // that position at 0. For example, "abc" in the X box gives xPos 0.
            float.TryParse(tbXDestPos.Text, out xPos);
            float.TryParse(tbYDestPos.Text, out yPos);
            float.TryParse(tbZDestPos.Text, out zPos);
            float.TryParse(tbDDestPos.Text, out dPos);

            // The axis set is found by the head index plus one. A null set stops the handler
            // before the pressure prompt appears.
            AxisSet axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("Axis set not found!");
                return;
            }

            // Cancelling returns before isBusy is set, so no move is left locked.
            MessageBoxResult dialogResult = MessageBox.Show("please check now pressure value,whether reach the pressure threshold value?","clue!", MessageBoxButton.OKCancel);
            if (dialogResult == MessageBoxResult.Cancel)
            {
                return;
            }

            int nchannel = channel.SelectedIndex;
            // isBusy is set only after every check and the confirmation have passed. It is cleared
            // after the await, so clicks are refused until the task ends.
            isBusy = true;
            await Task.Factory.StartNew(() =>
            {
            });

            isBusy = false;
            MessageBox.Show("burette move to the target position done!" + (success ? " (success)" : " (fail)"));
        }
    }
}

/*
 * Handles the adjust button, which moves the selected head's axis set to X, Y, Z and D positions
 * typed into four text boxes. It checks that no move is running, validates and parses the inputs,
 * and looks up the axis set. It then marks the arm and action type on the shared axes component
 * and asks for confirmation. The blocking move runs on a worker thread, guarded by isMoving.
 */
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using DriverManager;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        private async void NucleicAcid_adjust_Click(object sender, RoutedEventArgs e)
        {
            // isMoving is set just before the move and cleared after it, so a second click during
            // a move is turned away.
            if (isMoving)
            {
                MessageBox.Show("Axis is moving, please wait!");
                return;
            }
            bool moveSucceeded = false;
            float targetX = 0f;
            float targetY = 0f;
            float targetZ = 0f;
            float targetD = 0f;
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("X position is empty!");
                return;
            }
            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show("Y position is empty!");
                return;
            }
            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show("Z position is empty!");
                return;
            }
            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show("D position is empty!");
                return;
            }
            // Parsing stops at the first field that fails and uses the current culture's number
            // format.
            if (!float.TryParse(tbXDestPos.Text, out targetX)
                || !float.TryParse(tbYDestPos.Text, out targetY)
                || !float.TryParse(tbZDestPos.Text, out targetZ)
                || !float.TryParse(tbDDestPos.Text, out targetD))
            {
                MessageBox.Show("Position is not a valid number!");
                return;
            }
            // Head list index 0 maps to axis set 1, index 1 to set 2, and so on.
            var leaderArmAxes = (DriverLibrary.AxisSet)axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (leaderArmAxes == null)
            {
                MessageBox.Show("Operation fails!");
                return;
            }
            // The arm ID is 1 whichever head is selected.
            axesComp.CurrentMoveArmID = 1;
            //CurrentActionType是为了区分最终实现哪种操作，=0是直接操作轴，=1是微流控
            axesComp.CurrentActionType = 0;
            if (MessageBox.Show("Start?", "Adjustment", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }
            isMoving = true;
            // MoveToPos blocks, so it runs off the UI thread; its result is passed back through
            // the captured moveSucceeded.
            await Task.Factory.StartNew(() =>
            {
                moveSucceeded = leaderArmAxes.MoveToPos(targetX, targetY, targetZ, targetD);
            });
            // The await resumes on the UI thread, so the flag reset and the message box run there.
            isMoving = false;
            MessageBox.Show("Selecting Finished！" + (moveSucceeded ? "Success" : "Fail"));
        }
    }
}

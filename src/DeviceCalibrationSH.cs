/*
 * Moves the selected head to a destination typed into five text boxes. The click handler checks
 * the inputs and asks for confirmation. It fills a DestMoveContext with the parsed targets and the
 * head's axis set, then runs Run on a worker task and reports whether it succeeded.
 */
using DriverLibrary;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Timers;
using PropertyChanged;
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        private async void btnMoveToDest_Click()
        {
            DestMoveContext o = new DestMoveContext();
            o.Owner = this;
            // A move started by an earlier click is still awaited while isMoving is true, so this
            // click is refused before any input is read.
            if (this.isMoving)
            {
                MessageBox.Show("");
                return;
            }
            o.IsSuccess = false;
            o.GrabDest = 0f;
            o.XDest = 0f;
            o.GrabZDest = 0f;
            o.GrabYDest = 0f;
            o.GrabRDest = 0f;
            // Each of the five target boxes must be non-empty, and the first empty one stops the
            // move.
            if (string.IsNullOrEmpty(this.tbXDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabYDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabZDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabRDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }
            // The TryParse results are ignored, so text that is not a number, such as "abc",
            // leaves that target at 0 instead of stopping the move.
            float.TryParse(this.tbGrabDestPos.Text, out o.GrabDest);
            float.TryParse(this.tbXDestPos.Text, out o.XDest);
            float.TryParse(this.tbGrabYDestPos.Text, out o.GrabYDest);
            float.TryParse(this.tbGrabZDestPos.Text, out o.GrabZDest);
            float.TryParse(this.tbGrabRDestPos.Text, out o.GrabRDest);
            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }
            // The head index is zero-based but axis sets are looked up from 1, so index 0 requests
            // set 1.
            o.AxisSet = (AxisSet)this.aoGpYJuEsY.GetAxisSet(this.head.SelectedIndex + 1);
            if (o.AxisSet == null)
            {
                MessageBox.Show("");
                return;
            }
            o.IsLoosenFirst = this.chkIsLoosenFirst.IsChecked ?? false;
            this.isMoving = true;
            // Run executes off the UI thread, and isMoving is cleared only after it returns.
            await Task.Factory.StartNew(new Action(o.Run));
            this.isMoving = false;
            // IsSuccess is read after the await, so it holds the value Run left in the context.
            MessageBox.Show("" + (o.IsSuccess ? "" : ""));
        }
    }
}

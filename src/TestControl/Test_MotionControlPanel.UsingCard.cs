/*
 * Four click handlers send axis commands through HxUsingCard.UsingCard_Custom1 and report the
 * returned HxResult status in a dialog. Each handler first reads any input from Textbox_AxisPara
 * on the UI thread. It then runs the card call on a thread-pool task, awaits it, and branches on
 * ResultType.
 */
using DriverLib.Engine;
using DriverTest.UIView.Engine;
using MahApps.Metro.Controls.Dialogs;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DriverTest.UIView.TestControl
{
    public partial class Test_MotionControlPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The textbox text must parse as an int. Otherwise int.Parse throws inside the task and
        /// the await rethrows it here.
        /// </summary>
        private async void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The lambda captures this local and overwrites it, so the card's result is visible
            // after the await.
            HxResult hxResult = new HxResult();
            string axisPara = Textbox_AxisPara.Text; // read on the UI thread, before the task
            // Running the call off the UI thread keeps the window responsive. Under WPF's
            // synchronization context, the code after the await resumes on the UI thread, so the
            // dialogs are shown there.
            await Task.Factory.StartNew(() => { hxResult = HxUsingCard.UsingCard_Custom1.func_InitAxis(int.Parse(axisPara)); });
            if (hxResult.Result == ResultType.Done)
            {
                MessageBox_HX.ShowDialog("Succeed", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Running)
            {
                MessageBox_HX.ShowDialog("Running", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Error)
            {
                // AlarmInfo is appended directly after "Error" with no separator.
                MessageBox_HX.ShowDialog("Error" + hxResult.AlarmInfo, "Message", EMessageBoxButton_HX.OK);
            }
        }

        private async void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // Unlike the other handlers, this one takes no textbox input and always passes axis
            // argument 0.
            await Task.Factory.StartNew(() => { hxResult = HxUsingCard.UsingCard_Custom1.func_CleanAxis(0); });
            if (hxResult.Result == ResultType.Done)
            {
                MessageBox_HX.ShowDialog("Succeed", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Running)
            {
                MessageBox_HX.ShowDialog("Running", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Error)
            {
                MessageBox_HX.ShowDialog("Error" + hxResult.AlarmInfo, "Message", EMessageBoxButton_HX.OK);
            }
        }

        private async void Button_Click_2(object sender, System.Windows.RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            string axisPara = Textbox_AxisPara.Text; // read on the UI thread, before the task
            // The same text is parsed three times and fills the second, fourth and fifth
            // arguments. For example, "50" gives the call (0, 50, 0, 50, 50, 10000).
            await Task.Factory.StartNew(() => { hxResult = HxUsingCard.UsingCard_Custom1.func_InitAxis(0, double.Parse(axisPara), 0, double.Parse(axisPara), double.Parse(axisPara), 10000); });
            if (hxResult.Result == ResultType.Done)
            {
                MessageBox_HX.ShowDialog("Succeed", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Running)
            {
                MessageBox_HX.ShowDialog("Running", "Message", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Error)
            {
                MessageBox_HX.ShowDialog("Error" + hxResult.AlarmInfo, "Message", EMessageBoxButton_HX.OK);
            }
        }

        private async void Button_Click_3(object sender, System.Windows.RoutedEventArgs e)
        {
            string axisPara = Textbox_AxisPara.Text; // read on the UI thread, before the task
            // The task returns the result directly instead of assigning a captured local. These
            // dialogs omit the button argument.
            HxResult hxResult = await Task.Factory.StartNew(() => HxUsingCard.UsingCard_Custom1.func_MovePos(0, double.Parse(axisPara), true));
            if (hxResult.Result == ResultType.Done)
            {
                MessageBox_HX.ShowDialog("Succeed", "Message");
            }
            else if (hxResult.Result == ResultType.Running)
            {
                MessageBox_HX.ShowDialog("Running", "Message");
            }
            else if (hxResult.Result == ResultType.Cancel)
            {
                MessageBox_HX.ShowDialog("Cancel", "Message");
            }
            else
            {
                MessageBox_HX.ShowDialog("Error" + hxResult.AlarmInfo, "Message");
            }
        }
    }
}

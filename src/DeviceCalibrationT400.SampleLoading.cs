/*
 * Four button handlers move the gripper to the position typed in tbGrabRDestPos and then report
 * the result, or load, unload or grasp a sample. Each handler parses that text box and runs
 * EngineClass.instance.findGripperDest in a Task.Factory.StartNew task. Only if that call returns
 * true do the load, unload and grasp handlers show a modal prompt and then start the follow-up
 * engine call in a second task. All four share the engine singleton and the one text box.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Unlike the other handlers, this one accepts zero as a position and reports both success
        /// and failure.
        /// </summary>
        private async void findPosButton_Click(object sender, RoutedEventArgs e)
        {
            // This only checks for empty text; float.TryParse still needs a number in the current
            // culture's format.
            if (tbGrabRDestPos.Text.Length > 0)
            {
                bool findPos = false;
                if (!float.TryParse(tbGrabRDestPos.Text, out float pos))
                {
                    MessageBox.Show("Please input the position.");
                    return;
                }
                // findPos is written inside the task, and the await makes sure it is read only
                // after the task has finished.
                await Task.Factory.StartNew(() => findPos = EngineClass.instance.findGripperDest(pos));
                MessageBox.Show("Find position: " + (findPos ? "success" : "fail"));
            }
            else
            {
                MessageBox.Show("Please input the position.");
            }
        }

        private async void loadChargeButton_Click(object sender, RoutedEventArgs e)
        {
            // Zero as the target means nothing is done; the text must also parse as a number
            // to pass this check.
            if (!float.TryParse(tbGrabRDestPos.Text, out float destPos) || destPos == 0)
            {
                return;
            }
            bool findPos = false;
            // The value parsed by the zero check is passed into the task.
            await Task.Factory.StartNew(() => { findPos = EngineClass.instance.findGripperDest(destPos); });
            if (findPos)
            {
                // MessageBox.Show blocks until the user closes it, so the load task below starts
                // only after the prompt is dismissed.
                MessageBox.Show(Application.Current.Resources["CheckYourSampleBeforeContinuing"] as string);
                await Task.Factory.StartNew(() =>
                {
                    bool load = false;
                    // The result messages below are shown from the task rather than from the UI
                    // thread, and a failure shows the same Done_Should_Be_Stopped text used by
                    // unload and grasp.
                    load = EngineClass.instance.qcsClass.loadSampleToFetchPos(EngineClass.instance.getBigSample());
                    if (load)
                    {
                        MessageBox.Show(Application.Current.Resources["Load_Finished"] as string);
                    }
                    else
                    {
                        MessageBox.Show(Application.Current.Resources["Done_Should_Be_Stopped"] as string);
                    }
                });
            }
        }

        /// <summary>
        /// Follows the same steps as loadChargeButton_Click, but calls unloadSampleToFetchPos
        /// instead.
        /// </summary>
        private async void unloadChargeButton_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(tbGrabRDestPos.Text, out float destPos) || destPos == 0)
            {
                return;
            }
            bool findPos = false;
            await Task.Factory.StartNew(() => { findPos = EngineClass.instance.findGripperDest(destPos); });
            if (findPos)
            {
                MessageBox.Show(Application.Current.Resources["CheckYourSampleBeforeContinuing"] as string);
                await Task.Factory.StartNew(() =>
                {
                    bool unload = false;
                    unload = EngineClass.instance.qcsClass.unloadSampleToFetchPos(EngineClass.instance.getBigSample());
                    if (unload)
                    {
                        MessageBox.Show(Application.Current.Resources["Unload_Finished"] as string);
                    }
                    else
                    {
                        MessageBox.Show(Application.Current.Resources["Done_Should_Be_Stopped"] as string);
                    }
                });
            }
        }

        private async void graspButton_Click(object sender, RoutedEventArgs e)
        {
            // This handler parses the text as an int, so a decimal such as "12.5" makes it return
            // silently, while the load and unload handlers accept that value.
            if (!int.TryParse(tbGrabRDestPos.Text, out int checkPos) || checkPos == 0)
            {
                return;
            }
            bool findPos = false;
            // The text already passed int.TryParse above, so this gives the same value as
            // checkPos.
            int pos = int.Parse(tbGrabRDestPos.Text);
            // The int is cast to float to match the float positions that the other handlers pass
            // to findGripperDest.
            await Task.Factory.StartNew(() => { findPos = EngineClass.instance.findGripperDest((float)pos); });
            if (findPos)
            {
                MessageBox.Show(Application.Current.Resources["CheckYourSampleBeforeContinuing"] as string);
                await Task.Factory.StartNew(() =>
                {
                    // Unlike load and unload, graspAction is called without getBigSample.
                    bool grasp = EngineClass.instance.graspAction();
                    if (grasp)
                    {
                        MessageBox.Show(Application.Current.Resources["Done2"] as string);
                    }
                    else
                    {
                        MessageBox.Show(Application.Current.Resources["Done_Should_Be_Stopped"] as string);
                    }
                });
            }
        }
    }
}

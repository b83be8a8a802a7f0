/*
 * Runs a one-channel calibration on the first arm: it picks up a tip, holds it at a probe
 * position, then ejects it at the pick-up spot. Each driver call runs on a worker task and is
 * awaited, so the UI thread stays free between steps. isCalStop acts as a toggle: the press that
 * starts a run sets it, and a press while it is set clears it, which cancels the run before its
 * next step. isCalRunning keeps a second run from starting until the first handler returns.
 */
using DriverLib.Engine;
using HPMiniTest.Driver;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationLite.xaml
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        /// <summary>
        /// True from the start of a run until its handler finishes, even after that run has been
        /// cancelled.
        /// </summary>
        private bool isCalRunning;

        private async void StartCalibration(object sender, RoutedEventArgs e)
        {
            var result = new HxResult();
            // Marks this call as the one that started the run, so only it clears isCalRunning in
            // finally.
            var startsRun = false;
            try
            {
                if (isCalStop)
                {
                    isCalStop = false;
                    return;
                }
                // A press after a cancel, while the cancelled run still finishes its step, is
                // refused, so two runs never drive the arm together.
                if (isCalRunning)
                {
                    return;
                }

                isCalStop = true;
                isCalRunning = startsRun = true;
                // Tip grid position: each column moves x by -9 and each row moves y by +9, so row
                // 0, column 1 gives x 591.7, y 419.5.
                int row = 0;
                int column = 0;

                // 取枪头
                var loadTipsParam = new LoadTipsMParamWH
                {
                    armId = MethodAction.Instance.ArmIds[0],
                    channelCount = 1,
                    xAxisVal = 600.7f - column * 9f,
                    yAxisVal = 419.5f + row * 9f,
                    channelId = new int[] { 1 },
                    basezAxisVal = 0,
                    loadModel = 1
                };
                // One z value per channel, so a channelCount of 1 yields {99.3}.
                loadTipsParam.zAxisVal = Enumerable.Repeat(99.3f, loadTipsParam.channelCount).ToArray();

                result = new HxResult();
                // The blocking driver call runs off the UI thread and fills in result, which is
                // read only after the await.
                await Task.Factory.StartNew(() => ForkliftControl.loadTips(loadTipsParam, result));

                // Any result other than success ends the run without ejecting the tip, and
                // isCalStop stays true, so the next press only resets it.
                if (result.Result != ResultType.Pass)
                {
                    return;
                }
                // A cancel cannot interrupt a step in progress; it only stops the run here,
                // between steps.
                if (!isCalStop)
                {
                    return;
                }

                var choiceParam = new ChoiceMParamWH
                {
                    armId = MethodAction.Instance.ArmIds[0],
                    channelId = 1,
                    xAxisVal = 451.8f,
                    yAxisVal = 420.3f,
                    zAxisVal = 52.2f,
                    basezAxisVal = 0,
                    choiceAfterDelay = 5000,
                };

                result = new HxResult();
                await Task.Factory.StartNew(() => ForkliftControl.choiceProbe(choiceParam, result));

                if (result.Result != ResultType.Pass)
                {
                    return;
                }
                if (!isCalStop)
                {
                    return;
                }

                var unloadTipsParam = new UnloadTipsMParamWH
                {
                    armId = MethodAction.Instance.ArmIds[0],
                    channelCount = 1,
                    xAxisVal = 600.7f - column * 9f,
                    yAxisVal = 419.5f + row * 9f,
                    channelId = new int[] { 1 },
                    basezAxisVal = 0
                };
                unloadTipsParam.zAxisVal = Enumerable.Repeat(80f, unloadTipsParam.channelCount).ToArray();

                result = new HxResult();
                await Task.Factory.StartNew(() => ForkliftControl.unloadTips(unloadTipsParam, result));

                // Clearing the flag once the tip is ejected makes the next press start a new run
                // instead of acting as a cancel.
                isCalStop = false;
            }
            catch (Exception exception)
            {
                // An exception from a driver call leaves this async void handler after finally has
                // run, with isCalStop still set.
                throw;
            }
            finally
            {
                // Only the press that started the run frees it; a cancelling press leaves it set.
                if (startsRun)
                {
                    isCalRunning = false;
                }
            }
        }
    }
}

/*
 * Runs a background polling loop that reads position and moving state from three driver axis
 * collections and copies them into per-axis properties, then queues ChangeView on the UI
 * dispatcher. Each collection has its own callback, applied with Parallel.ForEach, that picks the
 * target properties by the axis device name. Tip Z axes feed the Z1 properties only when their
 * trailing digit matches currentAxesIndex. The loop runs until updateEnd becomes true or an
 * exception escapes a pass.
 */
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Axis collection read through AxisStateUpdates on each pass; skipped while it or its Axes
        /// is null.
        /// </summary>
        private DriverManager.AxesComp nqvvPl6rFe;
        /// <summary>
        /// Tip Z axis collection read through AxisStateUpdatesS on each pass.
        /// </summary>
        private DriverManager.TipsComp YIRvVobfIP;
        /// <summary>
        /// Gripper axis collection read through AxisStateUpdatesG on each pass.
        /// </summary>
        private DriverManager.GrippersComp grippersComp;
        /// <summary>
        /// Loop condition for AxisStateUpdate: polling continues while false and stops after the
        /// current pass once true.
        /// </summary>
        private bool updateEnd;

        /// <summary>
        /// Selects which TipZAxis1 to TipZAxis8 is shown as Z1; any value outside 1 to 8 leaves the
        /// Z1 properties unchanged.
        /// </summary>
        private int currentAxesIndex;
        private void ControlBase_IsVisibleChanged(object sender, EventArgs e)
        {
            // Each call reruns formLoaded, so formLoaded must tolerate being called repeatedly.
            formLoaded(null, null);
        }
        private void AxisStateUpdate()
        {

            // An exception thrown inside a callback reaches this outer catch through
            // Parallel.ForEach, so it is logged once and polling stops for good.
            try
            {
                while (!updateEnd)
                {
                    if (nqvvPl6rFe != null && nqvvPl6rFe.Axes != null)
                        Parallel.ForEach(nqvvPl6rFe.Axes, AxisStateUpdates);
                    if (YIRvVobfIP != null && YIRvVobfIP.Axes != null)
                        Parallel.ForEach(YIRvVobfIP.Axes, AxisStateUpdatesS);
                    if (grippersComp != null && grippersComp.Axes != null)
                        Parallel.ForEach(grippersComp.Axes, AxisStateUpdatesG);

                    try
                    {
                        // BeginInvoke queues ChangeView without waiting, so the polling thread
                        // never blocks on the UI thread.
                        Dispatcher.BeginInvoke(new Action(ChangeView));

                    }
                    catch (Exception es)
                    {

                        Log("ChangeView异常  " + es.ToString());
                    }
                    // Sets the poll rate to at most about ten passes, and ten queued ChangeView
                    // calls, per second.
                    Thread.Sleep(100);
                }
            }
            catch (Exception exs)
            {
                Log("轴状态更新异常  " + exs.ToString());
            }

        }
        private void AxisStateUpdates(HXAxis e)
        {
                // A DeviceName that is not a string throws here and ends polling through the outer
                // catch.
                string deviceName = (string)e.DeviceInfo.DeviceName;

                switch (deviceName)
                {
                    case "AxisX":
                        AxisPosX = e.CurrentPos;
                        AxisIsMoveX = e.IsMoving;
                        break;

                    case "AxisY1":
                        AxisPosY1 = e.CurrentPos;
                        AxisIsMoveY1 = e.IsMoving;
                        break;

                    case "AxisS1":
                        AxisPosS1 = e.CurrentPos;
                        AxisIsMoveS1 = e.IsMoving;
                        break;

                    case "AxisY2":
                        AxisPosY2 = e.CurrentPos;
                        AxisIsMoveY2 = e.IsMoving;
                        break;

                    case "AxisZ2":
                        AxisPosZ2 = e.CurrentPos;
                        AxisIsMoveZ2 = e.IsMoving;
                        break;

                    case "AxisS2":
                        AxisPosS2 = e.CurrentPos;
                        AxisIsMoveS2 = e.IsMoving;
                        break;

                    case "AxisGrabUD":
                        AxisPosGrabUD = e.CurrentPos;
                        AxisIsMoveGrabUD = e.IsMoving;
                        break;

                    case "AxisGrabFB":
                        AxisPosGrabFB = e.CurrentPos;
                        AxisIsMoveGrabFB = e.IsMoving;
                        break;

                    // These names are ignored here because the Z1 properties come only from the
                    // selected tip axis in AxisStateUpdatesS.
                    case "AxisZ1":
                    case "TipZAxis1":
                    case "TipZAxis2":
                    case "TipZAxis3":
                    case "TipZAxis4":
                    case "TipZAxis5":
                    case "TipZAxis6":
                    case "TipZAxis7":
                    case "TipZAxis8":
                        break;

                    default:
                        break;
                }


        }

        private void AxisStateUpdatesS(HXAxis e)
        {
                string deviceName = (string)e.DeviceInfo.DeviceName;

                switch (deviceName)
                {
                    case "TipZAxis1":
                    case "TipZAxis2":
                    case "TipZAxis3":
                    case "TipZAxis4":
                    case "TipZAxis5":
                    case "TipZAxis6":
                    case "TipZAxis7":
                    case "TipZAxis8":
                        // The last character of the name is the tip number; for "TipZAxis3" it
                        // gives 3, so this axis updates Z1 only when currentAxesIndex is 3.
                        if (currentAxesIndex == Convert.ToInt32(deviceName.Substring(deviceName.Length - 1)))
                        {
                            AxisPosZ1 = e.CurrentPos;
                            AxisIsMoveZ1 = e.IsMoving;
                        }

                        break;

                    default:
                        break;
                }


        }

        /// <summary>
        /// Maps the gripper and gripper rotation axes to their properties and ignores any other
        /// name.
        /// </summary>
        private void AxisStateUpdatesG(HXAxis e)
        {
            string deviceName = (string)e.DeviceInfo.DeviceName;
            switch (deviceName)
            {
                case "AxisGrab":
                    AxisPosGrab = e.CurrentPos;
                    AxisIsMoveGrab = e.IsMoving;
                    break;
                case "AxisGrabRotate":
                    AxisPosGrabRotate = e.CurrentPos;
                    AxisIsMoveGrabRotate = e.IsMoving;
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Polls three groups of axes every 100 ms until IsStop is set, copying each axis's current
 * position and moving flag into per-axis properties of this control. IntervalTimeUpdate walks each
 * non-null group's Axes in parallel and hands every axis to that group's refresh method, which
 * picks the target properties by the axis Tag string. After each pass it increments
 * selectedChannel on the UI thread, and the Z1 refresh compares against that value.
 */
using DataRWDalDrive;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {

        /// <summary>
        /// The loop blocks its thread with Thread.Sleep, so calling it on the UI thread would
        /// freeze the UI; it ends only when IsStop turns true or an exception escapes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IntervalTimeUpdate()
        {

            try
            {
                while (!IsStop)
                {
                    // Parallel.ForEach returns only after every axis in the group is refreshed, so
                    // the three groups are handled one after another.
                    if (aoGpYJuEsY != null)
                        if (aoGpYJuEsY.Axes != null)
                            Parallel.ForEach(aoGpYJuEsY.Axes, AxisComp_RefreshAxis_DA);

                    if (OqcpK8h2XZ != null)
                        if (OqcpK8h2XZ.Axes != null)
                            Parallel.ForEach(OqcpK8h2XZ.Axes, TipsComps_RefreshAxis_DA);

                    if (qWip3wMEKt != null)
                        if (qWip3wMEKt.Axes != null)
                            Parallel.ForEach(qWip3wMEKt.Axes, GripperComps_RefreshAxis_DA);
                    try
                    {


                        // Invoke waits until the UI thread has applied the change; each pass
                        // raises selectedChannel by one, for example from 0 to 1, which is the
                        // pass where Z1 updates.
                        Dispatcher.Invoke(new Action(() => selectedChannel++));
                    }
                    catch (Exception ex)
                    {
                        // A failed dispatch is only logged, and polling goes on.
                        LogHlp.Error("Dispatcher.Invoke error:" + ex.Message);
                    }
                    // This pause sets the polling interval.
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Any exception reaching here stops polling for good, because the while loop sits
                // inside this try.
                LogHlp.Error("UserControl_Loaded error:" + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AxisComp_RefreshAxis_DA(HXAxis e)
        {
            // A Tag that is not a string throws here, and that exception surfaces from
            // Parallel.ForEach and ends polling through the outer catch; a null Tag matches no
            // case.
            string name = (string)e.Tag;

            // Tags not listed leave all properties unchanged.
            switch (name)
            {
                case "X":
                    AxisPosX = e.Current;
                    AxisIsMoveX = e.IsMove;
                    return;
                case "Y1":
                    AxisPosY1 = e.Current;
                    AxisIsMoveY1 = e.IsMove;
                    return;
                case "S1":
                    AxisPosS1 = e.Current;
                    AxisIsMoveS1 = e.IsMove;
                    return;
                case "Y2":
                    AxisPosY2 = e.Current;
                    AxisIsMoveY2 = e.IsMove;
                    return;
                case "Z2":
                    AxisPosZ2 = e.Current;
                    AxisIsMoveZ2 = e.IsMove;
                    return;
                case "S2":
                    AxisPosS2 = e.Current;
                    AxisIsMoveS2 = e.IsMove;
                    return;
                case "GrabUD":
                    AxisPosGrabUD = e.Current;
                    AxisIsMoveGrabUD = e.IsMove;
                    return;
                case "GrabFB":
                    AxisPosGrabFB = e.Current;
                    AxisIsMoveGrabFB = e.IsMove;
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TipsComps_RefreshAxis_DA(HXAxis e)
        {
            string name = (string)e.Tag;
            switch (name)
            {
                case "Z1":
                    // The channel number is the tag's last character, so "Z1" gives 1; Z1 is shown
                    // only while selectedChannel equals 1.
                    bool isCurrent = selectedChannel == Convert.ToInt32(name.Substring(name.Length - 1));
                    if (isCurrent)
                    {
                        AxisPosZ1 = e.Current;
                        AxisIsMoveZ1 = e.IsMove;
                    }
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GripperComps_RefreshAxis_DA(HXAxis e)
        {
            string name = (string)e.Tag;

            // Any other tag, including null, is ignored.
            if (name == "Grab")
            {
                AxisPosGrab = e.Current;
                AxisIsMoveGrab = e.IsMove;
            }
            else if (name == "GrabRotate")
            {
                AxisPosGrabRotate = e.Current;
                AxisIsMoveGrabRotate = e.IsMove;
            }
        }

    }
}

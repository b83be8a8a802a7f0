/*
 * Repeatedly reads the values of every axis held by three fields and then refreshes the display
 * from them. UpdateAxisPos blocks its thread with Thread.Sleep, so it hands the UI refresh to the
 * Dispatcher, and it stops when cYTRKpw4MW becomes true or an exception escapes the loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using DataRWDalDrive;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3 : UserControl
    {
        private void Int_Clicked(object e, EventArgs o)
        {
            // Forwards the click with null sender and arguments, not the ones received.
            CmdLog(null, null);
        }



        /// <summary>
        /// 更新轴的位置
        /// </summary>
        private void UpdateAxisPos()
        {
            try
            {
                while (!cYTRKpw4MW)
                {
                    // A group is skipped when it or its Axes is null; Parallel.ForEach returns
                    // only after every axis in the group is done.
                    if (e7ZRJCK0qg != null)
                        if (e7ZRJCK0qg.Axes != null)
                            Parallel.ForEach(e7ZRJCK0qg.Axes, item =>
                            {
                                DriverDal.ActionAxesValue(item);

                            });
                    if (jfpRfmfIu0 != null)
                        if (jfpRfmfIu0.Axes != null)
                            Parallel.ForEach(jfpRfmfIu0.Axes, item =>
                            {
                                DriverDal.ActionAxesValue(item);

                            });
                    if (e12RXTCCE3 != null)
                        if (e12RXTCCE3.Axes != null)
                            Parallel.ForEach(e12RXTCCE3.Axes, item =>
                            {
                                DriverDal.ActionAxesValue(item);

                            });
                    try
                    {
                        // BeginInvoke queues LoadAxisPos without waiting, so this catch covers
                        // only the queuing, not errors inside LoadAxisPos.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            LoadAxisPos();
                        }));
                    }
                    catch (Exception ex)
                    {
                        SplashMessage.ShowInfo($"更新轴的位置" + ex.Message);
                    }

                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Reaching here, for example through an AggregateException from Parallel.ForEach,
                // ends polling for good.
                SplashMessage.ShowInfo($"更新轴的位置" + ex.Message);
            }

        }
    }
}

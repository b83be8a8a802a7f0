/*
 * Polls the axes of three motion sources in a loop and copies each axis's position and moving flag
 * into per-axis properties, then refreshes the display. ContinuousRead repeats until nN2G6jpDkX is
 * true. Each pass walks the Axes of wkfGRk1wBP, mpwGdTa32Q and qncGrQKhHi in turn, in parallel
 * within each source, and matches each axis by name against ConfigurationName constants. It then
 * runs ShowAxisStatus on the UI thread, waits for it to finish and sleeps 100 ms. The second
 * source can overwrite values the first source wrote earlier in the same pass. UserControl_Loaded
 * only forwards to DeviceCalibrationX9_Loaded.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverManager;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : UserControl
    {
        // 窗口载入
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UserControl_Loaded(object sender, System.EventArgs e)
        {
            // Runs DeviceCalibrationX9_Loaded with null sender and arguments, so that method must
            // not rely on either.
            DeviceCalibrationX9_Loaded(null, null);
        }

        // 持续读取
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContinuousRead()
        {
            // Only the Dispatcher.Invoke call has its own catch. Any other exception ends the
            // whole loop after it is reported, and polling does not resume. This covers the
            // AggregateException that Parallel.ForEach raises when a lambda throws, such as a
            // Convert.ToInt32 failure.
            try
            {
                // The stop flag is checked only at the top of each pass. Once it is set, the pass
                // in progress still finishes, including its UI update and 100 ms sleep.
                while (nN2G6jpDkX != true)
                {
                    // A null source or a null Axes list skips only this source for this pass. The
                    // loop keeps running and tries again on the next pass.
                    if (wkfGRk1wBP != null && wkfGRk1wBP.Axes != null)
                        Parallel.ForEach(wkfGRk1wBP.Axes, (e) =>
                     {
                         string name;
                         // Cases compare with string ==, which is ordinal and case-sensitive, and
                         // the first matching guard wins. An axis whose name matches no constant
                         // reaches default and changes nothing.
                         switch (name = e.Name)
                         {
                             #region X
                             // X
                             case string n when n == ConfigurationName.AxisX:
                                 // Parallel.ForEach runs this lambda on pool threads, so several
                                 // axes are written at the same moment. Each case writes its own
                                 // pair of properties, so distinct names do not write the same
                                 // property within this source.
                                 AxisPosX = e.Position;
                                 // Only IsMove 0x00 counts as stopped. Any other value, such as
                                 // 0x01 or 0xFF, marks the axis as moving.
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveX = false;
                                 else
                                     AxisIsMoveX = true;
                                 // return leaves the lambda for this one axis only, much like
                                 // break. The ForEach goes on with the remaining axes.
                                 return;
                                 #endregion

                             #region Y Z S
                             // Y1
                             case string n when n == ConfigurationName.AxisY1_2:
                                 AxisPosY1 = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveY1 = false;
                                 else
                                     AxisIsMoveY1 = true;
                                 return;

                             case string n when n == ConfigurationName.AxisY2_2:
                                 AxisPosY2 = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveY2 = false;
                                 else
                                     AxisIsMoveY2 = true;
                                 return;

                             case string n when n == ConfigurationName.AxisZ2_2:
                                 AxisPosZ2 = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveZ2 = false;
                                 else
                                     AxisIsMoveZ2 = true;
                                 return;

                             case string n when n == ConfigurationName.AxisS1_2:
                                 AxisPosS1 = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveS1 = false;
                                 else
                                     AxisIsMoveS1 = true;
                                 return;

                             case string n when n == ConfigurationName.AxisS2_2:
                                 AxisPosS2 = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveS2 = false;
                                 else
                                     AxisIsMoveS2 = true;
                                 return;
                                 #endregion

                             #region 抓料伸头伸缩
                             case string n when n == ConfigurationName.AxisGrabUD_2:
                                 AxisPosGrabUD = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveGrabUD = false;
                                 else
                                     AxisIsMoveGrabUD = true;
                                 return;

                             case string n when n == ConfigurationName.AxisGrabFB_2:
                                 AxisPosGrabFB = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveGrabFB = false;
                                 else
                                     AxisIsMoveGrabFB = true;
                                 return;
                                 #endregion

                             default:
                                 return;
                         }
                     }
                    );
                    // This starts only after the first Parallel.ForEach has returned, because
                    // ForEach blocks until every item is done. The three sources are therefore
                    // read one after another.
                    if (mpwGdTa32Q != null && mpwGdTa32Q.Axes != null)
                        Parallel.ForEach(mpwGdTa32Q.Axes, (e) =>
                     {
                         // Only the tip up/down and left/right axes are used here. The selected
                         // channel's up/down value feeds the Z1 properties, and its left/right
                         // value feeds the Y1 properties.
                         switch (e.Name)
                         {
                             #region 采/弃吸嘴
                             // 吸嘴升降，只读取当前选中通道
                             case string n when n == ConfigurationName.AxisTipUD_1
                                             || n == ConfigurationName.AxisTipUD_2
                                             || n == ConfigurationName.AxisTipUD_3
                                             || n == ConfigurationName.AxisTipUD_4
                                             || n == ConfigurationName.AxisTipUD_5
                                             || n == ConfigurationName.AxisTipUD_6
                                             || n == ConfigurationName.AxisTipUD_7
                                             || n == ConfigurationName.AxisTipUD_8:
                                 if (SelectedChannel == Convert.ToInt32(e.Name.Substring(e.Name.Length - 1)))
                                 {
                                     // Only the axis whose channel matches SelectedChannel is shown.
                                     // The channel is the last character of the axis name as a
                                     // number, so a name ending in 3 matches 3. One character
                                     // allows channels 0 to 9, and Convert.ToInt32 throws if that
                                     // character is not a digit.
                                     AxisPosZ1 = e.Position;
                                     if (e.IsMove == 0x00) 
                                         AxisIsMoveZ1 = false;
                                     else
                                         AxisIsMoveZ1 = true;
                                 }
                                 // The method returns whether or not the channel matched. Axes for
                                 // unselected channels update nothing, so Z1 keeps the last value
                                 // read for the selected channel.
                                 return;

                             // 吸嘴左右，只读取当前选中通道
                             case string n when n == ConfigurationName.AxisTipLR_1
                                             || n == ConfigurationName.AxisTipLR_2
                                             || n == ConfigurationName.AxisTipLR_3
                                             || n == ConfigurationName.AxisTipLR_4
                                             || n == ConfigurationName.AxisTipLR_5
                                             || n == ConfigurationName.AxisTipLR_6
                                             || n == ConfigurationName.AxisTipLR_7
                                             || n == ConfigurationName.AxisTipLR_8:
                                 if (SelectedChannel == Convert.ToInt32(e.Name.Substring(e.Name.Length - 1)))
                                 {
                                     // The AxisY1_2 case in the first source also writes these
                                     // properties. When the selected channel's left/right axis is
                                     // present, this write comes later in the same pass and wins.
                                     // ShowAxisStatus then shows the tip value.
                                     AxisPosY1 = e.Position;
                                     if (e.IsMove == 0x00) 
                                         AxisIsMoveY1 = false;
                                     else 
                                         AxisIsMoveY1 = true;
                                 }
                                 // As with up/down, an unselected channel leaves AxisPosY1 and
                                 // AxisIsMoveY1 as they were.
                                 return;
                                 #endregion

                             default:
                                 return;
                         }
                     }
                    );

                    // The third source is read after the tip axes. It fills only the grab and
                    // grab-rotate properties, which no other source writes.
                    if (qncGrQKhHi != null && qncGrQKhHi.Axes != null)
                        Parallel.ForEach(qncGrQKhHi.Axes, (e) =>
                     {
                         switch (e.Name)
                         {
                             #region 抓料伸头伸缩
                             // Same pattern as above: the position is copied, and the moving flag
                             // is true for any IsMove other than 0x00.
                             case string n when n == ConfigurationName.AxisGrab_2:
                                 AxisPosGrab = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveGrab = false;
                                 else 
                                     AxisIsMoveGrab = true;
                                 return;

                             case string n when n == ConfigurationName.AxisGrabRotate_2:
                                 AxisPosGrabRotate = e.Position;
                                 if (e.IsMove == 0x00) 
                                     AxisIsMoveGrabRotate = false;
                                 else
                                    AxisIsMoveGrabRotate = true;
                                 return;
                                 #endregion

                             default:
                                 return;
                         }
                     }
                    );
                    try
                    {
                        // Invoke blocks until ShowAxisStatus has finished on the UI thread, so each
                        // pass waits for the UI update. A failure is reported and polling
                        // continues.
                        Dispatcher.Invoke(new Action(ShowAxisStatus));
                    }
                    catch (System.Exception error)
                    {
                        // The full exception text, with its stack trace, is shown. The loop then
                        // goes on to the sleep and the next pass, so a failing UI update can be
                        // reported once per pass.
                        MessageShow.ShowError("DeviceCalibrationX9UIView->ContinuousRead：" + error.ToString());
                    }
                    // The pause comes after the blocking UI update. One cycle is the read time
                    // plus ShowAxisStatus plus 100 ms, so there are at most about ten passes per
                    // second.
                    Thread.Sleep(100);
                }
            }
            catch (System.Exception e)
            {
                // This handler runs for any exception outside the inner try. ContinuousRead then
                // returns, and no axis values are updated after that.
                MessageShow.ShowError("DeviceCalibrationX9UIView->ContinuousRead：" + e.ToString());
            }
        }
    }
}

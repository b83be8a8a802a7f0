/*
 * Polls three axis groups on a background loop, copies each axis's `pos` and `getstatus(status)`
 * into properties of this control, and then has the UI thread run `refradata`. `MonitorAxisPos`
 * drives the loop and hands each group's axes, in parallel, to one routing method: `shutdown`,
 * `tiprefresh` or `gripperrefresh`. Each routing method picks target properties by axis name, and
 * some also check `ModelType` and `selectedChannel`. Different axes can target the same property,
 * such as `AxisPosZ1` or `AxisPosGrabFB`, and whichever write lands last in a pass is what
 * `refradata` reads. Setting `isClosing` stops the loop at the start of the next pass.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.Utils;
using PropertyChanged;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Polls every axis group about ten times a second until isClosing is set. An exception
        /// that escapes one pass ends polling for good, and only a notice is shown.
        /// </summary>
        void MonitorAxisPos()
        {
            try
            {
                while(!isClosing)
                {
                    // The groups are null-checked on every pass, so a group that is unset or has
                    // no `Axes` is skipped and is picked up once it is assigned.
                    // `Parallel.ForEach` blocks until all its items finish, so the three groups
                    // run one after another and `refradata` sees every write of the pass.
                    if (MjVWdabiCj != null && MjVWdabiCj.Axes != null)
                        Parallel.ForEach(MjVWdabiCj.Axes, item =>
                        {
                            shutdown(item);
                        });

                    if (zNbWrYowfP != null && zNbWrYowfP.Axes != null)
                        Parallel.ForEach(zNbWrYowfP.Axes, item =>
                        {
                            tiprefresh(item);
                        });

                    if (kvCWc13kJU != null && kvCWc13kJU.Axes != null)
                        Parallel.ForEach(kvCWc13kJU.Axes, item =>
                        {
                            gripperrefresh(item);
                        });

                    try
                    {
                        // `Invoke` runs `refradata` synchronously on the UI thread, so the loop
                        // waits for it. Its own catch shows a notice and lets polling continue,
                        // unlike an exception from an axis handler.
                        Dispatcher.Invoke(() =>
                        {
                            refradata();
                        });
                    }
                    catch (Exception es) { ToastMax.ShowMessageTips($"刷新数据异常{es.Message}"); }

                    // The gap between passes is 100 ms plus the time the pass took, so the real
                    // rate is somewhat below ten passes a second.
                    Thread.Sleep(100);
                }
            }
            catch (Exception EX)
            {
                ToastMax.ShowMessageTips($"结束数据周期异常{EX.Message}"); }
        }

        /// <summary>
        /// Routes axes of the `MjVWdabiCj` group by exact name, and names not listed are ignored.
        /// Targets don't follow the names: `X1F` feeds Y2, `S1` feeds X, `XR1` feeds S1, `SER1`
        /// feeds S2, `XPR` feeds Z2 and `CRZ` feeds Z1.
        /// </summary>
        void shutdown(HXAxis e)
        {
            string Name = e.Name;
            switch (Name)
            {
                case "C1":
                case "Y2":
                case "Z2":
                case "Z1":
                case "C2":
                case "CP0X":
                case "CR1H":
                case "WH1":
                    {
                        // On the 一代多台 model these axes share the Z1 slot. Only the axis whose last
                        // name character matches selectedChannel is shown. For example, "Z2" gives 2
                        // and shows only when selectedChannel is 2.
                        if (MethodAction.Instance.ModelType == ModelType.一代多台)
                        {
                            // `TryParse` fails on a non-digit last character, so `"CP0X"` never
                            // shows. `"CR1H"` also ends in a letter and never shows, while
                            // `"WH1"`, `"C1"` and `"Z1"` all parse to 1.
                            bool on = int.TryParse(Name.Substring(Name.Length - 1), out int suffix) && selectedChannel == suffix;
                            if (on)
                            {
                                AxisPosZ1 = e.pos;
                                AxisIsMoveZ1 = getstatus(e.status);
                            }
                        }
                    }
                    break;
                case "X1F":
                    {
                        AxisPosY2 = e.pos;
                        AxisIsMoveY2 = getstatus(e.status);
                    }
                    break;
                case "Y1":
                    {
                        AxisPosY1 = e.pos;
                        AxisIsMoveY1 = getstatus(e.status);
                        // On 一代 and 二代, `Y1` also writes the GrabFB properties, so both it and
                        // `XG1` can set them in the same pass.
                        if (MethodAction.Instance.ModelType == ModelType.一代 || MethodAction.Instance.ModelType == ModelType.二代)
                        {
                            AxisPosGrabFB = e.pos;
                            AxisIsMoveGrabFB = getstatus(e.status);
                        }
                    }
                    break;
                case "CUD":
                    {
                        AxisPosGrabUD = e.pos;
                        AxisIsMoveGrabUD = getstatus(e.status);
                    }
                    break;
                case "XG1":
                    {
                        AxisPosGrabFB = e.pos;
                        AxisIsMoveGrabFB = getstatus(e.status);
                    }
                    break;
                case "S1":
                    {
                        AxisPosX = e.pos;
                        AxisIsMoveX = getstatus(e.status);
                    }
                    break;
                case "XR1":
                    {
                        // `XR1`, `SER1` and `CRZ` are skipped on 一代多台. On that model Z1 is fed
                        // only by the suffix rule above.
                        if (MethodAction.Instance.ModelType != ModelType.一代多台)
                        {
                            AxisPosS1 = e.pos;
                            AxisIsMoveS1 = getstatus(e.status);
                        }
                    }
                    break;
                case "SER1":
                    {
                        if (MethodAction.Instance.ModelType != ModelType.一代多台)
                        {
                            AxisPosS2 = e.pos;
                            AxisIsMoveS2 = getstatus(e.status);
                        }
                    }
                    break;
                case "XPR":
                    {
                        AxisPosZ2 = e.pos;
                        AxisIsMoveZ2 = getstatus(e.status);
                    }
                    break;
                case "CRZ":
                    {
                        if (MethodAction.Instance.ModelType != ModelType.一代多台)
                        {
                            AxisPosZ1 = e.pos;
                            AxisIsMoveZ1 = getstatus(e.status);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the same name list and last-digit channel rule as `shutdown`, but to the
        /// `zNbWrYowfP` group and only when `ModelType` is 测试. It writes the same Z1 properties.
        /// </summary>
        void tiprefresh(HXAxis e)
        {
            string Name = e.Name;
            switch (Name)
            {
                case "C1":
                case "Y2":
                case "Z2":
                case "Z1":
                case "C2":
                case "CP0X":
                case "CR1H":
                case "WH1":
                    {
                        if (MethodAction.Instance.ModelType == ModelType.测试)
                        {
                            bool on = int.TryParse(Name.Substring(Name.Length - 1), out int suffix) && selectedChannel == suffix;
                            if (on)
                            {
                                AxisPosZ1 = e.pos;
                                AxisIsMoveZ1 = getstatus(e.status);
                            }
                        }
                    }
                    break;
            }
        }

        //夹爪
        void gripperrefresh(HXAxis e)
        {
            string Name = e.Name;
            // The comparisons are exact and case-sensitive, so only `"WH"` and `"WS"` match;
            // `"WH1"` from another group would not. Any other name leaves the gripper properties
            // unchanged.
            if (Name == "WH")
            {
                AxisPosGrab = e.pos;
                AxisIsMoveGrab = getstatus(e.status);
            }
            else if (Name == "WS")
            {
                AxisPosGrabRotate = e.pos;
                AxisIsMoveGrabRotate = getstatus(e.status);
            }
        }
    }
}

/*
 * Starts movement of one motion axis when a button in the device calibration view is pressed.
 * MovingBtn reads the pressed element's Tag and matches it against pairs of localized strings from
 * LoadString to pick an axis group. It then asks MjVWdabiCj to start that axis by its AxisType
 * name. The item selected in head chooses between two axis sets. The equipment model from
 * MethodAction, the channel list and the liquid-volume checkbox narrow the choice further.
 */
using DataRWDalDrive;
using PropertyChanged;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DriverLib.Engine;

using DriverLibrary;

using DriverManager;

using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// 设备校准
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Mouse handler shared by several buttons; the Tag string, not the sender's identity,
        /// decides which axis moves. A Tag that matches none of the strings starts nothing.
        /// </summary>
        private void MovingBtn(object sender, MouseButtonEventArgs e)
        {
            // When head shows the item matching LoadString(792), the Y1/Z1/P1 axes are used; any
            // other selection uses Y2/Z2/P2.
            if (head.SelectedItem.ToString() == LoadString(792))
            {
                // The cast assumes every wired sender is a FrameworkElement whose Tag holds a
                // string.
                var x = (string)((FrameworkElement)sender).Tag;

                // Each axis group answers to two Tag strings, so both buttons of a pair start the
                // same axis.
                if (x == LoadString(1828) || x == LoadString(1804))
                {
                    this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.X1.ToString());
                }
                else if (x == LoadString(1746) || x == LoadString(1774))
                {
                    this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.Y1.ToString());
                }
                else if (x == LoadString(1702) || x == LoadString(1722))
                {
                    // The model is queried again in each branch rather than cached, so each test
                    // reads the current value.
                    if (MethodAction.Instance.InsertEquipmentType() == DriverLib.Engine.ModelType.IlluminaTape)
                    {
                        // SelectedIndex is zero-based, so adding one maps the list to CH1–CH8. No
                        // selection (-1 becomes 0) or an index past 7 matches no case and starts
                        // nothing.
                        switch (channel.SelectedIndex + 1)
                        {
                            case 1:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH1.ToString());
                                break;
                            case 2:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH2.ToString());
                                break;
                            case 3:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH3.ToString());
                                break;
                            case 4:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH4.ToString());
                                break;
                            case 5:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH5.ToString());
                                break;
                            case 6:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH6.ToString());
                                break;
                            case 7:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH7.ToString());
                                break;
                            case 8:
                                this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.CH8.ToString());
                                break;
                        }
                    }
                    else if (MethodAction.Instance.InsertEquipmentType() == DriverLib.Engine.ModelType.IlluminaNovaSeqPlusP_Dual)
                    {
                        // On this model the Z button stops Z movement for axis set 1, addressed
                        // through its hash, instead of starting an axis.
                        var lock1dylmoveMod = (AxisSet)MjVWdabiCj.GetAxisSet(1);
                        zNbWrYowfP.StopMoveZ(GetAxis_Hash(lock1dylmoveMod));
                    }
                    else
                    {
                        this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.Z1.ToString());
                    }
                }
                else if (x == LoadString(1854) || x == LoadString(1884))
                {
                    // The P axis starts only on models other than IlluminaTape and only while
                    // chkLiquidVolume is unchecked; a null (indeterminate) state counts as
                    // unchecked.
                    if (MethodAction.Instance.InsertEquipmentType() != DriverLib.Engine.ModelType.IlluminaTape
                        && (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value))
                    {
                        this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.P1.ToString());
                    }
                }
            }
            else
            {
                // Same Tag matching as above, but for the second axis set.
                var x = (string)((FrameworkElement)sender).Tag;

                if (x == LoadString(1828) || x == LoadString(1804))
                {
                    this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.X1.ToString());
                }
                else if (x == LoadString(1746) || x == LoadString(1774))
                {
                    // X1 is shared by both sets, while Y switches to Y2 here.
                    this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.Y2.ToString());
                }
                else if (x == LoadString(1702) || x == LoadString(1722))
                {
                    // IlluminaTape has no Z2 movement here, so its Z buttons do nothing in this
                    // branch.
                    if (MethodAction.Instance.InsertEquipmentType() != DriverLib.Engine.ModelType.IlluminaTape)
                    {
                        this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.Z2.ToString());
                    }
                }
                else if (x == LoadString(1854) || x == LoadString(1884))
                {
                    // Same model and checkbox rule as the P1 case, applied to P2.
                    if (MethodAction.Instance.InsertEquipmentType() != DriverLib.Engine.ModelType.IlluminaTape
                        && (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value))
                    {
                        this.MjVWdabiCj.MoveStartByAxis(DriverLibrary.AxisType.P2.ToString());
                    }
                }
            }
        }
    }
}

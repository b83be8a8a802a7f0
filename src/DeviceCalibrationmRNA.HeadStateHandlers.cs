/*
 * Two callback handlers turn device state events into the control's bindable properties, which the
 * PropertyChanged attribute turns into change notifications. HXState_mRNA takes machine-wide
 * values: it converts the mode number to MachineModes, and it shows the alarm text unless the
 * alarm service has a recent module error. HXState first uses the axis id to choose position or
 * moving-flag data, then uses the device id to choose which axis property receives it. Events for
 * ids not handled are ignored.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverLib.Engine.Calibration;
using System.Windows.Controls.WpfPropertyGrid;
using PropertyChanged;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface]
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// HXState_mRNA 回调事件
        /// </summary>
        /// <param name="e"></param>
        public void HXState_mRNA(HXStateEventArgs e)
        {
            switch (e.DataName)
            {
                case stEnum.CurrentMode:
                    // Enum.ToObject converts the raw number without checking it, so a number that
                    // MachineModes does not define is still stored as that value and does not
                    // throw.
                    AxisPosMode = (MachineModes)Enum.ToObject(typeof(MachineModes), e.DataValue);
                    break;
                case stEnum.CurrentAlarmMessage:
                    // The incoming text becomes the default message; the block below may replace
                    // it before the final assignment.
                    var Message = AxisMessage = (string)e.DataValue;
                    // The Count() check keeps the last-index lookup from reaching -1 on an empty
                    // list. Only the newest error is considered, and only if it is under 30
                    // minutes old: an error logged at 10:00 replaces the message for an event at
                    // 10:20, but not for one at 10:31.
                    if (alarmService.HasModuleError && alarmService.GetErrors().Count() > 0 && alarmService.GetErrors()[alarmService.GetErrors().Count() - 1].Time > DateTime.Now.AddMinutes(-30))
                    {
                        var lastmessage = alarmService.GetErrors()[alarmService.GetErrors().Count() - 1].Message;
                        Message = lastmessage;
                    }
                    AxisMessage = Message;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// HxState 回调事件
        /// </summary>
        /// <param name="e"></param>
        public void HXState(HXAxis e)
        {
            // Axis ids not named below fall to default, so the event changes nothing.
            switch ((stEnum)Enum.ToObject(typeof(stEnum), e.HXAxisId))
            {
                // FB X
                case stEnum.DriveFB:
                    // Each device id picks one axis property; an id not listed leaves every
                    // property unchanged.
                    switch (e.HXDeviceId)
                    {
                        case 147:
                            AxisPosX = e.FPosition;
                            break;
                        case 247:
                            AxisPosZ1 = e.FPosition;
                            break;

                        case 347:
                            AxisPosY1 = e.FPosition;
                            break;
                        case 447:
                            AxisPosZ2 = e.FPosition;
                            break;
                        case 547:
                            AxisPosY2 = e.FPosition;
                            break;
                        case 647:
                            AxisPosS1 = e.FPosition;
                            break;
                        case 747:
                            AxisPosS2 = e.FPosition;
                            break;
                        case 847:
                            AxisPosGrabFB = e.FPosition;
                            break;
                        case 947:
                            AxisPosGrab = e.FPosition;
                            break;
                        case 1047:
                            AxisPosGrabUD = e.FPosition;
                            break;
                        case 1147:
                            AxisPosGrabRotate = e.FPosition;
                            break;
                    }

                    break;
                case stEnum.DriveMove:
                    // This uses the same device-id-to-axis table as the position switch, so adding
                    // an axis means adding a case to both.
                    switch (e.HXDeviceId)
                    {
                        case 147:
                            // A zero NValue gives false and any nonzero number gives true.
                            AxisIsMoveX = Convert.ToBoolean(e.NValue);
                            break;
                        case 247:
                            AxisIsMoveZ1 = Convert.ToBoolean(e.NValue);
                            break;
                        case 347:
                            AxisIsMoveY1 = Convert.ToBoolean(e.NValue);
                            break;
                        case 447:
                            AxisIsMoveZ2 = Convert.ToBoolean(e.NValue);
                            break;
                        case 547:
                            AxisIsMoveY2 = Convert.ToBoolean(e.NValue);
                            break;
                        case 647:
                            AxisIsMoveS1 = Convert.ToBoolean(e.NValue);
                            break;
                        case 747:
                            AxisIsMoveS2 = Convert.ToBoolean(e.NValue);
                            break;
                        case 847:
                            AxisIsMoveGrabFB = Convert.ToBoolean(e.NValue);
                            break;
                        case 947:
                            AxisIsMoveGrab = Convert.ToBoolean(e.NValue);
                            break;
                        case 1047:
                            AxisIsMoveGrabUD = Convert.ToBoolean(e.NValue);
                            break;
                        case 1147:
                            AxisIsMoveGrabRotate = Convert.ToBoolean(e.NValue);
                            break;
                    }

                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Handles machine status reports for the HX side of this calibration control, and only the
 * HaveAlarm report changes anything. On an alarm it shows the three HX alarm icons and sets the
 * reconnect icon state to Visible. If a waiter is flagged through IsWaitFeedBack, it also clears
 * that flag and signals m_are_HX so the waiting code can continue.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl, INotifyPropertyChanged
    {


        #region 页面数据
        private string MHGate_Status = "心跳"; /// 烤箱门

        private string MHCover_Status = "心跳"; /// 烤箱盖

        private string SJHPBack_Status = "心跳"; /// 切换机械手

        /// <summary>
        /// Starts collapsed; the HaveAlarm branch below is the only place in this file that makes
        /// it Visible.
        /// </summary>
        private Visibility IconReConnect_HX = Visibility.Collapsed;  /// 控制摆放位置按钮轮廓显示

        /// <summary>
        /// CallerMemberName fills in the calling member's name when none is passed, and the
        /// null-conditional invoke does nothing while no handler is subscribed.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
        #endregion 页面数据

        #region 页面控制事件
        /// <summary>
        /// Every status other than HaveAlarm leaves the view untouched, arg2 is never read, and the
        /// method returns true whatever status arrives.
        /// </summary>
        private async Task<bool> OnMachineStatusEvent_HX(MachineStatus status, string arg2) /// 机箱状态回调
        {
            switch (status)
            {
                case MachineStatus.Disconnected:
                    break;
                case MachineStatus.Connected:
                    break;
                case MachineStatus.MachineIdle:
                    break;  
                case MachineStatus.MachineBusy:
                    break;  
                case MachineStatus.ParamChangeSuccess:   
                    break;
                case MachineStatus.ParamChangeFailed: 
                    break;
                case MachineStatus.HaveAlarm: /// 异常
                    R.imgIcon_HX_1.Visibility = Visibility.Visible;
                    R.imgIcon_HX_2.Visibility = Visibility.Visible;
                    R.imgIcon_HX_3.Visibility = Visibility.Visible;
                    IconReConnect_HX = Visibility.Visible;
                    // Clearing the flag before signalling means a second alarm does not signal
                    // m_are_HX again until IsWaitFeedBack is set back to true.
                    if (IsWaitFeedBack == true)
                    {
                        IsWaitFeedBack = false;
                        m_are_HX.Set();
                    }
                    break;
                case MachineStatus.HandleOffline: /// 脱机
                    break;
                default:
                    break;
            }
            return true;
        }
        #endregion 页面控制事件
    }
}

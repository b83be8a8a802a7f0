/*
 * Handles this calibration view's Next button and its load event. Next checks the target position,
 * picks an X axis on grips1 or grips2 from the selected head, moves it, and shows the result as a
 * global message. On load, the view connects its components, sets stopStatusPoll, and then
 * initialises MethodAction.Instance.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using HandyControl.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Only a positive number passes. Empty text, or text that is not a number, shows the
            // message too.
            if (!(double.TryParse(tbGrabDestPos.Text, out double grabDest) && grabDest > 0))
            {
                Growl.InfoGlobal("请输入正确的目标位置！");
                return;
            }
            // The head list items must parse as integers. Only heads 4 and 5 start a move; any
            // other value ends the handler without a message.
            int headindex = int.Parse(head.SelectedItem.ToString());
            if (headindex == 4)
            {
                float destpos = float.Parse(tbGrabDestPos.Text);//下一排吸起后目标位置
                HXAxis xAx_dagang = (HXAxis)grips1.GetAxis(AxisType.XAxis_120.ToString());
                bool flag = false;
                // Below the axis's UpperPos the fourth argument is 30, otherwise it is 100. For
                // example, a target of 50 with UpperPos 80 passes 30.
                if (destpos < xAx_dagang.UpperPos)
                {
                    flag = grips1.SetPos(AxisType.XAxis_120.ToString(), destpos, 100, 30f, 10);
                }
                else
                {
                    flag = grips1.SetPos(AxisType.XAxis_120.ToString(), destpos, 100, 100f, 10);
                }
                Growl.InfoGlobal("下视X轴运动:" + (flag ? "成功" : "失败"));
            }
            else if (headindex == 5)
            {
                float destpos = float.Parse(tbGrabDestPos.Text);
                HXAxis xAx_yuanHX = (HXAxis)grips2.GetAxis(AxisType.XAxis_117.ToString());
                bool flag = false;
                if (destpos < xAx_yuanHX.UpperPos)
                {
                    // This follows the same rule as head 4, but on grips2's XAxis_117, and passes
                    // 5 as the last argument instead of 10.
                    flag = grips2.SetPos(AxisType.XAxis_117.ToString(), destpos, 100, 30f, 5);
                }
                else
                {
                    flag = grips2.SetPos(AxisType.XAxis_117.ToString(), destpos, 100, 100f, 5);
                }
                Growl.InfoGlobal("下视X轴运动:" + (flag ? "成功" : "失败"));
            }
        }

        private void Form_Load(object sender, RoutedEventArgs e)
        {
            // The connect handler runs directly with null sender and event arguments, and it
            // finishes before stopStatusPoll is set and MethodAction is initialised.
            btnConnectComponents_Click(null, null);
            stopStatusPoll = true;
            MethodAction.Instance.Init();
        }

        private void form_Load(object sender, RoutedEventArgs e)
        {

        }

        private void btnCalibrate_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnCalPhotoPix_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}

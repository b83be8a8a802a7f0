using DriverLibrary;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        /// <summary>
        /// 按钮松开时候，停止运行
        /// </summary>
        private void AxisButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The head is chosen at release time (the first, index 0, is the left one), so switching
            // the head while a button is held stops the axis of the newly selected head rather than
            // the one that was jogged.
            bool isLeft = head.SelectedIndex == 0;
            string tag = (string)((FrameworkElement)sender).Tag;

            switch (tag)
            {
                // Plus and minus share one stop, since releasing either direction halts the same
                // axis.
                case "变量轴+":
                case "变量轴-":
                    rBY2Jbotao.Stop((isLeft ? AxisType.Click_Z_Var : AxisType.One_Z_Var).ToString());
                    break;
                case "C轴+":
                case "C轴-":
                    rBY2Jbotao.Stop((isLeft ? AxisType.Click_C : AxisType.One_C).ToString());
                    break;
                case "调试轴+":
                case "调试轴-":
                    rBY2Jbotao.Stop(AxisType.Debug_Intval.ToString());
                    break;
                case "X+":
                case "X-":
                    rBY2Jbotao.Stop(AxisType.X.ToString());
                    break;
                case "Z+":
                case "Z-":
                    // While liquid-level detection is checked, releasing Z does not stop the
                    // vertical axis, so the motion is left to end on its own.
                    if (chkLiquidVolume.IsChecked != true)
                        rBY2Jbotao.Stop((isLeft ? AxisType.Click_Z : AxisType.One_Z_W).ToString());
                    break;
            }
        }

        /// <summary>
        /// 长按手动调整步进轴
        /// </summary>
        private void AxisButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            switch ((string)((FrameworkElement)sender).Tag)
            {
                //调试轴
                case "调试轴-":
                    rBY2Jbotao.Motion((AxisType.Debug_Intval).ToString(), -1);
                    break;
                case "调试轴+":
                    rBY2Jbotao.Motion((AxisType.Debug_Intval).ToString(), 1);
                    break;
                //C轴
                case "C轴+":
                    // The press jogs the C axis of the selected head, the same axis that release
                    // stops.
                    rBY2Jbotao.Motion((head.SelectedIndex == 0 ? AxisType.Click_C : AxisType.One_C).ToString(), 1);
                    break;
                case "C轴-":
                    rBY2Jbotao.Motion((head.SelectedIndex == 0 ? AxisType.Click_C : AxisType.One_C).ToString(), -1);
                    break;
                case "一次吸":
                    // Pipetting routines run on a background task so the UI thread stays
                    // responsive; the returned result is not observed here.
                    Task.Factory.StartNew<bool>(AspirateOnce);
                    break;
                case "一次吸清洗泵":
                    Task.Factory.StartNew<bool>(AspirateOnceWashPump);
                    break;
                case "二次吸零点":
                    Task.Factory.StartNew<bool>(AspirateTwiceZero);
                    break;
                case "二次吸光电":
                    Task.Factory.StartNew<bool>(AspirateTwicePhotoelectric);
                    break;
            }
        }
    }
}

/*
 * Provides a WPF test panel for the motion status lamp. The user edits a status value in a
 * property grid and clicks a button to send it; the lamp command runs on a background task, and
 * its outcome is shown in a dialog. The grid and the click handler share one StatusLampParam
 * instance.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionStatusLamp.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionStatusLamp : UserControl
    {
        private StatusLampParam statusLampParam;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test_MotionStatusLamp()
        {
            this.statusLampParam = new StatusLampParam();
            InitializeComponent();
            // The grid edits this same instance, so each click sends whatever Status value the
            // user last entered.
            this.PropertyGrdid_StatusLamp.SelectedObject = this.statusLampParam;
        }

        /// <summary>
        /// 运动状态灯测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Button_StatusLamp_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // The blocking lamp call runs off the UI thread; the result assigned inside the lambda
            // is read after the await resumes.
            await Task.Factory.StartNew(() => { result = MethodAction.Instance.StatusLamp(this.statusLampParam.Status); });

            // Result values other than Timeout, Normal and Stop show no dialog.
            if (result.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("运动状态灯超时", "警告", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Normal)
            {
                MessageBox_HX.ShowDialog("运动状态灯读取成功", "警告", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("运动状态灯读取失败" + "\r\n" + result.AlarmInfo, "警告", EMessageBoxButton_HX.OK);
            }
        }
    }

    /// <summary>
    /// Holds the value edited in the property grid; Status starts at 0.
    /// </summary>
    public class StatusLampParam
    {
        public int Status { set; get; }

        public StatusLampParam()
        {
            this.Status = 0;
        }
    }
}

/*
 * Runs a controller shake action from a WPF test panel and reports its outcome in a dialog. The
 * property grid edits the same parameter instance that the click handler reads, so grid edits are
 * what get sent.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using MahApps.Metro.Controls;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionShake.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionShake : UserControl
    {
        MotionShakeParam st = new MotionShakeParam();
        public Test_MotionShake()
        {
            this.InitializeComponent();

            this.PropertyGrdid_StatusLamp.SelectedObject = st;
        }

        private async void button_using_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // The blocking shake call runs off the UI thread; after the await, the code resumes on
            // the UI context, so the dialogs can be shown.
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.Shake(st.speed, st.time);
            });

            // Any other result value shows no message.
            if (result.Result == ResultType.Finish)
            {
                MessageBox_HX.ShowDialog("控制器动作执行完成!", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("控制器动作执行失败:" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            else if(result.Result==ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("控制器动作被强行停止!", "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
    public class MotionShakeParam
    {
        /// <summary>
        /// These defaults (speed 2, time 10) are what the grid shows first.
        /// </summary>
        public float speed { get; set; } = 2;
        public float time { get; set; } = 10;
    }
}

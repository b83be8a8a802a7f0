/*
 * A WPF user control that shows a GripperRotateParam in a property grid and passes its angle and
 * speed to MethodAction.Instance.GripperRotate when Start is clicked. Because the grid edits that
 * same instance, each click uses the most recently entered values.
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
    /// Test_MotionGripperRotate.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionGripperRotate : UserControl
    {
        public Test_MotionGripperRotate()
        {
            InitializeComponent();
            this.PropertyGrdid_GripperRotate.SelectedObject = this.gripperRotateParam;
        }
        private GripperRotateParam gripperRotateParam = new GripperRotateParam();
        private async void Btn_Start_Click(object sender, RoutedEventArgs e)
        {
            HxResult result;
            // The blocking call runs on a thread-pool task so the UI stays responsive, and the
            // await resumes on the UI thread, where the dialogs can be shown.
            result = await Task.Factory.StartNew(() => { return MethodAction.Instance.GripperRotate(gripperRotateParam.angle, gripperRotateParam.speed); });

            // Any result other than these three falls through without a message.
            if (result.Result == ResultType.报错)
            {
                MessageBox_HX.ShowDialog("吸嘴旋转任务异常:" + result.AlarmInfo, "HX提示",EMessageBoxButton_HX.OK);
                return;
            }
            if (result.Result == ResultType.取消)
            {
                MessageBox_HX.ShowDialog("吸嘴旋转任务被取消！", "HX提示",EMessageBoxButton_HX.OK);
                return;
            }
            if (result.Result == ResultType.超时)
            {
                MessageBox_HX.ShowDialog("吸嘴旋转任务超时！", "HX提示",EMessageBoxButton_HX.OK);
                return;
            }
        }

       
    }
    /// <summary>
    /// Its angle starts at 0 and its speed at 50.
    /// </summary>
    public class GripperRotateParam
    {
        public float angle { get; set; } = 0;
        public int speed { get; set; } = 50;
    }
}

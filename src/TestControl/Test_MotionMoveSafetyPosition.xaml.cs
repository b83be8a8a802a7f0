/*
 * Lets a user edit safety-position move parameters in a property grid and send them to the motion
 * driver with a button. The driver call runs on a background task, and the awaited result then
 * picks an alert dialog for emergency, disallowed-state or failure outcomes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;

using DriverLib.Engine;
using PropertyChanged;
using System.Runtime.CompilerServices;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionMoveSafetyPosition : UserControl
    {
        private MoveSafetyPositionParam MoveSafetyPositionPara = new MoveSafetyPositionParam();


        public Test_MotionMoveSafetyPosition()
        {
            InitializeComponent();
            // The grid edits this same instance, so the values typed there are the ones the click
            // handler sends.
            PropertyGrdid_Move.SelectedObject = MoveSafetyPositionPara;
        }

        private async void Button_MoveSafeSafetyPosition(object sender, RoutedEventArgs e)
        {
            HxResult hx_r = new HxResult();
            // The blocking driver call runs off the UI thread, and after the await the dialogs are
            // shown back on the UI thread.
            await Task.Factory.StartNew(() => 
            {
                hx_r = MethodAction.Instance.MoveSafetyPosition(MoveSafetyPositionPara.armId, MoveSafetyPositionPara.inPositionCheckEnable, MoveSafetyPositionPara.x, MoveSafetyPositionPara.y);
            });

            // Only these three result types show a dialog, and any other result returns silently.
            if (hx_r.Result == ResultType.EMERGENCY)
            {
                MessageBox_HX.ShowDialog("已经急停!!", "系统提示", EMessageBoxButton_HX.OK);
            }
            else if (hx_r.Result == ResultType.OPERATION_FAILED)
            {
                MessageBox_HX.ShowDialog("当前状态不允许该操作!!", "系统提示", EMessageBoxButton_HX.OK);
                return;
            }
            else if (hx_r.Result == ResultType.FAILED)
            {
                MessageBox_HX.ShowDialog("移动准备位置失败!!!\r\n" + hx_r.AlarmInfo, "系统提示", EMessageBoxButton_HX.OK);
                return;
            }
        }
    }

    public class MoveSafetyPositionParam
    {
        public float x { get; set; }

        public float y { get; set; }

        public int armId { get; set; } = 0;

        public bool inPositionCheckEnable { get; set; } = true;
    }
}

/*
 * A WPF control that binds a MoveParam to a property grid and sends its x, y and arm id to
 * MethodAction.Instance.Move when the button is clicked. The move runs on a background task, and a
 * hint dialog is then chosen from the returned result type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;
using DriverLib.Engine;
using DriverLibrary;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionMove.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionMove : UserControl
    {
        private MoveParam Param = new MoveParam();
        public Test_MotionMove()
        {
            InitializeComponent();
            // The grid edits this same Param instance, so the click handler reads whatever values
            // the user last entered.
            this.PropertyGrdid_Move.SelectedObject = Param;
        }

        private async void Btn_Move_Click(object sender, RoutedEventArgs e)
        {
            var result = new HxResult();
            // Move runs off the UI thread, and result is read only after the await completes.
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.Move(Param.x, Param.y, Param.armId);
            });
            // Result types other than these three show no dialog.
            if (result.Result == ResultType.TargetMatch)
            {
                MessageBox_HX.ShowDialog("到达目标点!",Constraint.HINT);
            }
            else if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("成功!运动已由MES发起确认!", Constraint.HINT);
            }
            else if (result.Result == ResultType.Empty)
            {
                MessageBox_HX.ShowDialog("Error:或其他原因失败!"+result.AlarmInfo, Constraint.HINT);
            }

        }
    }

    public class MoveParam
    {
        public float x { set; get; } = 0;

        public float y { set; get; } = 0;

        public int armId { set; get; } = 0;

    }
}

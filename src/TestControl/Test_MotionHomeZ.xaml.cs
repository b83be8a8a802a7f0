/*
 * A WPF test panel for homing the Z axis of one arm. A property grid edits HomeZParam, whose armId
 * the home button passes to MethodAction.Instance.HomeZ on a background task. The button then
 * shows a dialog that depends on the result. The second button only sets IsStop.
 */
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionHomeZ.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionHomeZ : UserControl
    {
        private AxesComp mAxes = ComponentsManager.Instance.ComponentDic["Axes"] as AxesComp;
        public HomeZMParam HomeZParam { get; set; } = new HomeZMParam();
        public class HomeZMParam
        {
            /// <summary>
            /// The default arm is the first entry of ArmIds, read each time a HomeZMParam is
            /// constructed, so here when the control is created.
            /// </summary>
            public int armId { get; set; } = MethodAction.Instance.ArmIds[0];
            public HomeZMParam()
            {
            }
        }
        public Test_MotionHomeZ()
        {
            InitializeComponent();
            // The grid edits this same HomeZParam instance, so a changed armId is the one
            // Button_Click sends to HomeZ.
            PropertyGrdid_HomeParam.SelectedObject = HomeZParam;
        }
        public PosChoice posChoice { get; set; } = new PosChoice();
        public bool IsStop { get; set; } = false;
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            HxResult pHxResult = new HxResult();
            // HomeZ runs off the UI thread so the window stays responsive, and the await resumes
            // on the UI thread for the dialogs.
            await Task.Factory.StartNew(() => { pHxResult = MethodAction.Instance.HomeZ(HomeZParam.armId); });
            // A result other than Success, Abort or Interrupt shows no dialog.
            if (pHxResult.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("Home执行完成！","信息",EMessageBoxButton_HX.OK); 
            }
            else if(pHxResult.Result == ResultType.Abort)
            {

                MessageBox_HX.ShowDialog("Home执行异常：" + pHxResult.AlarmInfo, "信息", EMessageBoxButton_HX.OK);
            }
            else if (pHxResult.Result == ResultType.Interrupt)
            {
                MessageBox_HX.ShowDialog("Home执行打断！", "信息", EMessageBoxButton_HX.OK);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // This handler only sets the flag and calls nothing else.
            IsStop = true;
        }
    }
}

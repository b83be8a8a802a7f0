/*
 * A WPF user control that shows an editable parameter object in a property grid and, on a button
 * click, queries the existence status for the entered name away from the UI thread, then reports
 * the outcome. An Ok result writes the details, one per line, into the status text box and shows a
 * dialog; Warning and Error results show dialogs only, the Error one including the alarm info.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionGetExistStatus : UserControl
    {
        private GetExistStatusParam uut;

        public Test_MotionGetExistStatus()
        {
            InitializeComponent();
            // The same instance backs the property grid, so name edits are read at click time.
            this.uut = new GetExistStatusParam
            {
            };
            this.PropertyGrdid_GetExistStatus.SelectedObject = this.uut;
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // Await resumes on the UI thread, so the text box update below needs no dispatcher.
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.GetExistStatus(uut.name);
            });

            if (result.Result == ResultType.Ok)
            {
                txtCurrentStatus.Text = string.Join("\n",result.Details);
                MessageBox_HX.ShowDialog("运行成功", "警告", EMessageBoxButton_HX.OK);
                return;
            }

            if (result.Result == ResultType.Warning)
            {
                MessageBox_HX.ShowDialog("当前状态存在警告信息，请注意", "警告", EMessageBoxButton_HX.OK);
                return;
            }
            // Any other result value falls through without a message.
            if (result.Result == ResultType.Error)
            {
                MessageBox_HX.ShowDialog($"运行出错：{result.AlarmInfo}", "警告",EMessageBoxButton_HX.OK);
                return;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

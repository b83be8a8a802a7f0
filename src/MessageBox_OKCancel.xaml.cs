using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// MessageBox_OKCancel.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBox_OKCancel : MetroWindow
    {
        /// <summary>
        /// 初始化弹出框对象
        /// </summary>
        /// <param name="mess">提示语</param>
        /// <param name="title">标题</param>
        /// <param name="style">按钮类型</param>
        public MessageBox_OKCancel(string mess, string title, EMessageBoxButton_HX style)
        {
            InitializeComponent();
            ShowMessage_tbx.Text = mess;
            this.Title = title;
            SureBtn.Focus();
            // Only the OK style hides Cancel; any other style value keeps both buttons visible.
            bool Can=style == EMessageBoxButton_HX.OK;
            if (Can) CancelBtn.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void beh_row_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog already closes it, so
            // ShowDialog returns false here; the explicit Close keeps the handler working when the
            // window was opened with Show.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 点击确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void beh_col_OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns true from ShowDialog, the only path that confirms; closing by the title bar
            // gives false.
            this.DialogResult = true;
            this.Close();
        }
       
    }
}

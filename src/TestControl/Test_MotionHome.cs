namespace DriverTest.UIView.TestControl
{
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.WpfPropertyGrid;
    using DriverLib.Engine;
    using DriverManager;
    using PropertyChanged;

    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionHome : UserControl
    {
        private AxesComp axesComp;

        public TestParam testParam;

        private bool isLanguageSwitched;

        public Test_MotionHome()
        {
            HomeParam = new HomeMParam();
            posChoice = new PosChoice();
            InitializeComponent();
            PropertyGrdid_HomeParam.SelectedObject = HomeParam;
        }

        #region Property

        public HomeMParam HomeParam { get; set; }

        public PosChoice posChoice { get; set; }

        public bool IsStop { get; set; }

        #endregion

        #region Event handler

        private async void BtnHome_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.Home(HomeParam); });
            if (hxResult.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("天线Home超时", "Info", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Pass)
            {
                MessageBox_HX.ShowDialog("天线Home成功", "Info", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Error)
            {
                MessageBox_HX.ShowDialog("天线Home失败\r\n" + hxResult.AlarmInfo, "Info", EMessageBoxButton_HX.OK);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        private void PropertyGrdid_HomeParam_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if ((string)((PropertyItem)e.Property).DisplayName == "Select Area")
            {
                int num = int.Parse(testParam.Id);
                testParam.AxisZ = new float[num];
                PropertyGrdid_HomeParam.SelectedObject = null;
                PropertyGrdid_HomeParam.SelectedObject = testParam;
            }
        }

        private async void TestLanguage_ClickAsync(object sender, RoutedEventArgs e)
        {
            if (!isLanguageSwitched)
            {
                MethodAction.Instance.Language = "Chinese";
            }
            else
            {
                MethodAction.Instance.Language = "English";
            }
            isLanguageSwitched = !isLanguageSwitched;

            HxResult hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.TestLanguage(); });
            if (hxResult.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("天线Home超时", "Info", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Pass)
            {
                MessageBox_HX.ShowDialog("天线Home成功", "Info", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Error)
            {
                MessageBox_HX.ShowDialog("天线Home失败\r\n" + hxResult.AlarmInfo, "Info", EMessageBoxButton_HX.OK);
            }
        }

        #endregion
    }
}

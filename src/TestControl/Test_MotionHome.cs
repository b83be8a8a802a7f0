namespace DriverTest.UIView.TestControl
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.WpfPropertyGrid;
    using System.Windows.Markup;
    using DriverLib.Engine;
    using DriverManager;
    using PropertyChanged;

    [AddINotifyPropertyChangedInterface]
    public class Test_MotionHome : UserControl, IComponentConnector
    {
        private AxesComp axesComp;

        public TestParam testParam;

        private bool isLanguageSwitched;

        internal HXPropertyGrid PropertyGrdid_PosChoice;

        internal HXPropertyGrid PropertyGrdid_HomeParam;

        internal Button TestLanguage;

        private bool _contentLoaded;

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

        #region Auto-Generated InitializeComponent

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/TestControls;component/uiview/testcontrol/test_motionhome.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.PropertyGrdid_PosChoice = (HXPropertyGrid)target;
                    break;
                case 2:
                    this.PropertyGrdid_HomeParam = (HXPropertyGrid)target;
                    break;
                case 3:
                    ((Button)target).Click += this.BtnHome_Click;
                    break;
                case 4:
                    ((Button)target).Click += this.Button_Click_1;
                    break;
                case 5:
                    this.TestLanguage = (Button)target;
                    this.TestLanguage.Click += this.TestLanguage_ClickAsync;
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }
        #endregion
    }
}

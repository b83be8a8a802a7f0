/*
 * WPF panel code-behind that, when constructed, takes the "TipsComp" entry from the
 * ComponentsManager singleton's component dictionary, stores it and exposes it through viewModel,
 * then builds the XAML controls.
 */
namespace DriverTest.UIView.TestControl
{
    using DriverLibrary;
    using DriverManager;
    using DriverManager.DriverLibrary;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    public partial class Test_MotionControlPanel : UserControl
    {
        private TipsComp m_TipsComp;

        /// <summary>The tips of the head, as the channel resets count them.</summary>
        private TipsComp viewModel => m_TipsComp;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Test_MotionControlPanel()
        {
            // The as cast stores null, rather than throwing, if the "TipsComp" entry is not a
            // TipsComp.
            this.m_TipsComp = Singleton<ComponentsManager>.Instance.ComponentDic["TipsComp"] as TipsComp;
            // Runs after the lookup, so the field is already set while the markup loads.
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Btn_AspirateS_Click(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Btn_DispenseS_Click(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

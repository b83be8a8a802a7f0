/*
 * WPF user control with no logic of its own; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace DriverTest.Labware
{
    /// <summary>
    /// TaskMethod.xaml 的交互逻辑
    /// </summary>
    public partial class TaskMethod : UserControl
    {
        public TaskMethod()
        {
            InitializeComponent();
        }
    }
}

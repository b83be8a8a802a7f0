/*
 * WPF user control exposing a 3D cube and a label as dependency properties, so XAML can set or
 * bind them; the code does nothing beyond loading the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.Labware
{
    /// <summary>
    /// PlateLabware.xaml 的交互逻辑
    /// </summary>
    public partial class PlateLabware : UserControl
    {
        /// <summary>
        /// Registered as "PlateCube" with no metadata, so the value is null until set, and bindings
        /// use that name.
        /// </summary>
        public static readonly DependencyProperty plateCubeProperty =
                  DependencyProperty.Register("PlateCube", typeof(ThreeDCube), typeof(PlateLabware));
        public ThreeDCube PlateCube
        {
            get { return (ThreeDCube)GetValue(plateCubeProperty); }
            set { SetValue(plateCubeProperty, value); }
        }

        /// <summary>
        /// Registered the same way as "PlateText", so the label defaults to null.
        /// </summary>
        public static readonly DependencyProperty plateTextProperty =
                  DependencyProperty.Register("PlateText", typeof(Label), typeof(PlateLabware));
        public Label PlateText
        {
            get { return (Label)GetValue(plateTextProperty); }
            set { SetValue(plateTextProperty, value); }
        }
        public PlateLabware()
        {
            InitializeComponent();
        }
    }
}

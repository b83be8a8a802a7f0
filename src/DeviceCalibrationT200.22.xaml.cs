using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using static DriverTest.UIView.ViewBuilder;

namespace DriverTest.UIView
{
    /// <summary>
    /// The jobs of the screen that open the motion-test window or show its parameter grid.
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        internal HXPropertyGrid PgEdit;
        private object mparm;

        partial void AddMotionTestElements(Panel root)
        {
            idBtnMethodTest.Click += btnMethod_Click;

            var aspirateParam = AddElement<RadioButton>(root, "rbAspirateParam");
            aspirateParam.Tag = "Tag2";
            aspirateParam.Checked += RadioButton_Checked;
            var dispenseParam = AddElement<RadioButton>(root, "rbDispenseParam");
            dispenseParam.Tag = "Tag4";
            dispenseParam.Checked += RadioButton_Checked;
            PgEdit = AddElement<HXPropertyGrid>(root, "PgEdit");
        }

        private void btnMethod_Click(object sender, RoutedEventArgs e)
        {
            MethodWindow methodWindow = new MethodWindow();
            WindowHelper.ShowWindow(methodWindow);
        }

        /// <summary>
        /// The tag decides which stored motion parameter object the property grid edits. Edits made
        /// in the grid change that object, not the fixed values the test buttons build.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton button = sender as RadioButton;
            // Button.Tag is an object, so only a string equal to "Tag2" or "Tag4" matches. Any
            // other tag leaves mparm as it was, and the grid keeps showing the last selection.
            switch (button.Tag)
            {
                case "Tag2":
                    mparm = ParamManager.GetMotionParm("移液吸");
                    break;
                case "Tag4":
                    mparm = ParamManager.GetMotionParm("移液排");
                    break;
                default:
                    break;
            }
            // mparm is null only if no matching tag has been checked yet or the lookup returned
            // null. In that case the grid selection is left unchanged.
            if (mparm == null)
                return;
            PgEdit.SelectedObject = mparm;
        }
    }

    public static class WindowHelper
    {
        public static void ShowWindow(Window window)
        {
            window.Show();
        }
    }
}

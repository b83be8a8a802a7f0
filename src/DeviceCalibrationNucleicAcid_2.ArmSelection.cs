/*
 * Keeps the head and area selectors in step with the chosen arm, then refreshes the position.
 */
using System.Linq;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 核酸校准界面类，继承自UserControl，用于机械臂位置自学习
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private void IdArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only arm indices 0 and 1 are mirrored into head; higher indices leave it unchanged.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            cmbArea.ItemsSource = cok97VL9Xn.FindAll(IsPositionOfSelectedArm).Select(p => p.Name);

            // Skipped when no position matches the arm.
            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
            {
                cmbArea.SelectedIndex = 0;
            }

            RefreshPosition();
        }
    }
}

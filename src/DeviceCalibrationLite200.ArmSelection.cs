/*
 * Reacting to a new arm choice, keeps the head selector in step and refills the area list with
 * tips parameters of entries that have points for that arm.
 */
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static DriverLib.Engine.MethodAction;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : System.Windows.Controls.UserControl
    {
        private void idArmComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

            // Only arm indexes 0 and 1 are mirrored onto head; higher indexes leave head
            // unchanged.
            if (this.idArmComboBox.SelectedIndex < 2)
            {
                if (this.head.SelectedIndex != this.idArmComboBox.SelectedIndex)
                {
                    this.head.SelectedIndex = this.idArmComboBox.SelectedIndex;
                }
            }
            // Entries with null Points are skipped; choosing index 1 lists only entries whose
            // Points key equals ArmIds[1] as a string.
            this.cmbArea.ItemsSource = this.tO3N5eoUiD.FindAll(t => t.Points != null && t.Points.ContainsKey(DriverLib.Engine.MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex].ToString())).Select(t => t.TipsParams);
            // With no match the list stays empty and nothing is selected.
            if (this.cmbArea.Items != null && this.cmbArea.Items.Count > 0)
            {
                this.cmbArea.SelectedIndex = 0;
            }
            // Called last, after cmbArea has its new items and selection.
            this.lvDataBinding();
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}

/*
 * Keeps the head selection matched to the arm selection, then refills the area list with names
 * from the coordinate list that pass IsRunStepRegisterPos and refreshes positions.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverTest.UIView.Common;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationNucleicAcid_1.xaml
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        private void Head_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // With arm index 0 or 1 the head is forced back to the arm's index; from index 2
            // upward the head may differ.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            cmbArea.ItemsSource = coordList.FindAll(IsRunStepRegisterPos).Select(p => p.Name);

            // An empty filtered list leaves the area unselected before RefreshPositions runs.
            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
            {
                cmbArea.SelectedIndex = 0;
            }

            RefreshPositions();
        }
    }
}

/*
 * Handles the manual controls of the Elisa calibration view: releasing a jog button stops the axis
 * it drives, three click handlers drive a motor back and forth between two absolute positions, and
 * picking a plate in the list sets which action buttons are enabled. Buttons are told apart by
 * their Name string, and the plate buttons also by their Tag, so the names and tags in the view
 * must match these case strings exactly. Plate selection reads the loaded plate and container
 * counts from MethodAction.Instance.Info, then refreshes the plate text and calls
 * CheckSampleSetInPlate.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView;
using MahApps.Metro.Controls;
using PropertyChanged;
using System.Runtime;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace DriverTest.UIView
{
	public partial class DeviceCalibrationElisa : UserControl
    {
        #region MANUAL

        /// <summary>
        /// Runs on mouse-up, so each case only stops an axis; the two rotation cases and any name
        /// not listed stop nothing.
        /// </summary>
        private void UpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            switch (((FrameworkElement)sender).Name)
            {
                case "btnElisaShuttleRotationUp":
                    break;
                case "btnElisaShuttleRotationDown":
                    break;
                case "btnElisaMoveBackWardPlate":

                    // The Tag picks the axis: "shuttle_slot1" stops ElisaPlate, and any other Tag,
                    // null included, stops ElisaPlateSub.
                    if ((string)(((FrameworkElement)sender).Tag) == "shuttle_slot1")
                    {
                        grippersComp.StopMove(new string[] { AxisType.ElisaPlate.ToString() });
                    }
                    else
                    {
                        grippersComp.StopMove(new string[] { AxisType.ElisaPlateSub.ToString() });
                    }
                    break;
                case "btnElisaMoveFrontWardPlate":
                    if ((string)(((FrameworkElement)sender).Tag) == "shuttle_slot1")
                    {
                        grippersComp.StopMove(new string[] { AxisType.ElisaPlate.ToString() });
                    }
                    else
                    {
                        grippersComp.StopMove(new string[] { AxisType.ElisaPlateSub.ToString() });
                    }
                    break;
                // Both directions of a jog pair stop the same axis, so one stop call covers
                // whichever way it was moving.
                case "btnElisaYUp":
                    nqvvPl6rFe.StopMove(new string[] { AxisType.ElisaY.ToString() });
                    break;
                case "btnElisaYDown":
                    nqvvPl6rFe.StopMove(new string[] { AxisType.ElisaY.ToString() });
                    break;
                case "btnElisaXLeft":
                    nqvvPl6rFe.StopMove(new string[] { AxisType.ElisaX.ToString() });
                    break;
                case "btnElisaXRight":
                    nqvvPl6rFe.StopMove(new string[] { AxisType.ElisaX.ToString() });
                    break;
            }
        }
        #endregion

        private void btnElisaSetting_Click(object sender, RoutedEventArgs e)
        {
            new MethodWindow().ShowDialog();
        }

        private void OffsetSaveBtnClick(object sender, RoutedEventArgs e)
        {
            // Even counts move Motor1 to 0 and wait 1 s, odd counts move it to 60 and wait 3 s,
            // giving 100 round trips; the handler returns only after all 200 moves, about 400 s of
            // sleeps alone.
            for (int count = 0; count < 200; count++)
            {
                if (count % 2 == 0)
                {
                    nqvvPl6rFe.AbsMove("Motor1", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    nqvvPl6rFe.AbsMove("Motor1", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        /// <summary>
        /// Same 200-move cycle between 0 and 60 with the same waits, but on Motor2.
        /// </summary>
        private void btnCalibrationSave_Click(object sender, RoutedEventArgs e)
        {
            for (int count = 0; count < 200; count++)
            {
                if (count % 2 == 0)
                {
                    nqvvPl6rFe.AbsMove("Motor2", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    nqvvPl6rFe.AbsMove("Motor2", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        /// <summary>
        /// Same 200-move cycle between 0 and 60 with the same waits, but on Motor3.
        /// </summary>
        private void ElisaMoveToClick(object sender, RoutedEventArgs e)
        {
            for (int count = 0; count < 200; count++)
            {
                if (count % 2 == 0)
                {
                    nqvvPl6rFe.AbsMove("Motor3", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    nqvvPl6rFe.AbsMove("Motor3", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        private void btnOffsetSave_Click(object sender, RoutedEventArgs e)
        {
        }

        private void TextBox_Checker(object sender, TextChangedEventArgs e)
        {
		}

        private void SelectedPlate(object sender, SelectionChangedEventArgs e)
        {
	        bool isReadWells = true;
	        // SelectedIndex is -1 when nothing is selected, so the buttons and plate text are then
	        // left as they were.
	        isReadWells = listviewPlate.SelectedIndex >= 0;

	        if (isReadWells)
	        {
		        // A "None" entry enables only check-and-apply.
		        if (listviewPlate.SelectedItem.ToString() == "None")
		        {
			        idBtnMoveTo.IsEnabled = false;
			        idBtnCalculate.IsEnabled = false;
			        idBtnCheckAndApply.IsEnabled = true;
		        }
		        else
		        {
			        // The first loaded count × container quantity entries enable all three
			        // buttons; with 2 plates of 3 containers, index 5 gives 6 > 6 false (all
			        // enabled), index 6 gives 7 > 6 true (only move-to).
			        bool sampleInCurrPlate = (listviewPlate.SelectedIndex + 1) > MethodAction.Instance.Info.ElisaLoadedPlateCount * MethodAction.Instance.Info.IncubConfig.ElisaContainerQty;
			        if (sampleInCurrPlate)
			        {
				        idBtnMoveTo.IsEnabled = true;
				        idBtnCalculate.IsEnabled = false;
				        idBtnCheckAndApply.IsEnabled = false;
			        }
			        else
			        {
				        idBtnMoveTo.IsEnabled = true;
				        idBtnCalculate.IsEnabled = true;
				        idBtnCheckAndApply.IsEnabled = true;
			        }
		        }
		        // Runs for every selected item, "None" included, after the button states are set.
		        tbPlate.Text = listviewPlate.SelectedItem.ToString();
		        CheckSampleSetInPlate();
	        }
        }
	}
}

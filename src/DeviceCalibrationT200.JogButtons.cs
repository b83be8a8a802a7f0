/*
 * Handles presses on the calibration view's jog buttons by turning each button's Tag into an axis
 * name and a direction of +1 or -1, then passing both to JQE4tDlXet.Core. The head selector picks
 * one of two switch tables. The head table sends elevator, pumps and valve presses to STEPPERY,
 * STEPPERZ and RESERVOIR. Tags that match no case do nothing.
 */
using System.Windows.Controls;
using System.Windows;
using DriverManager;
using DriverLibrary;
using System.Windows.Input;
using DriverLib.Engine;

namespace DriverTest.UIView
{
	/// <summary>
	/// Interaction logic for DeviceCalibrationT200.xaml
	/// </summary>
	public partial class DeviceCalibrationT200 : UserControl
	{
		private void JogButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A selection must exist, since ToString is called on SelectedValue.
			bool isHead = head.SelectedValue.ToString() == "{HEAD-TYPE}";
			// Each jog button's Tag must hold a string, or this cast throws.
			var name = (string)((FrameworkElement)sender).Tag;
			if (isHead)
			{
				switch (name)
				{
					case "{PLUNGERZ-UP}{PRESS}":
						// IsInverted flips the sign, so up sends 1 when inverted and -1 otherwise;
						// the down case mirrors it.
						JQE4tDlXet.Core(AxisType.PLUNGERZ.ToString(), MethodAction.Instance.IsInverted ? 1 : -1);
						break;
					case "{PLUNGERZ-DOWN}{PRESS}":
						JQE4tDlXet.Core(AxisType.PLUNGERZ.ToString(), MethodAction.Instance.IsInverted ? -1 : 1);
						break;
					case "{ELEVATOR-UP}{PRESS}":
						JQE4tDlXet.Core(AxisType.STEPPERY.ToString(), -1);
						break;
					case "{ELEVATOR-DOWN}{PRESS}":
						JQE4tDlXet.Core(AxisType.STEPPERY.ToString(), 1);
						break;
					case "{PUMPS-EAST}{PRESS}":
						JQE4tDlXet.Core(AxisType.STEPPERZ.ToString(), -1);
						break;
					case "{PUMPS-WEST}{PRESS}":
						JQE4tDlXet.Core(AxisType.STEPPERZ.ToString(), 1);
						break;
					case "{VALVE-EAST}{PRESS}":
						// Valve jogging runs only while the liquid-volume box is unchecked or
						// indeterminate (IsChecked is null).
						if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
						{
							JQE4tDlXet.Core(AxisType.RESERVOIR.ToString(), -1);
						}
						break;
					case "{VALVE-WEST}{PRESS}":
						if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
						{
							JQE4tDlXet.Core(AxisType.RESERVOIR.ToString(), 1);
						}
						break;
					default:
						break;
				}
			}
			else
			{
				switch (name)
				{
					// Outside head mode the plunger signs are fixed, with up as +1, the opposite
					// of the head table's non-inverted -1.
					case "{PLUNGERZ-UP}{PRESS}":
						JQE4tDlXet.Core(AxisType.PLUNGERZ.ToString(), 1);
						break;
					case "{PLUNGERZ-DOWN}{PRESS}":
						JQE4tDlXet.Core(AxisType.PLUNGERZ.ToString(), -1);
						break;
					case "{ELEVATOR-UP}{PRESS}":
						JQE4tDlXet.Core(AxisType.ELEVATOR.ToString(), -1);
						break;
					case "{ELEVATOR-DOWN}{PRESS}":
						JQE4tDlXet.Core(AxisType.ELEVATOR.ToString(), 1);
						break;
					case "{PUMPS-EAST}{PRESS}":
						JQE4tDlXet.Core(AxisType.PUMPS.ToString(), -1);
						break;
					case "{PUMPS-WEST}{PRESS}":
						JQE4tDlXet.Core(AxisType.PUMPS.ToString(), 1);
						break;
					case "{VALVE-EAST}{PRESS}":
						// The same liquid-volume check gates the valve here as in the head table.
						if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
						{
							JQE4tDlXet.Core(AxisType.VALVE.ToString(), -1);
						}
						break;
					case "{VALVE-WEST}{PRESS}":
						if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
						{
							JQE4tDlXet.Core(AxisType.VALVE.ToString(), 1);
						}
						break;
					default:
						break;
				}
			}
		}
	}
}

/*
 * Handles mouse-down on the lift and grab buttons. Each handler reads the clicked button's Tag
 * string and turns it into a motion call on the shared JQE4tDlXet controller. Lift chooses its
 * axis from the selected head, while grab either starts a multi-step move on a background task or
 * makes a one-unit relative step. A tag that matches no branch does nothing.
 */
using DriverLibrary;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace DriverTest.UIView
{
	public partial class DeviceCalibrationT200 : UserControl
	{
		private void LiftButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The head selection's text decides which axis set is used. B, Z and ZGantry are used
			// when it matches; otherwise C, A and ZTrayY. X is the same in both.
			bool flag = head.SelectedItem.ToString() == xn871n4ee9CGiylQ8oD(792);
			string tag = (string)((FrameworkElement)sender).Tag;
			if (flag)
			{
				// Each branch accepts either of two tags, so two buttons share one axis.
				if (tag == xn871n4ee9CGiylQ8oD(1722) || tag == xn871n4ee9CGiylQ8oD(1702))
				{
					this.JQE4tDlXet.StartLift(AxisType.B.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1804) || tag == xn871n4ee9CGiylQ8oD(1828))
				{
					this.JQE4tDlXet.StartLift(AxisType.X.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1746) || tag == xn871n4ee9CGiylQ8oD(1774))
				{
					this.JQE4tDlXet.StartLift(AxisType.Z.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1854) || tag == xn871n4ee9CGiylQ8oD(1884))
				{
					// IsChecked is nullable, so both unchecked and null start the lift; checked
					// skips it.
					if (chkLiquidVolume.IsChecked != true)
					{
						this.JQE4tDlXet.StartLift(AxisType.ZGantry.ToString());
					}
				}
			}
			else
			{
				if (tag == xn871n4ee9CGiylQ8oD(1722) || tag == xn871n4ee9CGiylQ8oD(1702))
				{
					this.JQE4tDlXet.StartLift(AxisType.C.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1804) || tag == xn871n4ee9CGiylQ8oD(1828))
				{
					this.JQE4tDlXet.StartLift(AxisType.X.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1746) || tag == xn871n4ee9CGiylQ8oD(1774))
				{
					this.JQE4tDlXet.StartLift(AxisType.A.ToString());
				}
				else if (tag == xn871n4ee9CGiylQ8oD(1854) || tag == xn871n4ee9CGiylQ8oD(1884))
				{
					if (chkLiquidVolume.IsChecked != true)
					{
						this.JQE4tDlXet.StartLift(AxisType.ZTrayY.ToString());
					}
				}
			}
		}

		private void GrabButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			string a = (string)((FrameworkElement)sender).Tag;
			if (a == xn871n4ee9CGiylQ8oD(2098))
			{
				// The move runs on a thread-pool thread and the task is discarded, so its result
				// and any exception go unobserved here.
				Task.Factory.StartNew<bool>(MoveGrabHome);
			}
			else if (a == xn871n4ee9CGiylQ8oD(2068))
			{
				Task.Factory.StartNew<bool>(MoveGrabToUpDown);
			}
			else if (a == xn871n4ee9CGiylQ8oD(2006))
			{
				// These steps run directly in the handler, one unit each way on Z and Delta.
				this.JQE4tDlXet.MoveAxisRelative(AxisType.Z.ToString(), -1);
			}
			else if (a == xn871n4ee9CGiylQ8oD(1970))
			{
				this.JQE4tDlXet.MoveAxisRelative(AxisType.Z.ToString(), 1);
			}
			else if (a == xn871n4ee9CGiylQ8oD(1940))
			{
				this.JQE4tDlXet.MoveAxisRelative(AxisType.Delta.ToString(), 1);
			}
			else if (a == xn871n4ee9CGiylQ8oD(1914))
			{
				this.JQE4tDlXet.MoveAxisRelative(AxisType.Delta.ToString(), -1);
			}
			else if (a == xn871n4ee9CGiylQ8oD(2036))
			{
				Task.Factory.StartNew<bool>(MoveGrabHomeNoOutput);
			}
			else if (a == xn871n4ee9CGiylQ8oD(2136))
			{
				Task.Factory.StartNew<bool>(MoveGrabToFrontBack);
			}
		}
	}
}

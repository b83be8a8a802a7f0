/*
 * Event handlers for a device calibration control. The plate-spread handler takes one reference
 * point typed in for the selected arm and lays out every plate's matching point as a grid, using
 * the plate counts, spacing and per-plate Z offsets from MethodAction.Instance, then saves. Other
 * handlers move the grasp axis to a typed target, reset the PAS and ExternalAxis4 axes while
 * briefly disabling the return button, and export to Excel after unsubscribing and setting
 * isStatusPollStop.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
	public partial class DeviceCalibrationLite : UserControl
	{
		/// <summary>
		/// Needs an arm, a plate and a Yes answer, in that order, before anything changes; any
		/// early return leaves all coordinates as they were.
		/// </summary>
		private void btnTest_Click(object sender, RoutedEventArgs e)
		{
			if (idArmComboBox.SelectedIndex < 0)
			{
				MessageBox.Show("请先选择手臂");
				return;
			}
			if (listviewPlate.SelectedIndex < 0)
			{
				MessageBox.Show("PlateHasEmpty");
				return;
			}
			if (MessageBox.Show("确定要根据当前板位更新全部板位坐标吗?", "Tip", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
			{
				return;
			}
			// Single needs exactly one entry whose selectName equals the arm combo text; none or
			// several throws.
			PositionCoord positionCoord1 = positionCoords.Single<PositionCoord>(position => (position.selectName == idArmComboBox.SelectedItem.ToString()));
			try
			{
				Point3D posClass;
				double tmpX;
				// The checked radio button picks which point name (RPoint1 to RPoint3, or RPoint)
				// is read and written on every entry.
				if (rbPos1.IsChecked.HasValue && (bool)rbPos1.IsChecked)
				{
					posClass = positionCoord1.Points["RPoint1"];
					tmpX = Convert.ToDouble(tbXMovePos1.Text);
					// Each typed value is rounded to three decimals before conversion to float, so
					// 12.34567 becomes 12.346.
					posClass.X = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbYMovePos1.Text);
					posClass.Y = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbZMovePos1.Text);
					posClass.Z = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					// R is read from the text box only when the arm text contains "02"; for any
					// other arm it is 0.
					posClass.R = Convert.ToSingle((idArmComboBox.Text.Contains("02") ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
				}
				else if (rbPos2.IsChecked.HasValue && (bool)rbPos2.IsChecked)
				{
					posClass = positionCoord1.Points["RPoint2"];
					tmpX = Convert.ToDouble(tbXMovePos2.Text);
					posClass.X = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbYMovePos2.Text);
					posClass.Y = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbZMovePos2.Text);
					posClass.Z = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					posClass.R = Convert.ToSingle((idArmComboBox.Text.Contains("02") ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
				}
				else if (rbPos3.IsChecked.HasValue && (bool)rbPos3.IsChecked)
				{
					posClass = positionCoord1.Points["RPoint3"];
					tmpX = Convert.ToDouble(tbXMovePos3.Text);
					posClass.X = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbYMovePos3.Text);
					posClass.Y = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbZMovePos3.Text);
					posClass.Z = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					posClass.R = Convert.ToSingle((idArmComboBox.Text.Contains("02") ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
				}
				else if (rbPos4.IsChecked.HasValue && (bool)rbPos4.IsChecked)
				{
					// RPoint may be absent on the arm entry, so it is created here, as on the
					// plate entries below.
					if (!positionCoord1.Points.ContainsKey("RPoint"))
					{
						positionCoord1.Points.Add("RPoint", new Point3D(0f, 0f, 0f, 0f));
					}
					posClass = positionCoord1.Points["RPoint"];
					tmpX = Convert.ToDouble(tbXMovePos4.Text);
					posClass.X = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbYMovePos4.Text);
					posClass.Y = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					tmpX = Convert.ToDouble(tbZMovePos4.Text);
					posClass.Z = Convert.ToSingle(Math.Round(tmpX, 3).ToString());
					posClass.R = Convert.ToSingle((idArmComboBox.Text.Contains("02") ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
				}
				else
				{
					// With no position radio checked, nothing is changed or saved.
					return;
				}
				// Converts the selected plate's zero-based index to 1-based row and column. With
				// XPlateNum 4 and index 5, row = 5/4+1 = 2 and col = 5%4+1 = 2.
				int row = listviewPlate.SelectedIndex / MethodAction.Instance.XPlateNum + 1;
				int col = listviewPlate.SelectedIndex % MethodAction.Instance.XPlateNum + 1;
				// Backs the typed point up to plate 1. Rows step X by PlateYSpace, negated when
				// GetYReverse is true, and columns step Y by PlateXSpace; for row 2, col 2, xStart
				// = X − PlateYSpace and yStart = Y − PlateXSpace.
				float xStart = posClass.X - (MethodAction.Instance.GetYReverse() ? -1f : 1f) * (row - 1) * MethodAction.Instance.PlateYSpace;
				float yStart = posClass.Y - (col - 1) * MethodAction.Instance.PlateXSpace;
				// PlateZOffset is indexed from 1 by plate number. Adding the selected plate's
				// offset here and subtracting each plate's own offset below gives the selected
				// plate back its typed Z.
				float zBase = posClass.Z + MethodAction.Instance.PlateZOffset[listviewPlate.SelectedIndex + 1];
				float rValue = posClass.R;
				for (int j = 0; j < MethodAction.Instance.YPlateNum; j++)
				{
					for (int i = 0; i < MethodAction.Instance.XPlateNum; i++)
					{
						// Plate numbers run row by row from 1, matching the index layout used for
						// row and col above.
						string plateName = "Plate" + (j * MethodAction.Instance.XPlateNum + i + 1);
						// Any plate without a matching entry or point throws, and the catch shows
						// its message, leaving plates before it already changed and nothing
						// saved.
						positionCoord1 = positionCoords.Single<PositionCoord>(position => (position.selectName == plateName));
						if (rbPos1.IsChecked.HasValue && (bool)rbPos1.IsChecked)
						{
							posClass = positionCoord1.Points["RPoint1"];
						}
						else if (rbPos2.IsChecked.HasValue && (bool)rbPos2.IsChecked)
						{
							posClass = positionCoord1.Points["RPoint2"];
						}
						else if (rbPos3.IsChecked.HasValue && (bool)rbPos3.IsChecked)
						{
							posClass = positionCoord1.Points["RPoint3"];
						}
						else if (rbPos4.IsChecked.HasValue && (bool)rbPos4.IsChecked)
						{
							if (!positionCoord1.Points.ContainsKey("RPoint"))
							{
								positionCoord1.Points.Add("RPoint", new Point3D(0f, 0f, 0f, 0f));
							}
							posClass = positionCoord1.Points["RPoint"];
						}
						else
						{
							continue;
						}
						// Rebuilds each plate's point from plate 1's origin. All plates share the
						// reference R.
						posClass.X = xStart + (MethodAction.Instance.GetYReverse() ? -1f : 1f) * j * MethodAction.Instance.PlateYSpace;
						posClass.Y = yStart + i * MethodAction.Instance.PlateXSpace;
						posClass.Z = zBase - MethodAction.Instance.PlateZOffset[j * MethodAction.Instance.XPlateNum + i + 1];
						posClass.R = rValue;
					}
				}
				// Runs only after every plate has been updated.
				SaveCalibrationData();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

        private void BtnHookGrairModeSet_Click(object sender, RoutedEventArgs e)
        {
            bool flag;
            if (tbGrabDestPos.Text.Length <= 0)
            {
                MessageBox.Show("请输入抓手目标坐标");
                return;
            }
            // Only empty text is rejected; text that is not a number throws here, outside any
            // catch.
            float dGrabDestPos = Convert.ToSingle(tbGrabDestPos.Text);
            HXAxis axis = fOa2XGCMOl.GetClass<HXAxis>(AxisType.GraspDirection.ToString());
            flag = false;
            // Targets below the axis FWLimit are sent with 30 as the fourth HMoveTo argument,
            // others with 100; the other arguments are the same.
            if (dGrabDestPos < axis.FWLimit)
            {
                flag = fOa2XGCMOl.HMoveTo("GraspDirection", dGrabDestPos, 100, 30f, 10);
            }
            else
            {
                flag = fOa2XGCMOl.HMoveTo("GraspDirection", dGrabDestPos, 100, 100f, 10);
            }
            MessageBox.Show("移动抓手到坐标:" + (flag ? "成功" : "失败"));
        }

        private async void btnReturn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
                // Both PAS axes must pass CheckAxis; && stops after the first failure, so PASROT
                // is not checked if PASRET fails.
                if(!((MethodAction.Instance.CheckAxis(DriverLib.Engine.DeviceType.PASRET, true))&& MethodAction.Instance.CheckAxis(DriverLib.Engine.DeviceType.PASROT,true)))
                {
                    MessageBox.Show("PAS运动回HOME失败");
                    return;
                }
				// A failed load reset only shows a message; the external axis step still runs.
				if (!SocketClient.Instance.SendCommand("HTask_Load|DoLoadPasAxisReset|Load", true))
				{
					MessageBox.Show("PAS取物复位失败");
				}
				// The button stays enabled only when ExternalAxis4 exists and its reset command
				// fails. It is disabled on success or when the stage is absent.
				if(MethodAction.Instance.ExistStage("ExternalAxis4"))
                {
                    if (SocketClient.Instance.SendCommand("HTask_Task|ExternalAxis4AxisReset", true))
                    {
						btnReturn.IsEnabled = false;
                    }
                    else
                    {
						btnReturn.IsEnabled = true;
					}
                }
                else
                {
                    btnReturn.IsEnabled = false;
                }
				// Whatever happened above, the button is enabled again after five seconds.
				await System.Threading.Tasks.Task.Delay(5000);
				btnReturn.IsEnabled = true;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private void btnGotoTarget_PreviewMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
                // Returns when the left button is still down; otherwise the handler does nothing
                // more either.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    return;
                }
            }
			catch (Exception)
			{
			}
		}

		private void btnDoSaveExcel_Click(object sender, RoutedEventArgs e)
		{
			// Unsubscribing and setting isStatusPollStop come before the export call.
			UnsubscribeSignalChanged(null, null);
			isStatusPollStop = true;
			MethodAction.Instance.DoSaveExcel();
		}
	}

}

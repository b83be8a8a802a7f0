/*
 * Code-behind for a calibration control that lets the operator move device axes and save a
 * coordinate list. The head selector decides which axes each button drives: index 0 uses X, Y and
 * Z1, and any other index uses X, Z, Z2 and Z3. Button handlers translate a click or a tagged
 * element's Tag into a call on BGj5Yhub6n, passing axis names as strings from AxisType.
 * CheckJsonIsRight persists coordList to coordFilePath as a whole-file overwrite.
 */
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// 设备标定 核酸
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// Replaces the whole file with indented JSON of coordList. Any serialization or write
        /// failure returns false instead of throwing.
        /// </summary>
        private Boolean CheckJsonIsRight()
        {
            try
            {
                string result = JsonConvert.SerializeObject(coordList, Newtonsoft.Json.Formatting.Indented);
                //写到文件
                File.WriteAllText(coordFilePath, result);

                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // No call is made when BGj5Yhub6n is null. A failed stop is reported to the
                // operator.
                BGj5Yhub6n?.U39SpNJanq();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // The first head is the DNA head. Any other head value takes the other branch.
            Boolean IsZtype = head.SelectedIndex == 0;
            // Only the third axis name differs between the branches: Z1 for head 0 and Z3
            // otherwise. X and Y are passed in both cases.
            if (IsZtype)
            {
                BGj5Yhub6n.QX5oQWJAsO(AxisType.X.ToString(), AxisType.Y.ToString(), AxisType.Z1.ToString());
            }
            else
            {
                BGj5Yhub6n.QX5oQWJAsO(AxisType.X.ToString(), AxisType.Y.ToString(), AxisType.Z3.ToString());
            }
        }

        private void list10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // This is the same head test as in btnHome_Click, written as an if/else.
            Boolean IsZtype;
            if (head.SelectedIndex == 0)
            {
                IsZtype = true;
            }
            else
            {
                IsZtype = false;
            }

            // The button's Tag must be a string naming one of the DeviceCalibrationNucleicAcid
            // actions. An unmatched tag moves nothing, but isJogging is still cleared.
            var val = (string)((FrameworkElement)sender).Tag;
            switch (val)
            {
                // For head 0 the step sign follows MethodAction.Instance.QnLR4KJ33c: true sends +1
                // and false sends -1. For any other head, X always steps +1.
                case DeviceCalibrationNucleicAcid.XADD:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.X.ToString(),
                        MethodAction.Instance.QnLR4KJ33c ? 1 : -1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.X.ToString(), 1);
                    }
                    break;
                // These signs are the reverse of XADD's in every case, so the two buttons always
                // move X in opposite directions. For example, with QnLR4KJ33c true, XADD sends +1
                // and XASB sends -1.
                case DeviceCalibrationNucleicAcid.XASB:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.X.ToString(),
                        MethodAction.Instance.QnLR4KJ33c ? -1 : 1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.X.ToString(), -1);
                    }
                    break;
                // The Y buttons drive the Y axis only for head 0. Other heads reuse them for the Z
                // axis, so the same button moves a different axis after the head selection
                // changes.
                case DeviceCalibrationNucleicAcid.YADD:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Y.ToString(), 1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z.ToString(), 1);
                    }
                    break;
                case DeviceCalibrationNucleicAcid.YASB:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Y.ToString(), -1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z.ToString(), -1);
                    }
                    break;
                // REMOVE sends +1 and SEALED sends -1 on the same axis. That axis is Z1 for head 0
                // and Z2 for other heads.
                case DeviceCalibrationNucleicAcid.REMOVE:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z1.ToString(), 1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z2.ToString(), 1);
                    }
                    break;
                case DeviceCalibrationNucleicAcid.SEALED:
                    if (IsZtype)
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z1.ToString(), -1);
                    }
                    else
                    {
                        BGj5Yhub6n.AS1L2FJ00O(AxisType.Z2.ToString(), -1);
                    }
                    break;
            }

            isJogging = false;
        }
    }
}

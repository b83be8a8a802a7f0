/*
 * Shows the stored calibration points of the selected plate and pauses or resumes motion on the
 * selected head. ShowPositions first labels the four position radio buttons by machine model and
 * arm index. It then fills four rows of X, Y, Z and R text boxes from the plate's stored points.
 * It does nothing until both an arm and a plate are selected. The pause handler keeps its pause
 * state only in the button caption and applies each switch to four axes of one set taken from
 * MjVWdabiCj.
 */
using DataRWDalDrive;
using DriverLib;
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Linq;
using System.Security.Permissions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static DriverLib.Engine.MethodAction;
namespace DriverTest.UIView
{
    /// <summary>
    /// 设备标定
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Leaves every label and text box unchanged when either list has no selection, since
        /// SelectedIndex is -1 then.
        /// </summary>
        void ShowPositions()
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            var model = DriverLib.Engine.MethodAction.Instance.ModelType;
            // CP240/CP340 and CP246/CP346 give the Left/Right to Rotate labels only to arm index
            // 0, while other models give them to indices 0 and 1. For example, a CP246 with arm
            // index 1 shows "Arm Axis" and three dashes.
            if (model == ModelType.CP240 || model == ModelType.CP340)
            {
                if (idArmComboBox.SelectedIndex < 1)
                {
                    rbPos1.Content = "Left/Right";
                    rbPos2.Content = "Front/Back";
                    rbPos3.Content = "Up/Down";
                    rbPos4.Content = "Rotate";
                }
                else
                {
                    rbPos1.Content = "Arm Axis 1";
                    rbPos2.Content = "Arm Axis 2";
                    rbPos3.Content = "-";
                    rbPos4.Content = "-";
                }
            }
            else if (model == ModelType.CP246 || model == ModelType.CP346)
            {
                if (idArmComboBox.SelectedIndex < 1)
                {
                    rbPos1.Content = "Left/Right";
                    rbPos2.Content = "Front/Back";
                    rbPos3.Content = "Up/Down";
                    rbPos4.Content = "Rotate";
                }
                else
                {
                    rbPos1.Content = "Arm Axis";
                    rbPos2.Content = "-";
                    rbPos3.Content = "-";
                    rbPos4.Content = "-";
                }
            }
            else
            {
                if (idArmComboBox.SelectedIndex < 2)
                {
                    rbPos1.Content = "Left/Right";
                    rbPos2.Content = "Front/Back";
                    rbPos3.Content = "Up/Down";
                    rbPos4.Content = "Rotate";
                }
                else
                {
                    rbPos1.Content = "Arm Axis";
                    rbPos2.Content = "Second Axis";
                    rbPos3.Content = "-";
                    rbPos4.Content = "-";
                }
            }

            // Single throws unless exactly one entry is the chosen plate.
            var dev = positionCoords.Single(IsSelectedPlate);
            // rotationLimit uses the same threshold as the label branches above: 1 for these four
            // models and 2 for all others.
            bool singleArmModel = model == ModelType.CP240 || model == ModelType.CP340
                || model == ModelType.CP246 || model == ModelType.CP346;
            int rotationLimit = singleArmModel ? 1 : 2;
            DriverLibrary.Point3D current;

            // The point keys "Pos1", "Pos2", "Pos3" and "Zero" fill positions 1 to 4 in that
            // order. The first three must already exist or the indexer throws.
            current = dev.Points["Pos1"];
            // Math.Round works on the float widened to double, so a stored 12.34567 displays as
            // "12.346" in the current culture's number format.
            tbXMovePos1.Text = Math.Round(current.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(current.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(current.Z, 3).ToString();
            // The R box is empty for arm indices that get the Left/Right to Rotate labels. R is
            // shown only from rotationLimit upward, so another model shows it for index 2 but not
            // for index 1.
            tbRMovePos1.Text = idArmComboBox.SelectedIndex < rotationLimit ? "" : Math.Round(current.R, 3).ToString();

            current = dev.Points["Pos2"];
            tbXMovePos2.Text = Math.Round(current.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(current.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(current.Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < rotationLimit ? "" : Math.Round(current.R, 3).ToString();

            current = dev.Points["Pos3"];
            tbXMovePos3.Text = Math.Round(current.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(current.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(current.Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < rotationLimit ? "" : Math.Round(current.R, 3).ToString();

            // A missing "Zero" entry is created at all zeros and stays in the plate's dictionary, so
            // the fourth position always shows zeros rather than failing.
            if (!dev.Points.ContainsKey("Zero"))
            {
                // Adding the key changes the plate entry held in positionCoords, so the all-zero
                // point is still there on later calls.
                dev.Points.Add("Zero", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
            }
            current = dev.Points["Zero"];
            tbXMovePos4.Text = Math.Round(current.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(current.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(current.Z, 3).ToString();
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < rotationLimit ? "" : Math.Round(current.R, 3).ToString();
        }

        void btnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            // The head list's index is offset by one into MjVWdabiCj, so head index 0 reads entry
            // 1 and no head selection reads entry 0. The cast throws if that entry is not an
            // AxisSet.
            var set = (DriverLibrary.AxisSet)MjVWdabiCj[head.SelectedIndex + 1];
            // Only the captions "Pause" and "Resume" trigger an action. Any other caption leaves
            // the axes and the button alone.
            if (idBtnXYZPause.Content.ToString() == "Pause")
            {
                // The caption changes before the four Pause calls, so if one of them throws, the
                // button already reads "Resume".
                idBtnXYZPause.Content = "Resume";

                MjVWdabiCj.Pause(set.UX);
                MjVWdabiCj.Pause(set.UW);
                MjVWdabiCj.Pause(set.UY);
                MjVWdabiCj.Pause(set.UU);
            }
            else if (idBtnXYZPause.Content.ToString() == "Resume")
            {
                idBtnXYZPause.Content = "Pause";

                // The axes resume in the same order they were paused: UX, UW, UY, then UU.
                MjVWdabiCj.Resume(set.UX);
                MjVWdabiCj.Resume(set.UW);
                MjVWdabiCj.Resume(set.UY);
                MjVWdabiCj.Resume(set.UU);
            }
        }

        void OnPositionsChecked()
        {
        }
    }
}

/*
 * Handles the calibration "send instruction" button by moving the selected arm to plate positions
 * and reporting the outcome with a keyed message box. When the pitch check box is ticked every
 * plate is visited in turn; otherwise only the plate picked in the list is. TeachingPlate reads
 * the plate's coordinates from the shared positionCoords list and settings from the
 * MethodAction.Instance singleton. Depending on machine model and arm, it then does either a
 * pipette touch move (CreateTouchPoint) or a teaching move to a stored point (CreatePoint). The
 * head selector is kept in step with the first two arms.
 */
using DriverLibrary;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DriverLib;
using DriverLib.Engine;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        private void sendInstruction_Click(object sender, RoutedEventArgs e)
        {
            // An arm must be chosen first, because both TeachingPlate and CreateTouchPoint index
            // by this selection.
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                ChildWindow.MessageBoxX("menu_instructions_head_0");
                return;
            }

            if (this.chkPitchCheckAndApply.IsChecked == true)
            {
                bool result = true;
                // Plates are numbered from 1, so with Qty 2 and PipeBarPerNum 3 this visits plates
                // 1 to 6.
                for (int i = 0; i < MethodAction.Instance.Qty * MethodAction.Instance.PipeBarPerNum; i++)
                {
                    // Once a plate fails, result stays false and the break skips the remaining
                    // plates, so the report covers the run up to the first failure.
                    result &= TeachingPlate(i + 1);
                    if (!result)
                    {
                        break;
                    }
                }

                if (result)
                {
                    ChildWindow.MessageBoxX("outreach_finish");
                }
                else
                {
                    ChildWindow.MessageBoxX("outreach_position");
                }
                return;
            }

            if (this.listviewPlate.SelectedIndex < 0)
            {
                ChildWindow.MessageBoxX("outreach_common_plate1_18");
                return;
            }

            // List index 0 is plate 1.
            if (TeachingPlate(this.listviewPlate.SelectedIndex + 1))
            {
                ChildWindow.MessageBoxX("outreach_finish");
            }
            else
            {
                ChildWindow.MessageBoxX("outreach_position");
            }
        }

        private bool TeachingPlate(int plateNo)
        {
            bool result = false;
            ModelType model = MethodAction.Instance.Model;

            if (model == ModelType.StandardType)
            {
                // The move name is built before any substitution, so it keeps the requested
                // number: if plate 3 is mapped to 7, the move is named Plate3 but uses the
                // coordinates of position 7.
                string moveA = string.Format("Plate{0}", plateNo);
                if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
                {
                    plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
                }
                // Single throws if no entry, or more than one, has this index.
                PositionCoord coord = positionCoords.Single(C => C.PositionIndex == plateNo);
                Point3D posA = CreateTouchPoint(coord, plateNo);
                // The arm number here is the list index plus one, whereas the workstation branch
                // looks it up in ArmIds.
                result = PipeTouchMove(moveA, posA, null, null, this.idArmComboBox.SelectedIndex + 1, MethodAction.Instance.PipeTouchSpeed, MethodAction.Instance.PipeTouchAcc, 14.4f, 11.25f);
                return result;
            }

            if (model == ModelType.WorkStationType)
            {
                // On a workstation the first two arms do a pipette touch on the unsubstituted
                // plate, and any other arm moves to the substituted plate's first point (Pos1).
                if (this.idArmComboBox.SelectedIndex < 2)
                {
                    string moveA = string.Format("Plate{0}", plateNo);
                    PositionCoord coord = positionCoords.Single(C => C.PositionIndex == plateNo);
                    Point3D posA = CreateTouchPoint(coord, plateNo);
                    result = PipeTouchMove(moveA, posA, null, null, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], MethodAction.Instance.PipeTouchSpeed, MethodAction.Instance.PipeTouchAcc, 14.4f, 11.25f);
                }
                else
                {
                    string moveA = string.Format("Plate{0}", plateNo);
                    if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
                    {
                        plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
                    }
                    PositionCoord coord = positionCoords.Single(C => C.PositionIndex == plateNo);
                    Point3D posA = CreatePoint(coord, @"Pos1");
                    // The last argument 1 matches Pos1 in the point numbering used further down.
                    result = TeachingMove(moveA, posA, this.idArmComboBox.SelectedIndex + 1, 1);
                }
                return result;
            }

            // For any other model, arm index 0 does a touch move on the unsubstituted plate, and
            // every later arm falls through to a teaching move.
            if (this.idArmComboBox.SelectedIndex == 0)
            {
                string moveA = string.Format("Plate{0}", plateNo);
                PositionCoord coord = positionCoords.Single(C => C.PositionIndex == plateNo);
                Point3D posA = CreateTouchPoint(coord, plateNo);
                result = PipeTouchMove(moveA, posA, null, null, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], MethodAction.Instance.PipeTouchSpeed, MethodAction.Instance.PipeTouchAcc, 14.4f, 11.25f);
                return result;
            }

            string move = string.Format("Plate{0}", plateNo);
            if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
            {
                plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
            }
            PositionCoord position = positionCoords.Single(C => C.PositionIndex == plateNo);

            int num = 1;
            Point3D pos;
            // The radio buttons pick which stored point to move to, numbered 1 to 4, and the
            // fourth uses the point keyed Zero.
            if (this.rbPos1.IsChecked == true)
            {
                num = 1;
                pos = CreatePoint(position, @"Pos1");
            }
            else if (this.rbPos2.IsChecked == true)
            {
                num = 2;
                pos = CreatePoint(position, @"Pos2");
            }
            else if (this.rbPos3.IsChecked == true)
            {
                num = 3;
                pos = CreatePoint(position, @"Pos3");
            }
            else if (this.rbPos4.IsChecked == true)
            {
                num = 4;
                pos = CreatePoint(position, @"Zero");
            }
            else
            {
                // In the all-plates loop this false also stops the run, so the outreach_position
                // message follows this one.
                ChildWindow.MessageBoxX("check_position_plate");
                return false;
            }

            // The arm list numbers its arms from 1, the grab arm after the ArmIds of the two heads.
            result = TeachingMove(move, pos, this.idArmComboBox.SelectedIndex + 1, num);
            return result;
        }

        private Point3D CreatePoint(PositionCoord coord, string key)
        {
            // Each coordinate is read from one item of the named point, in the order X, Y, P, S.
            Point3D pos = new Point3D();
            pos.X = coord.Points[key].Item1;
            pos.Y = coord.Points[key].Item2;
            pos.P = coord.Points[key].Item3;
            pos.S = coord.Points[key].Item4;
            return pos;
        }

        /// <summary>
        /// X, Y and S come from the plate's first point (Pos1), but P is worked out from the arm's
        /// touch position minus the plate's touch offset.
        /// </summary>
        private Point3D CreateTouchPoint(PositionCoord coord, int plateNo)
        {
            Point3D pos = new Point3D();
            pos.X = coord.Points[@"Pos1"].X;
            pos.Y = coord.Points[@"Pos1"].Y;
            // Indexed by arm selection and by plate number; for example, a tip touch position of
            // 120 for the arm and a touch offset of 20 for the plate give P = 100.
            pos.P = MethodAction.Instance.TipsTouchPlatePos[this.idArmComboBox.SelectedIndex] - MethodAction.Instance.PipeTouchPos[plateNo];
            pos.S = coord.Points[@"Pos1"].R;
            return pos;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // For arm indices 0 and 1 the head must equal the arm, so any other choice is undone;
            // setting SelectedIndex raises this handler again, which then finds them equal. Arms
            // from index 2 on leave the head free.
            if (this.head.SelectedIndex != this.idArmComboBox.SelectedIndex && this.idArmComboBox.SelectedIndex < 2)
            {
                this.head.SelectedIndex = this.idArmComboBox.SelectedIndex;
            }
            refradata();
        }
    }
}

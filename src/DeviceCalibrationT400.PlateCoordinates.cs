/*
 * Moves the selected arm to a plate's calibration point and fills the form with that plate's
 * stored points. MovePlateCoord takes a 1-based plate number, reads the plate's coordinates
 * through PlateCoord with the 0-based index, and hands one named point to MovePoint. Arm 0 always
 * goes to the push point, with a Z derived from the tip touch height; other arms go to whichever
 * point the four radio buttons select. Changing the arm refreshes the radio labels and the X/Y/Z/R
 * boxes for the plate selected in listviewPlate, and the pause button's own label decides whether
 * the head's four axes are paused or resumed.
 */
using DriverLib.Engine;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
  public partial class DeviceCalibrationT400 : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// 校正板坐标
    /// </summary>
    bool MovePlateCoord(int plateindex)
    {
      // plateindex is a 1-based plate number: plate 3 gives the id "I3RecedeCalibrate" and reads
      // PlateCoord(2).
      int nPlateNo = plateindex;
      PositionCoord posPlateCoord;
      string sPointId = "";
      DriverLibrary.Point3D point;

      if (idArmComboBox.SelectedIndex == 0)
      {
        sPointId = $"I{nPlateNo}RecedeCalibrate";
        posPlateCoord = PlateCoord(nPlateNo - 1);
        // X, Y and R come from the stored push point; Z is this arm's tip touch height minus the
        // plate's Z interval, which is indexed by the plate number itself rather than by number
        // minus 1.
        point = new DriverLibrary.Point3D
        {
          X = posPlateCoord.Points["P0TCBPush"].X,
          Y = posPlateCoord.Points["P0TCBPush"].Y,
          Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - MethodAction.Instance.PLATE_Z_INTERVAL[nPlateNo],
          R = posPlateCoord.Points["P0TCBPush"].R
        };
        return MovePoint(sPointId, point, null, null,
          DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
          MethodAction.Instance.SPEED_LEVEL,
          MethodAction.Instance.ACC_SPEED_LEVEL,
          14.4f, 11.25f);
      }

      // The id is built before any replacement, so it keeps the requested plate number even when
      // the coordinates come from a mapped plate.
      sPointId = $"I{nPlateNo}RecedeCalibrate";
      // Plates listed in ReplacePlateNo take their coordinates from another plate; this mapping
      // only applies to arms other than 0.
      if (MethodAction.Instance.ReplacePlateNo.ContainsKey(nPlateNo))
      {
        nPlateNo = MethodAction.Instance.ReplacePlateNo[nPlateNo];
      }
      posPlateCoord = PlateCoord(nPlateNo - 1);

      // nPosIndex tells MovePoint which of the four points (1 to 4) is being moved to.
      int nPosIndex = 1;
      if (rbPos1.IsChecked == true)
      {
        nPosIndex = 1;
        point = new DriverLibrary.Point3D { X = posPlateCoord.Points["P0TCBPush"].X, Y = posPlateCoord.Points["P0TCBPush"].Y, Z = posPlateCoord.Points["P0TCBPush"].Z, R = posPlateCoord.Points["P0TCBPush"].R };
      }
      else if (rbPos2.IsChecked == true)
      {
        nPosIndex = 2;
        point = new DriverLibrary.Point3D { X = posPlateCoord.Points["P1TCBPull"].X, Y = posPlateCoord.Points["P1TCBPull"].Y, Z = posPlateCoord.Points["P1TCBPull"].Z, R = posPlateCoord.Points["P1TCBPull"].R };
      }
      else if (rbPos3.IsChecked == true)
      {
        nPosIndex = 3;
        point = new DriverLibrary.Point3D { X = posPlateCoord.Points["P2SC2BpPlus"].X, Y = posPlateCoord.Points["P2SC2BpPlus"].Y, Z = posPlateCoord.Points["P2SC2BpPlus"].Z, R = posPlateCoord.Points["P2SC2BpPlus"].R };
      }
      else if (rbPos4.IsChecked == true)
      {
        nPosIndex = 4;
        point = new DriverLibrary.Point3D { X = posPlateCoord.Points["P3TIPMax"].X, Y = posPlateCoord.Points["P3TIPMax"].Y, Z = posPlateCoord.Points["P3TIPMax"].Z, R = posPlateCoord.Points["P3TIPMax"].R };
      }
      else
      {
        // Without a checked position nothing moves and the method reports failure.
        MessageBox.Show("请选择校正位置");
        return false;
      }

      return MovePoint(sPointId, point,
        DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], nPosIndex, 0, "NullPosPlate",
        false, false, 0f, 0f);
    }

    private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Only arm indices 0 and 1 are copied into head, so higher arm indices leave the head
      // selection unchanged.
      if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
        head.SelectedIndex = idArmComboBox.SelectedIndex;

      GetPositionAndSetTextData();
    }

    private void GetPositionAndSetTextData()
    {
      // Both an arm and a plate must be selected before the boxes can be filled.
      if (idArmComboBox.SelectedIndex < 0) return;
      if (listviewPlate.SelectedIndex < 0) return;

      // Arm 0 labels all four positions; other arms label only the first two and show "--" for the
      // rest.
      if (idArmComboBox.SelectedIndex < 1)
      {
        rbPos1.Content = "P0";
        rbPos2.Content = "P1";
        rbPos3.Content = "P2";
        rbPos4.Content = "P3";
      }
      else
      {
        rbPos1.Content = "P0TC";
        rbPos2.Content = "P1TC";
        rbPos3.Content = "--";
        rbPos4.Content = "--";
      }

      // Here the list's selected index is used directly as the 0-based plate index.
      PositionCoord posPlateCoord = PlateCoord(listviewPlate.SelectedIndex);

      //CBP
      var Point = posPlateCoord.Points["P0TCBPush"];
      tbXMovePos1.Text = Point.X.RoundEx(3).ToString();
      tbYMovePos1.Text = Point.Y.RoundEx(3).ToString();
      tbZMovePos1.Text = (Point.Z).RoundEx(3).ToString();
      // The R box stays blank for arm 0, which never takes R from the radio-selected point.
      tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : (Point.R).RoundEx(3).ToString();
      //P1
      Point = posPlateCoord.Points["P1TCBPull"];
      tbXMovePos2.Text = Point.X.RoundEx(3).ToString();
      tbYMovePos2.Text = Point.Y.RoundEx(3).ToString();
      tbZMovePos2.Text = (Point.Z).RoundEx(3).ToString();
      tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : (Point.R).RoundEx(3).ToString();
      //P2
      Point = posPlateCoord.Points["P2SC2BpPlus"];
      tbXMovePos3.Text = Point.X.RoundEx(3).ToString();
      tbYMovePos3.Text = Point.Y.RoundEx(3).ToString();
      tbZMovePos3.Text = (Point.Z).RoundEx(3).ToString();
      tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : (Point.R).RoundEx(3).ToString();
      //P3
      if (!posPlateCoord.Points.ContainsKey("P3TIPMax"))
        posPlateCoord.Points.Add("P3TIPMax", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));

      Point = posPlateCoord.Points["P3TIPMax"];
      tbXMovePos4.Text = Point.X.RoundEx(3).ToString();
      tbYMovePos4.Text = Point.Y.RoundEx(3).ToString();
      tbZMovePos4.Text = (Point.Z).RoundEx(3).ToString();
      tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : (Point.R).RoundEx(3).ToString();
    }

    private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
    {
      bool s = true;
      // Heads are numbered from 1 here, one more than the head combo box index.
      var axis = (DriverLibrary.AxisSet)dkurBmwqcS.HeadAxeses(head.SelectedIndex + 1);
      // The button label is the only pause state: one label pauses all four axes and switches to
      // the other label, which resumes them; any other label does nothing.
      if (idBtnXYZPause.Content.ToString() == "暂停")
      {
        idBtnXYZPause.Content = "回原";
        s &= dkurBmwqcS.PauseAxis(axis.XAxis);
        s &= dkurBmwqcS.PauseAxis(axis.YAxis);
        s &= dkurBmwqcS.PauseAxis(axis.ZAxis);
        s &= dkurBmwqcS.PauseAxis(axis.RAxis);
      }
      else if (idBtnXYZPause.Content.ToString() == "回原")
      {
        idBtnXYZPause.Content = "暂停";
        s &= dkurBmwqcS.ResumeAxis(axis.XAxis);
        s &= dkurBmwqcS.ResumeAxis(axis.YAxis);
        s &= dkurBmwqcS.ResumeAxis(axis.ZAxis);
        s &= dkurBmwqcS.ResumeAxis(axis.RAxis);
      }
    }

    private void UpdateButtonState()
    { }

    private async void OperationButton_Click(object sender, RoutedEventArgs e)
    {
      UpdateButtonState();
    }
  }
}

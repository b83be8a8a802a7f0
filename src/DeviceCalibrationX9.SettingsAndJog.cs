/*
 * Keeps the teach-point list v8aGWtmx0N in sync with an indented JSON file at TeachFilePath, and
 * drives the head's jog and stop buttons. LoadContactSettings reads the file if it exists and tops
 * the list up to one entry per row and column from MethodAction.Instance. Whenever it adds
 * entries, it returns the result of SaveContactSettings. Both methods turn any exception into
 * false. The jog handlers act only when the head selector reads "X": mouse-down starts an X-axis
 * jog in continuous mode and mouse-up stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;
using DriverLib.Engine;
using DriverTest.UIView.Common;
using DriverManager;
using PropertyChanged;
using Newtonsoft.Json;
using System.IO;

namespace DriverTest.UIView
{
  public partial class DeviceCalibrationX9 : UserControl
  {
    private bool LoadContactSettings()
    {
      try
      {
        if (File.Exists(TeachFilePath))
        {
          string json = File.ReadAllText(TeachFilePath);

          // The ?? keeps the field non-null when the file holds JSON null; with no file, the list
          // already in the field is used unchanged.
          v8aGWtmx0N = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
        }

        // An empty list gets one entry per row and column, plate N named pickN (plate 1 of type
        // Plate51), each holding the zeroed points the teach jobs read, and is written back at once.
        if (v8aGWtmx0N.Count == 0)
        {
          for (int row = 1; row <= MethodAction.Instance.RowCount; row++)
          {
            for (int col = 1; col <= MethodAction.Instance.ColumnCount; col++)
            {
              var point = NewTeachEntry(row, col);
              v8aGWtmx0N.Add(point);
            }
          }
          // The load's result is the save's result here.
          return SaveContactSettings();
        }

        // Entries are added and saved only when the list holds fewer or more than one entry per
        // row and column.
        if (v8aGWtmx0N.Count != MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount)
        {
          for (int row = 1; row <= MethodAction.Instance.RowCount; row++)
          {
            for (int col = 1; col <= MethodAction.Instance.ColumnCount; col++)
            {
              var point = NewTeachEntry(row, col);
              // Entries already present keep their values; only missing names are added.
              if (!v8aGWtmx0N.Any(p => p.Name == point.Name))
              {
                v8aGWtmx0N.Add(point);
              }
            }
          }
          return SaveContactSettings();
        }

        // Reached only when the count already matches. For example, 2 rows by 3 columns expects 6
        // entries, so a list of 6 is neither changed nor written.
        return true;
      }
      catch (Exception ex)
      {
        // A read, parse or save failure all give false, and entries added before the failure stay
        // in the list.
        return false;
      }
    }


    private bool SaveContactSettings()
    {
      try
      {
        string json = JsonConvert.SerializeObject(v8aGWtmx0N, Formatting.Indented);
        // WriteAllText replaces the whole file with the serialized list.
        File.WriteAllText(TeachFilePath, json);

        return true;
      }
      catch (Exception ex)
      {
        return false;
      }
    }

    #region 
    //针头位移UI

    private void btn_UpHeh_Click(object e, RoutedEventArgs o)
    {
      try
      {
        // A null value makes the click do nothing. Any exception raised by UpHead is shown to the
        // user rather than thrown.
        var motor = wkfGRk1wBP;
        if (motor == null)
          return;
        motor.UpHead();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private async void btn_readNetIP_Click(object sender, RoutedEventArgs e)
    {
      
    }

    private async void btn_SetDaqSettings_Click(object sender, RoutedEventArgs e)
    {
      
    }

    private void btn_StopJogMove_Click(object e, RoutedEventArgs o)
    {
      var IsSelNeedle = head.SelectedValue.ToString() == "X";
      if (!IsSelNeedle)
        return;

      // The axis names from set 1 go to mpwGdTa32Q.StopMoveZ after X and Y are stopped on
      // wkfGRk1wBP.
      AxisSet axes = wkfGRk1wBP.GetAxisSet(1);
      wkfGRk1wBP.StopMove(new string[] { AxisType.X.ToString(), AxisType.Y.ToString() });
      mpwGdTa32Q.StopMoveZ(axes.AxisNames);
    }
    

    private void opMove_MouseUp(object e, MouseButtonEventArgs o)
    {
      bool IsContinuouslyJog;
      bool IsSelNeedle;
      string tag;

      // A null IsChecked counts as unchecked, so without continuous jog the press and release do
      // nothing.
      IsContinuouslyJog = chkIsContinuouslyJog.IsChecked == null ? false : (bool)chkIsContinuouslyJog.IsChecked;
      if (!IsContinuouslyJog)
        return;

      IsSelNeedle = head.SelectedValue.ToString() == "X";
      if (!IsSelNeedle)
        return;

      // The sender's Tag picks the case; any other tag is ignored, and both tags stop the same
      // X-axis jog.
      tag = (string)((FrameworkElement)e).Tag;
      switch (tag)
      {
        case "Z=-":
          wkfGRk1wBP.StopJog(AxisType.X.ToString());
          break;
        case "Z=+":
          wkfGRk1wBP.StopJog(AxisType.X.ToString());
          break;
      }
    }
    private void opMove_MouseDown(object e, MouseButtonEventArgs o)
    {
      bool IsContinuouslyJog;
      bool IsSelNeedle;
      string tag;

      IsContinuouslyJog = chkIsContinuouslyJog.IsChecked == null ? false : (bool)chkIsContinuouslyJog.IsChecked;
      if (!IsContinuouslyJog)
        return;

      IsSelNeedle = head.SelectedValue.ToString() == "X";
      if (!IsSelNeedle)
        return;

      tag = (string)((FrameworkElement)e).Tag;
      switch (tag)
      {
        case "Z=-":
          // undoIsChecked flips the sign: "Z=-" jogs with 1 when checked and -1 otherwise, while
          // "Z=+" does the reverse.
          wkfGRk1wBP.JogMove(AxisType.X.ToString(), MethodAction.Instance.undoIsChecked ? 1 : -1);
          break;
        case "Z=+":
          wkfGRk1wBP.JogMove(AxisType.X.ToString(), MethodAction.Instance.undoIsChecked ? -1 : 1);
          break;
      }
    }
    #endregion
  }
}

/*
 * Partial class code behind a calibration view: two button handlers drive the X axis back and
 * forth between 0 and 60, the plate list enables the move, calculate and apply buttons according
 * to the selected plate, and the apply handler copies the current axis readings into one hole of
 * the selected plate's record. Selecting a plate fills tbPlate and then calls RefreshInfo.
 * Applying needs an arm and a plate selected, a Yes in the confirm box and a checked position
 * radio button. It then updates one entry in Points, mirrors it into that hole's four text boxes
 * and calls SaveData.
 */
using DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private async void Button_Click(object e, RoutedEventArgs o)
        {
            // The loop runs on a pool thread so the window stays responsive; the button stays
            // disabled until it ends.
            ((UIElement)e).IsEnabled = false;
            await System.Threading.Tasks.Task.Run(() =>
            {
            //循环控制
            for (int i = 0; i < 200; i++)
            {
                // Even passes go to 0 and wait 1 s, and odd passes go to 60 and wait 3 s. The 200
                // passes make 100 round trips with 400 s of sleep.
                if (i % 2 == 0)
                {
                    Kir6exkpOl.AxisMove("X", 0f, 100, true);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    Kir6exkpOl.AxisMove("X", 60f, 100, true);
                    System.Threading.Thread.Sleep(3000);
                }
            }
            });
            ((UIElement)e).IsEnabled = true;
        }


        private void Button_Click_set(object e, RoutedEventArgs o)
        {

            // Same 200-pass 0/60 loop as Button_Click, but it runs on the calling thread and
            // leaves the button enabled, so the handler returns only after all moves and the 400 s
            // of sleep.
            for (int j = 0; j < 200; j++)
            {
                if (j % 2 == 0)
                {
                    Kir6exkpOl.AxisMove("X", 0f, 100, true);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    Kir6exkpOl.AxisMove("X", 60f, 100, true);
                    System.Threading.Thread.Sleep(3000);
                }
            }


        }


        private void Button_Click_2(object e, RoutedEventArgs o)
        {
        }



        private void ComboBox_TextInput(object e, TextChangedEventArgs o)
        {

        }
        /// <summary>
        /// 下面菜单已经变化
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void ListViewPlate_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // SelectedIndex is -1 when nothing is selected, so clearing the list returns early and
            // leaves the buttons, tbPlate and the info untouched.
            bool mindex = listviewPlate.SelectedIndex >= 0;
            //可以进行标定操作
            if (!mindex)
            {
                return;
            }
            // Plate "1" is matched by its text before the range check, so it allows only
            // check-and-apply, whatever its index.
            if (listviewPlate.SelectedItem.ToString() == "1")
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // True when the 1-based position is past GetMaxNumber() times GetSubPoolVert();
                // with 4 and 2 the limit is 8, so index 7 (item 8) gets all three buttons and
                // index 8 gets only move-to.
                bool mcheck = listviewPlate.SelectedIndex + 1 > DriverLib.Engine.MethodAction.Instance.GetMaxNumber() * DriverLib.Engine.MethodAction.Instance.GetSubPoolVert();
                //不可以进行写入操作
                if (mcheck)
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
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            RefreshInfo();
        }

        /// <summary>
        /// 保存标定位置
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void Button_Click_Apply(object e, RoutedEventArgs o)
        {
            // Both selections are checked first, because the arm picks which axes are read and the
            // plate picks the record below.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox_HX.ShowDialog("Please choose an arm!");

                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox_HX.ShowDialog("Please select a plate！");

                return;
            }

            float x;
            float y;
            float z;
            float r;
            // Index 0 reads the X, Y1 and Z1 axes with rotation fixed at 0; every other arm index
            // reads X plus the three grab axes.
            if (idArmComboBox.SelectedIndex == 0)
            {
                x = AxisPosX;
                y = AxisPosY1;
                z = AxisPosZ1;
                r = 0f;
            }
            else
            {
                x = AxisPosX;
                y = AxisPosGrabFB;
                z = AxisPosGrabUD;
                r = AxisPosGrabRotate;
            }

            // Any answer but Yes returns with no record or text box changed.
            if (MessageBoxResult.Yes != MessageBox.Show(string.Format("Read Finsh，Are you sure？ key pos：{0}, {1}, {2}, {3}", x, y, z, r), "Trajectory Calibration", MessageBoxButton.YesNo))
            {
                return;
            }

            // Single throws if no record, or more than one, is stored for the selected plate.
            PositionCoord mPos = platePositions.Single(IsSelectedPlate);

            // The radio buttons are tested in order from 1 to 4, and only the first checked one is
            // written.
            if (rbPos1.IsChecked == true)
            {
                // Holes 1 to 3 are read through the indexer with no ContainsKey check, so a record
                // that lacks the key throws KeyNotFoundException here.
                DriverLibrary.Point3D mPoint = mPos.Points["1号孔"];
                mPoint.X = x;
                mPoint.Y = y;
                mPoint.Z = z;
                mPoint.W = r;
                // The changed point is assigned back under the same key, so the record holds the
                // new values that SaveData later writes.
                mPos.Points["1号孔"] = mPoint;
                // The text boxes show the values through float.ToString, which formats with the
                // current culture.
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = r.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                DriverLibrary.Point3D mPoint = mPos.Points["2号孔"];
                mPoint.X = x;
                mPoint.Y = y;
                mPoint.Z = z;
                mPoint.W = r;
                mPos.Points["2号孔"] = mPoint;
                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = r.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                DriverLibrary.Point3D mPoint = mPos.Points["3号孔"];
                mPoint.X = x;
                mPoint.Y = y;
                mPoint.Z = z;
                mPoint.W = r;
                mPos.Points["3号孔"] = mPoint;
                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = r.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Unlike the other three keys, hole 4 is added here when missing, because reading an
                // absent key through the indexer throws KeyNotFoundException.
                if (mPos.Points.ContainsKey("4号孔") == false)
                {
                    mPos.Points.Add("4号孔", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                }
                DriverLibrary.Point3D mPointMove = mPos.Points["4号孔"];
                mPointMove.X = x;
                mPointMove.Y = y;
                mPointMove.Z = z;
                mPointMove.W = r;
                mPos.Points["4号孔"] = mPointMove;
                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = r.ToString();
            }
            else
            {
                // With no position radio button checked, nothing is written and SaveData is not
                // called.
                return;
            }

            // Reached only after one hole was updated, so each confirmed apply calls SaveData
            // exactly once.
            SaveData();
        }
    }
}

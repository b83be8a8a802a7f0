/*
 * Handles the tool buttons and plate list of the calibration control. One mouse-down handler reads
 * the clicked element's tooltip text and maps it to a load, save, open, close, stop or homing call
 * on two shared axis objects. Three click handlers each drive the GripperX axis back and forth 200
 * times, and another opens a modal dialog. The plate list handler turns three buttons on or off
 * depending on which row is chosen, then shows that row and calls TheEditPlate.
 */
using DriverLib.Engine;
using DriverManager;
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        void idCtrlTools_IDBtnSettins_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Every tool button shares this handler and is told apart only by its tooltip. A
            // sender that is not a FrameworkElement makes btnName null and throws on the next
            // line. A tooltip that is not a string throws on the cast.
            var btnName = sender as FrameworkElement;
            var btnText = (string)btnName.ToolTip;
            // A null tooltip or any text not listed matches no case and does nothing. Open cases
            // leave out the second argument and rely on OpenAndClose's default, while Close cases
            // pass false.
            switch (btnText)
            {
                case "LoadConfigXY":
                    rBY2Jbotao.LoadConfig(AxisType.X.ToString());
                    break;
                case "SaveConfigXY":
                    rBY2Jbotao.SaveConfig(AxisType.X.ToString());
                    break;
                case "LoadConfigZ":
                    rBY2Jbotao.LoadConfig(AxisType.Z.ToString());
                    break;
                case "SaveConfigZ":
                    rBY2Jbotao.SaveConfig(AxisType.Z.ToString());
                    break;
                case "OpenXLeft":
                    fOa2XGCMOl.OpenAndClose(new[] { AxisType.X1.ToString()});
                    break;
                case "OpenXRight":
                    fOa2XGCMOl.OpenAndClose(new[] { AxisType.X2.ToString()});
                    break;
                case "CloseXLeft":
                    fOa2XGCMOl.OpenAndClose(new[] { AxisType.X1.ToString() }, false);
                    break;
                case "CloseXRight":
                    fOa2XGCMOl.OpenAndClose(new[] { AxisType.X2.ToString() }, false);
                    break;
                case "StopX1":
                    fOa2XGCMOl.StopMove(new[] { AxisType.X1.ToString() });
                    break;
                case "StopX2":
                    fOa2XGCMOl.StopMove(new[] { AxisType.X2.ToString() });
                    break;
                case "OpenYJaw":
                    fOa2XGCMOl.OpenAndClose(new[] {AxisType.Y1.ToString() });
                    break;
                case "CloseYJaw":
                    fOa2XGCMOl.OpenAndClose(new[] { AxisType.Y1.ToString() }, false);
                    break;
                case "StopYJaw":
                    fOa2XGCMOl.StopMove(new[] { AxisType.Y1.ToString() });
                    break;
                case "BackHome":
                    // Homing issues X first and then Z.
                    rBY2Jbotao.AxisBackToOrigin(AxisType.X.ToString());
                    rBY2Jbotao.AxisBackToOrigin(AxisType.Z.ToString());
                    break;

            }
            
        }

        private void IDBtnMethod_Click(object sender, RoutedEventArgs e)
        {
            var instance = new MethodWindow();
            // ShowDialog does not return until the method window is closed.
            instance.ShowDialog();
        }

        //循环往复试验
        void IDBtnHardDisk_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs inside the click handler, so the handler returns only after all 200
            // steps. Even steps move to 0 and odd steps to 60, so point 0 goes to 0 and point 1 to
            // 60, giving 100 moves to each end.
            for (int point = 0; point < 200; point++)
            {
                bool Loop = point % 2 == 0;
                if (Loop)
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 0, 100, true);
                    Sleep(1000);
                }
                else
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 60, 100, true);
                    Sleep(3000);
                }
            }
        }

        //向前急停
        void IDBtnMoveAndStop_Click(object sender, RoutedEventArgs e)
        {
            // The loop body is the same as in IDBtnHardDisk_Click: 200 steps that alternate
            // between 0 and 60, followed by the same Sleep calls.
            for (int point = 0; point < 200; point++)
            {
                bool Loop = point % 2 == 0;
                if (Loop)
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 0, 100, true);
                    Sleep(1000);
                }
                else
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 60, 100, true);
                    Sleep(3000);
                }
            }
        }

        //反向急停
        void IDBtnRunAndStop_Click(object sender, RoutedEventArgs e)
        {
            // Same 200-step alternation, 0 on even steps and 60 on odd steps.
            for (int point = 0; point < 200; point++)
            {
                bool Loop = point % 2 == 0;
                if (Loop)
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 0, 100, true);
                    Sleep(1000);
                }
                else
                {
                    MoveAxisTo(rBY2Jbotao, "GripperX", 60, 100, true);
                    Sleep(3000);
                }
            }
        }

        private void IDBtnNextProduct_Click(object sender, RoutedEventArgs e)
        {
        }

        private void tbCurrentDetect_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        //选择方式
        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means no row is selected, so the buttons and text stay as they are.
            if (GetSelectedIndex(listviewPlate) < 0)
                return;

            // The selected item's text is compared with the string returned by
            // bd6yp5K5g6nyqXBMMjS(2218). A match disables move and calculate but keeps
            // check-and-apply enabled.
            if (TextEquals(GetSelectedItem(listviewPlate).ToString(), bd6yp5K5g6nyqXBMMjS(2218)))
            {
                mFQ98hKTXBn1ZFSdgAF(idBtnMoveTo, false);
                mFQ98hKTXBn1ZFSdgAF(idBtnCalculate, false);
                mFQ98hKTXBn1ZFSdgAF(idBtnCheckAndApply, true);
            }
            else if (GetSelectedIndex(listviewPlate) + 1 > GetPcrPlateMax(DriverLib.Engine.MethodAction.Instance) * GetPcrPlateNumber(DriverLib.Engine.MethodAction.Instance))
            {
                mFQ98hKTXBn1ZFSdgAF(idBtnMoveTo, true);
                mFQ98hKTXBn1ZFSdgAF(idBtnCalculate, false);
                mFQ98hKTXBn1ZFSdgAF(idBtnCheckAndApply, false);
            }
            else
            {
                mFQ98hKTXBn1ZFSdgAF(idBtnMoveTo, true);
                mFQ98hKTXBn1ZFSdgAF(idBtnCalculate, true);
                mFQ98hKTXBn1ZFSdgAF(idBtnCheckAndApply, true);
            }

            // The text box and the edit refresh run only after the button states are set, for
            // every selected row.
            SetText(tbPlate, GetSelectedItem(listviewPlate).ToString());
            TheEditPlate();
        }
    }
}

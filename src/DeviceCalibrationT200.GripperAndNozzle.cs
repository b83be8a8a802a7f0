/*
 * Button handlers that drive the first gripper and the first arm through the shared MethodAction
 * singleton. The gripper handlers fire one blocking GripAction call with fixed arguments and set
 * IsMethodRun to true just before it and false just after. Three of them refuse to act while the
 * device is disconnected. The nozzle and tip-check handlers home first and stop on any non-Pass
 * result, then move arm 0 to fixed XY coordinates. btnCali_Click refills CalibPoints from the
 * position-coordinate table for the arm chosen in the combo box.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {



        /// <summary>
        /// For each arm, pulls the grab-rotate axis back to FsLimit - 8 if it is past that point,
        /// in a blocking move at speed 100. For example, with FsLimit 50 and CurPos 45, 45 &gt; 42,
        /// so the axis moves to 42. With CurPos 40, nothing moves.
        /// </summary>
        private void upDownT200()
        {
            foreach (var axes in MethodAction.Instance.ArmsComp.AxesParams)
            {
                if (axes.AxisGrabRotate.CurPos > (axes.AxisGrabRotate.FsLimit - 8))
                {
                    MethodAction.Instance.ArmsComp.MoveAbsSingleSync(axes.AxisGrabRotate.Name, (axes.AxisGrabRotate.FsLimit - 8), 100, true);
                }
            }
        }

        
        /// <summary>
        /// The gripper handlers differ only in the fifth and sixth GripAction arguments. Here they
        /// are 0 and 100.
        /// </summary>
        private void btnIniTip_Click(object sender, RoutedEventArgs e)
        {
            if (!DriverManager.EngineIns.IsDeviceConnected)
            {
                MessageBox.Show("机器未连接");
                return;
            }            
           
            IsMethodRun = true;

           MethodAction.Instance.Grippers.GripAction(MethodAction.Instance.GripperIds[0],0, 900, 32, 0, 100, true);

            IsMethodRun = false;
        }

        /// <summary>
        /// Uses the same call as the tip-init handler with the fifth argument set to 60. It runs
        /// without the connection check.
        /// </summary>
        private void btnEj_Click(object sender, RoutedEventArgs e)
        {            
            IsMethodRun = true;
            //抓手退出            
            MethodAction.Instance.Grippers.GripAction(MethodAction.Instance.GripperIds[0], 0, 900, 32, 60, 100, true);
            
            IsMethodRun = false;
        }

        private void btnCalibrateNozzle_Click(object sender, RoutedEventArgs e)
        {
            HomeMParam homeMParam = new HomeMParam() {  };
            // Any result other than success aborts before any motion.
            HxResult hr = (HxResult)MethodAction.Instance.ArmsComp.Home(homeMParam);
            if (hr.Result != ResultType.Pass)
            {
                return;
            }
            // The grab-rotate axes are clamped before any XYZ travel.
            upDownT200();
            //全部动到原点之上
            MethodAction.Instance.ArmsComp.MoveToZ(MethodAction.Instance.ArmsComp.AxesParams[0].AxisX.Name, MethodAction.Instance.ArmsComp.AxesParams[0].AxisZ.Name, 0f, MethodAction.Instance.determinePostSpeed, 0f);
            // Moves arm 0 to the fixed point X 1320, Y 370 and waits for completion.
            MethodAction.Instance.ArmsComp.MoveToXY(MethodAction.Instance.ArmsComp.AxesParams[0].AxisX.Name, MethodAction.Instance.ArmsComp.AxesParams[0].AxisY.Name, 1320f, 370f, 0, true);
            // The Z target is worked out from the current position. With CurPos 100 and RsLimit
            // 10, the value passed is 100 - 17 = 83.
            MethodAction.Instance.ArmsComp.MoveToZ(MethodAction.Instance.ArmsComp.AxesParams[0].AxisZ.Name, (MethodAction.Instance.ArmsComp.AxesParams[0].AxisZ.CurPos - (MethodAction.Instance.ArmsComp.AxesParams[0].AxisZ.RsLimit + 7f)), MethodAction.Instance.assistMoveSpeed, 0.0f, false);
        }

        private void btnGripInit_Click(object sender, RoutedEventArgs e)
        {
            if (!DriverManager.EngineIns.IsDeviceConnected)
            {
                MessageBox.Show("机器未连接");
                return;
            }
            
            IsMethodRun = true;            

            // Same call as the tip-init handler, except the sixth argument is 95 instead of 100.
            MethodAction.Instance.Grippers.GripAction(MethodAction.Instance.GripperIds[0], 0, 900, 32, 0, 95, true);

            IsMethodRun = false;
        }

        private void btnGripStrenght_Click(object sender, RoutedEventArgs e)
        {
            if (!DriverManager.EngineIns.IsDeviceConnected)
            {
                MessageBox.Show("机器未连接");
                return;
            }
            
            IsMethodRun = true;
 
            // Here both the fifth and sixth arguments are 60.
            MethodAction.Instance.Grippers.GripAction(MethodAction.Instance.GripperIds[0], 0, 900, 32, 60, 60, true); 
            
            IsMethodRun = false;
        }

        private void btnCali_Click(object sender, RoutedEventArgs e)
        {
            //耗材坐标
            MethodAction.Instance.CalibPoints.Clear();
            var t200 = MethodAction.Instance.ArmsComp.AxesParams[0];
            // If the grab axis is more than 8 past FsLimit, it is moved back to exactly FsLimit +
            // 8 at the arm's own speed.
            if (t200.AxisGrab.CurPos > 8 + t200.AxisGrab.FsLimit)
            {
                t200.AxisGrab.AbsSingleAxisAction(0, 8 + t200.AxisGrab.FsLimit, t200.moveSpeed, true);
            }            
            // If no arm is selected, the handler returns with CalibPoints left empty, although the
            // grab-axis move above has already run.
            if (idArmComboBox?.SelectedIndex < 0) return;
            foreach (var items in DriverManager.PositionCoordManager.m_PositionCoords)
            {
                // Combo index 0 maps to ArmId 1. Region must equal "8" followed by
                // tipCaliRackPoint, so a value of 3 matches "83".
                if (items.ArmId == idArmComboBox.SelectedIndex + 1 && items.Region == $"8{tipCaliRackPoint}")
                {
                    MethodAction.Instance.CalibPoints.Add(items);
                }
            }
        }

        /// <summary>
        /// Homes and checks tips on arm 0 only. Home and the first tip check run on a worker thread
        /// so the UI stays live, but the XYZ move, the 2 s sleep and the second tip check run on
        /// the UI thread and block it. Any exception is shown in a message box.
        /// </summary>
        private async void btnCheckTip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A placeholder result is created here because the worker lambda assigns into this
                // captured variable.
                HxResult hr = new HxResult();
                await Task.Run(() =>
                {
                    HomeMParam homeMParam = new HomeMParam() { };
                    hr = (HxResult)MethodAction.Instance.Home(homeMParam);
                });
                if (hr.Result != ResultType.Pass)
                {
                    return;
                }
                //全部动到原点之上
                MethodAction.Instance.ArmsComp.MoveToXYZ(MethodAction.Instance.ArmsComp.AxesParams[0].AxisX.Name, MethodAction.Instance.ArmsComp.AxesParams[0].AxisY.Name, MethodAction.Instance.ArmsComp.AxesParams[0].AxisZ.Name, 900f, 500f, 0f, MethodAction.Instance.determinePostSpeed, true);

                System.Threading.Thread.Sleep(2000);

                // The tip types are copied into an array, so the increments below do not touch
                // CalibType itself.
                int[] calibType = CalibType.ToArray();
                bool exsitOrnot = false;
                int start = 0;
                await Task.Run(() =>
                {
                    start = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref exsitOrnot, calibType);
                });
                // A tip found on the first check is dropped, and the handler ends without the
                // second check or any message.
                if (exsitOrnot)
                {
                    MethodAction.Instance.ADPDropTip(MethodAction.Instance.ArmIds[0], calibType);
                    return;
                }

                // Each type except 2 is bumped by one before the second check. For example, {0, 1,
                // 2} becomes {1, 2, 2}.
                for (int i = 0; i < calibType.Length; i++)
                {
                    if (calibType[i] != 2)
                    {
                        calibType[i] += 1;
                    }
                }
                // The second check reuses exsitOrnot, so its result replaces the first one.
                int end = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref exsitOrnot, calibType);
                // After the bump, a tip must be detected. Either way, the message box shows the
                // Key and Value of the first ArmSns entry.
                if (!exsitOrnot)
                {
                    MessageBox.Show($"mac : {MethodAction.Instance.ArmSns[0].Key} - {MethodAction.Instance.ArmSns[0].Value} 枪头检测异常");
                    return;
                }
                MessageBox.Show($"mac : {MethodAction.Instance.ArmSns[0].Key} -  {MethodAction.Instance.ArmSns[0].Value}  检测枪头成功");               

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}

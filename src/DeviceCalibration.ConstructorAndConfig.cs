/*
 * Sets up the device calibration panel and its plate position table, then handles the panel's
 * connect, home, gripper and stop buttons. The constructor fills the choice lists, sets the config
 * file path and initialises the engine. It then shows the engine status as JSON. LoadPlateConfig
 * reads positionCoords from the MagazineConfig file, adds any missing grid entries and the gripper
 * angle entry, and writes the table back through SavePlateConfig. The button handlers drive the
 * engine objects directly. StopMoveButton_Click picks which axes to stop from the selected head
 * and the machine model.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        public DeviceCalibration()
        {
            // The lists and the path are set before InitializeComponent, so they already exist
            // when the XAML controls are created.
            plateCollection = new ObservableCollection<string>();       
            headNames = new List<string>()
            {
                "Plate",
                "Position"
            };
            armItems = new List<string>()
            {
                "Standard Microwell Plate",
                "Standard Deepwell Plate",
                "Flip Tip Adapter Plate",
            };
            channelNames = new List<string>()
            {
                "Plate",
                "Position",
                "TipRack"
            };
            jogMoveSteps = new List<string>()
            {
                "P1Probe",
                "P2Probe",
                "Plate",
                "P1Tip",
                "P2Tip"
            };
            tipTestTypes = new List<string>()
                    {
                        "No1",
                        "No2",
                        "No3",
                        "No4",
                        "No5",
                        "No6",
                    };
            positionCoords = new List<DriverTest.UIView.Common.PositionCoord>();
            // A file named MagazineConfig, with no extension, in the application folder;
            // LoadPlateConfig reads it and SavePlateConfig overwrites it.
            plateConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MagazineConfig");
            selectedChannel = 1;

            // tbConnectStatus exists only after InitializeComponent, so the status line has to
            // come after this call.
            InitializeComponent();//初始化导航控件，绘制到界面    

            var result = MethodAction.Instance.Initialize();
            // The status is read after Initialize, so the text reflects that attempt.
            tbConnectStatus.Text = ConnectedInterfaces.GetInstance.SerializeObjectToJson(DriverLib.EngineStatus.GetInstance());
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the null-conditional call does nothing, and the control stays
            // open.
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Connects and initialises the engine again and shows its status, as the constructor
        /// does.
        /// </summary>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Initialize();
            tbConnectStatus.Text = ConnectedInterfaces.GetInstance.SerializeObjectToJson(DriverLib.EngineStatus.GetInstance());
        }

        /// <summary>
        /// 读取，配置板材信息
        /// </summary>
        /// <returns></returns>
        bool LoadPlateConfig()
        {
            // Stays false if any step below throws.
            var success = false;
            try
            {
                var fileExists = File.Exists(plateConfigFile);
                if (fileExists)
                {
                    var json = File.ReadAllText(plateConfigFile);
                    // A file holding the JSON literal null deserialises to null, and the fallback
                    // turns it into an empty list. Without a file, positionCoords keeps its
                    // current contents, which is the constructor's empty list on a first call.
                    positionCoords = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DriverTest.UIView.Common.PositionCoord>>(json)
                        ?? new List<DriverTest.UIView.Common.PositionCoord>();
                }

                // An empty table gets the full grid. For example, DeviceCount 2 and PlateCount 3
                // give six entries, Plate1 to Plate3 in columns 1 and 2, each with Pos1, Pos2,
                // Pos3 and Zero at the origin.
                var isEmpty = positionCoords.Count == 0;
                if (isEmpty)
                {
                    for (int i = 1; i <= MethodAction.Instance.DeviceCount; i++)
                    {
                        for (int j = 1; j <= MethodAction.Instance.PlateCount; j++)
                        {
                            var posName = "Plate" + j.ToString();

                            var posCoor = new DriverTest.UIView.Common.PositionCoord();
                            posCoor.PositionIndex = j;
                            posCoor.PositionColumn = i;
                            posCoor.Name = posName;
                            posCoor.Type = "MagazineConfig";

                            posCoor.Points.Add("Pos1", new DriverLibrary.Point3D(0, 0, 0, 0));
                            posCoor.Points.Add("Pos2", new DriverLibrary.Point3D(0, 0, 0, 0));
                            posCoor.Points.Add("Pos3", new DriverLibrary.Point3D(0, 0, 0, 0));
                            posCoor.Points.Add("Zero", new DriverLibrary.Point3D(0, 0, 0, 0));

                            positionCoords.Add(posCoor);
                        }
                    }

                    success = SavePlateConfig();
                }
                else if (positionCoords.Count(a => a.Type == "MagazineConfig") != MethodAction.Instance.DeviceCount * MethodAction.Instance.PlateCount)
                {
                    for (int i = 1; i <= MethodAction.Instance.DeviceCount; i++)
                    {
                        for (int j = 1; j <= MethodAction.Instance.PlateCount; j++)
                        {
                            var posName = "Plate" + j.ToString();

                            // For example, a saved table holding only Plate1 in column 1 gets
                            // Plate2 and Plate3 in that column and all three plates in column 2
                            // (with DeviceCount 2 and PlateCount 3).
                            var posCoor = positionCoords.FirstOrDefault(a => a.Name == posName && a.PositionColumn == i);
                            if (posCoor == null)
                            {
                                posCoor = new DriverTest.UIView.Common.PositionCoord();
                                posCoor.PositionIndex = j;
                                posCoor.PositionColumn = i;
                                posCoor.Name = posName;
                                posCoor.Type = "MagazineConfig";

                                posCoor.Points.Add("Pos1", new DriverLibrary.Point3D(0, 0, 0, 0));
                                posCoor.Points.Add("Pos2", new DriverLibrary.Point3D(0, 0, 0, 0));
                                posCoor.Points.Add("Pos3", new DriverLibrary.Point3D(0, 0, 0, 0));
                                posCoor.Points.Add("Zero", new DriverLibrary.Point3D(0, 0, 0, 0));

                                positionCoords.Add(posCoor);
                            }
                        }
                    }

                    success = SavePlateConfig();
                }
                else
                {
                    // The counts match, so nothing is written on this path.
                    success = true;
                }

                // The gripper angle calibration reads its swing angles from the entry "夹手角度";
                // a table without it gets one at zero.
                if (!positionCoords.Any(a => a.LPosID == "夹手角度"))
                {
                    var angleCoor = new DriverTest.UIView.Common.PositionCoord();
                    angleCoor.LPosID = "夹手角度";
                    angleCoor.Points.Add("摆动角", new DriverLibrary.Point3D(0, 0, 0, 0));
                    positionCoords.Add(angleCoor);
                    // &= lets a failed save here turn the result false, but it cannot make an
                    // earlier failed save count as success.
                    success &= SavePlateConfig();
                }
            }
            catch (Exception)
            {

                // Bad JSON and file errors both end here. positionCoords may then be partly
                // filled.
                success = false;
            }

            return success;
        }

        /// <summary>
        /// 保存板材配置文件
        /// </summary>
        /// <returns></returns>
        bool SavePlateConfig()
        {
            try
            {
                // The whole list replaces the file's contents, written as indented JSON.
                var okSaveFile = JsonConvert.SerializeObject(positionCoords, Formatting.Indented);
                File.WriteAllText(plateConfigFile, okSaveFile);

                return true;
            }
            catch (Exception)
            {

                // The exception is dropped, and the caller only sees false.
                return false;
            }

        }

        /// <summary>
        /// 机械手回原点
        /// </summary>
        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            //回原点
            try
            {
                // Homing is skipped without notice when MjVWdabiCj is null; an exception from the
                // driver shows its message.
                if (MjVWdabiCj != null) MjVWdabiCj.GoHome();
            }
            catch (Exception err)
            {
                // A driver exception shows its message in a box instead of escaping the click
                // handler.
                ShowMessageBoxs(err.Message);
            }
        }

        /// <summary>
        /// 抓手关闭到位
        /// </summary>
        private async void GripperCloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The gripper always closes with the "Microplate" plate name, whatever plate is
                // selected; an error shows its message instead of crashing the async void handler.
                await CloseGripperAsync(plateName: "Microplate");
            }
            catch (Exception err) { ShowMessageBoxs(err.Message); }
        }

        /// <summary>
        /// 抓手打开到位
        /// </summary>
        private async void GripperOpenButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same pattern as the close handler: the await rethrows a failure from the task,
                // and the catch shows it.
                await OpenGripperAsync(plateName: "Microplate");
            }
            catch (Exception err) { ShowMessageBoxs(err.Message); }
        }

        /// <summary>
        /// Closes or opens the gripper's jaws (its grab axis, the one the gripper read-out shows);
        /// a closed gripper holds the plate, as the tip sensor then reads. The simulated gripper
        /// closes alike on every plate.
        /// </summary>
        private Task CloseGripperAsync(string plateName) => Task.Run(() => kvCWc13kJU.OpenAndClose(new[] { "Grab" }, false));

        /// <summary>
        /// Same call as CloseGripperAsync with the flag set to true. Task.Run keeps the call off
        /// the UI thread while the handler awaits it.
        /// </summary>
        private Task OpenGripperAsync(string plateName) => Task.Run(() => kvCWc13kJU.OpenAndClose(new[] { "Grab" }, true));

        /// <summary>
        /// 停止移动
        /// </summary>
        private void StopMoveButton_Click(object sender, RoutedEventArgs e)
        {
            // The Plate head stops X, Z1 and the P and Z axes that fit the model. Any other head,
            // such as Position, stops X, Z2, P2 and RZ2 instead.
            bool s = head.SelectedValue.ToString() == "Plate";
            if (s)
            {
                // XHF stops X and Z1 first, then the P and Z axis names listed in mechanical set
                // 1.
                bool flag = MethodAction.Instance.ModelType == ModelType.XHF;
                if (flag)
                {
                    // The cast assumes mechanical set 1 is an AxisSet; any other type throws
                    // InvalidCastException here.
                    var axis_Sets = (AxisSet)MjVWdabiCj.GetMechanicalSet(1);
                    MjVWdabiCj.StopMove(new[] { AxisType.XAxis_Linear1.ToString(), AxisType.ZAxis1.ToString() });
                    MjVWdabiCj.StopMove(axis_Sets.PAxisNames);
                    MjVWdabiCj.StopMove(axis_Sets.ZAxisNames);
                }
                else
                {
                    // On MerchandiserModelHX the Z axes of set 1 are stopped through
                    // zNbWrYowfP.StopMoveZ, and no P axes are stopped.
                    bool flag2 = MethodAction.Instance.ModelType == ModelType.MerchandiserModelHX;
                    if (flag2)
                    {
                        var axis_Sets = (AxisSet)MjVWdabiCj.GetMechanicalSet(1);
                        MjVWdabiCj.StopMove(new[] { AxisType.XAxis_Linear1.ToString(), AxisType.ZAxis1.ToString() });
                        zNbWrYowfP.StopMoveZ(axis_Sets.ZAxisNames);
                    }
                    else
                    {
                        // Other models stop X, Z1 and P1 in one call, then the rotation axis RZ1
                        // in a second call.
                        MjVWdabiCj.StopMove(AxisType.XAxis_Linear1.ToString(), AxisType.ZAxis1.ToString(), AxisType.PAxisP1.ToString());
                        MjVWdabiCj.StopMove(new[] { AxisType.RZAxisR1.ToString() });
                    }
                }
            }
            else
            {
                MjVWdabiCj.StopMove(AxisType.XAxis_Linear1.ToString(), AxisType.ZAxis2.ToString(), AxisType.PAxisP2.ToString());
                MjVWdabiCj.StopMove(new[] { AxisType.RZAxisR2.ToString() });
            }
        }
    }
}

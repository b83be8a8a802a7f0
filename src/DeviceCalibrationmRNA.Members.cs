using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverManager.HXGripper_HC;
using DriverTest.OPSIM;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// The mRNA screen's components, lists, paths, flags and helpers, under every name the screen
    /// uses for them.
    /// </summary>
    public partial class DeviceCalibrationmRNA
    {
        private AxesComp aYti701ZTf => axesComp;
        private AxesComp axisDriver => axesComp;
        private AxesComp axisGroup => axesComp;
        private GrippersComp gripperGroup => grippersComp;
        private TipsComp tipDriver => tipsComp;
        private List<PositionCoord> coordList { get => positionCoords; set => positionCoords = value; }
        /// <summary>The file of the taught positions.</summary>
        private string taughtPositionsFile => dataFilePath;
        private Dispatcher dispatcher => Dispatcher;
        /// <summary>The gripper's motor bus, from the component registry.</summary>
        private HCMotorDriverBus driverBus => _hc ??= ComponentsManager.Instance.ComponentDic["Gripper_HC"] as HCMotorDriverBus;

        /// <summary>True while a typed move (MoveToPos) runs.</summary>
        private bool isMovingToPos;
        /// <summary>True while an arm move sequence (HandPos_Click) runs.</summary>
        private bool isBusy;
        private bool isOffsetMove;
        /// <summary>True while the grab tips job runs.</summary>
        private bool isRunning;
        /// <summary>True while the load, choice and unload calibration runs; a second click stops it.</summary>
        private bool calibrationIng;
        /// <summary>The one-based channel chosen for pipetting.</summary>
        private int _pipchannel;
        /// <summary>Set when the screen closes.</summary>
        private bool _active;
        /// <summary>True until the dispatcher shuts down: the status refresh runs while it is.</summary>
        private bool isRefreshing = true;
        /// <summary>Set once the status refresh loop has started.</summary>
        private bool isRefreshStarted;
        private float SqueezeVelocityAxisX = 100f;
        private float ReleaseVelocityAxisX = 100f;

        /// <summary>The log of this screen.</summary>
        private LogIndex logIndex;

        private void InitializeLog(LogIndex index)
        {
            logIndex = index;
        }

        private void TraceLog(string message)
        {
            Trace.WriteLine($"{logIndex}: {message}");
        }

        private void WriteLog(string message)
        {
            Trace.WriteLine($"{logIndex}: {message}");
        }

        private void ShowMessageAsyncOK(string message)
        {
            Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        /// <summary>
        /// One step of an axis in the direction given: the step is read from the axis's step box
        /// (the gripper's Y row is its front-back axis, its Z row its up-down axis).
        /// </summary>
        private void JogMove(SingleSideType side, SingleDirection direction)
        {
            TextBox stepBox;
            switch (side)
            {
                case SingleSideType.X: stepBox = tbXJogMoveStep; break;
                case SingleSideType.Y1: stepBox = tbYJogMoveStep; break;
                case SingleSideType.Z1: stepBox = tbZJogMoveStep; break;
                case SingleSideType.S1: stepBox = tbSJogMoveStep; break;
                case SingleSideType.GrabFB: stepBox = tbGrabYJogMoveStep; break;
                case SingleSideType.GrabUD: stepBox = tbGrabZJogMoveStep; break;
                case SingleSideType.GrabRotate: stepBox = tbGrabRJogMoveStep; break;
                default: stepBox = tbGrabJogMoveStep; break;
            }
            if (!float.TryParse(stepBox.Text, out float step))
            {
                TraceLog($"JogMove:{side} step {stepBox.Text}");
                return;
            }
            string axis = side.ToString();
            float target = _axes.GetPosition(axis) + (direction == SingleDirection.Plus ? step : -step);
            _axes.MoveTo(axis, target, 100, false);
        }

        /// <summary>
        /// Reads the pitch list (a JSON list of positions): each entry's points replace those of the
        /// taught entry of its plate (Name) and area, an entry with none is added, the rest stay;
        /// when asked, the taught positions are saved.
        /// </summary>
        private void LoadJsonList_pitch(string json, bool save)
        {
            foreach (PositionCoord entry in JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>())
            {
                PositionCoord taught = coordList.FirstOrDefault(p => p.Name == entry.Name && p.AreaName == entry.AreaName);
                if (taught == null)
                {
                    coordList.Add(entry);
                }
                else
                {
                    taught.Points = entry.Points;
                }
            }
            AddTipCells();
            if (save)
            {
                SavePositionCoords();
            }
        }

        /// <summary>Whether plate number plateNo (1-based) has positions and each has a taught (not zero) point.</summary>
        private bool CheckPosition(int plateNo)
        {
            var plate = coordList.FindAll(p => p.PlateNo == plateNo);
            return plate.Count > 0 && plate.All(p => p.Points.Values.Any(pt => pt.X != 0f || pt.Y != 0f || pt.Z != 0f));
        }

        /// <summary>
        /// The tip box's cells, which teaching spreads a taught point over: one entry per cell of
        /// the tip grid, named as the teach finds them, each with the points Pos1 to Pos4. Their
        /// row and column (-1) are no plate's, so the plate and area lookup never meets them.
        /// </summary>
        private void AddTipCells()
        {
            for (int index = 1; index <= MethodAction.Instance.GridAmountTipsPerColumn * MethodAction.Instance.GridAmountTipsPerRow; index++)
            {
                string name = string.Format("tipADEmRNAColumn12_{0}", index);
                if (!coordList.Any(p => p.Name == name))
                {
                    var cell = new PositionCoord { Name = name, 行 = -1, 列 = -1 };
                    for (int pos = 1; pos <= 4; pos++)
                    {
                        cell.Points.Add("Pos" + pos, new Point3D(0f, 0f, 0f, 0f));
                    }
                    coordList.Add(cell);
                }
            }
        }

        /// <summary>The area or arm changed: its taught points are shown.</summary>
        private void ShowTaughtPoints() => FindPosition();

        /// <summary>After teaching: the taught positions are saved.</summary>
        private bool SaveTaughtPoints() => SavePositionCoords();

        /// <summary>Marks the plates of the list that have taught positions.</summary>
        private void UpdateCalibrationView()
        {
            GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem)).ForEach(InitPlateItem);
        }

        /// <summary>A plate of the list is shown bold when it has taught positions.</summary>
        private void InitPlateItem(ListViewItem item)
        {
            string name = item.Content?.ToString();
            item.FontWeight = coordList.Any(p => p.Name == name) ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>A position of the selected plate.</summary>
        private bool IsAreaOfSelectedPlate(PositionCoord coord) => coord.Name == listviewPlate.SelectedItem?.ToString();

        /// <summary>The position of the selected plate and area.</summary>
        private bool IsSelectedCoord(PositionCoord coord) => IsAreaOfSelectedPlate(coord) && coord.AreaName == cmbArea.SelectedItem?.ToString();

        /// <summary>An area of the selected plate, listed when the arm changes.</summary>
        private bool IsPlateArea(PositionCoord coord) => IsAreaOfSelectedPlate(coord);

        /// <summary>The position of the selected plate (window) and area.</summary>
        private bool IsSelectedWindowCoord(PositionCoord coord) => IsSelectedCoord(coord);

        /// <summary>
        /// The keys the screen finds an entry of the default grid by (LoadPositionCoords builds
        /// one for each axis number and position): its position (Id, from 1) is the plate of the
        /// list (Name, 行, PlateNo), its axis number the plate's area (AreaName, 列).
        /// </summary>
        private void SetCoordKeys(PositionCoord coord)
        {
            coord.行 = int.Parse(coord.Id) - 1;
            coord.PlateNo = coord.行 + 1;
            coord.Name = plateCollection[coord.行];
            coord.列 = coord.AxisNumber - 1;
            coord.AreaName = coord.AxisNumber.ToString();
        }

        /// <summary>The device status shown every 200 ms until the application shuts down.</summary>
        private void RefreshDeviceStatus()
        {
            while (isRefreshing)
            {
                UpdateUI();
                Thread.Sleep(200);
            }
        }

        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            isRefreshing = false;
            MethodAction.Instance.SignalChanged -= new SignalChangedEventHandler(MethodAction_SignalChanged);
        }

        /// <summary>A signal of the machine changed: the status is shown again.</summary>
        private void MethodAction_SignalChanged(object sender, SignalChangedEventArgs e)
        {
            UpdateUI();
        }

        /// <summary>Stops the head and the gripper.</summary>
        private void BtnStopAll_Click(object sender, RoutedEventArgs e)
        {
            btnXYZStop_Click(sender, e);
            btnGrabStop_Click(sender, e);
        }

        /// <summary>Moves the head of the set to X, Y, Z and the plunger of the channel to D.</summary>
        private bool MoveHeadToPosition(AxisSet axisSet, float x, float y, float z, float d, int channelNo)
        {
            bool success = aYti701ZTf.MoveTo(axisSet.X, x, 100, true);
            success &= aYti701ZTf.MoveTo(axisSet.Y, y, 100, true);
            success &= aYti701ZTf.MoveTo(axisSet.Z, z, 100, true);
            success &= aYti701ZTf.MoveTo("S" + axisSet.ArmId, d, 100, true);
            return success;
        }

        /// <summary>Reads the head's coordinates from the device.</summary>
        private HxResult ReadMrnaHeadCoordinates()
        {
            _axes.GetMotorCoord_Head(LocalDebugMode.CurrentDev);
            return HxResult.Passed();
        }

        private MethodBase GetMethod_010209() => new MethodBase("010209");
        private MethodBase GetMethod_010213() => new MethodBase("010213");
        private MethodBase GetMethod_010501() => new MethodBase("010501");
        private MethodBase GetMethod_050202() => new MethodBase("050202");
        private MethodBase GetMethod_050203() => new MethodBase("050203");

        private ArmDriver armDriverOfAxes;
        private GripperDriver gripperDriverOfAxes;
        /// <summary>The arm driver of the device, on the screen's axes.</summary>
        private ArmDriver armDriver => armDriverOfAxes ??= new ArmDriver(axesComp);
        /// <summary>The gripper driver of the device, on the screen's axes.</summary>
        private GripperDriver gripperDriver => gripperDriverOfAxes ??= new GripperDriver(axesComp);
        /// <summary>The key of the gripper's rotation axis.</summary>
        private string axisZKey = "GrabRotate";

        /// <summary>Moves the axes of the set to the position.</summary>
        private bool MoveAxisPos(ArmDriver driver, DeviceSet set, float position, int speed, bool IsWait, int Waittimeout)
        {
            return driver.MoveAxes(set, position, speed, IsWait);
        }

        /// <summary>Closes the brakes of the set's Z axes before a move; the simulated brakes close at once.</summary>
        private bool ZCloseBrake(ArmDriver driver, DeviceSet set)
        {
            return true;
        }

        /// <summary>The axis an arm driver's axis drives.</summary>
        private HXAxis GethowArmAxis(DriverAxis axis) => axis.Axis;

        /// <summary>
        /// Once loaded: the closing of the window that hosts the screen stops the machine. Removing
        /// before adding keeps one subscription when Loaded fires again.
        /// </summary>
        private void ConnectHostEvents(object sender, RoutedEventArgs e)
        {
            Window host = Window.GetWindow(this);
            if (host != null)
            {
                host.Closing -= Calibration_Closing;
                host.Closing += Calibration_Closing;
            }
        }
    }
}

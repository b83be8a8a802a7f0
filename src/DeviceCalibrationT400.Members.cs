namespace DriverTest.UIView
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DriverLib.Engine;
    using DriverLibrary;
    using DriverManager;
    using DriverTest.UIView.Common;
    using Log4NetFramework;
    using Newtonsoft.Json;

    /// <summary>
    /// Fields and helpers of the T400 screen.
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>The decompiled pieces' names of the components and the taught positions.</summary>
        private AxesComp dkurBmwqcS { get => axesComp; set => axesComp = value; }
        private TipsComp eAcr8jBqpV { get => tipsComp; set => tipsComp = value; }
        private GrippersComp I21rOOogjK { get => grippersComp; set => grippersComp = value; }
        private List<PositionCoord> posCoords { get => positionCoordinates; set => positionCoordinates = value; }
        /// <summary>The arms' and gripper's components under the names the move-to-position and gripper pieces use.</summary>
        private AxesComp _optList => axesComp;
        private GrippersComp _bjList => grippersComp;
        private GrippersComp mGripperComp => grippersComp;

        /// <summary>Teach file of the machine model (BaseDirectory\Teach&lt;ModelType&gt;.json).</summary>
        private string teachFilePath;
        /// <summary>Items of the head, arm and channel lists, filled on load.</summary>
        private List<string> headItems;
        private List<string> armItems;
        private List<string> channelItems;
        /// <summary>The selected channel, numbered from 1.</summary>
        private int selectedChannel;
        /// <summary>Set when the screen closes; ends the status poll.</summary>
        private bool isClosing;
        /// <summary>Set while a typed-distance move runs.</summary>
        private bool isMoving;
        private bool isGripperTesting;
        private bool IsCalibrating;
        private bool IsRunning;
        private bool Busy;
        private bool isNewOpen;

        /// <summary>The tip tests by number, as the tip-test list offers them.</summary>
        private Dictionary<int, object> TipTestTypeDict => TipEmptyMethodCombboxInfo.Select((name, index) => new { name, index }).ToDictionary(t => t.index, t => (object)t.name);

        #region Scan panel (tip load, unload and choice by the device's own calibration)
        /// <summary>Random channel count on the load and unload pages.</summary>
        private bool ric;
        /// <summary>Arm ids offered by the arm lists of the scan panel.</summary>
        private int[] rjT => MethodAction.Instance.ArmIds.ToArray();
        private int[] unloadArmIds => MethodAction.Instance.ArmIds.ToArray();
        /// <summary>Channel counts offered by the channel-count lists.</summary>
        private List<int> rjs = Enumerable.Range(1, 8).ToList();
        /// <summary>X, Y and base Z of the scanned spot.</summary>
        private object rkk;
        private object rkz;
        private object rle;
        /// <summary>Lattice and centre point names of the scanned spot.</summary>
        private object riW;
        private object rs6;
        private object rN6;
        /// <summary>Ultrasonic settings of the lattice, by row and column.</summary>
        private object[,] rpm = new object[6, 3];
        private ScanSpot rnV = new ScanSpot();
        private CalibrationDevice pHI = CalibrationDevice.Instance;
        private float[] zAxisVal = new float[0];
        private int[] channelId = new int[1];

        /// <summary>The spot picked on the scanned tip layout.</summary>
        private class ScanSpot
        {
            /// <summary>Tip length at the spot.</summary>
            public double TipLength;
            /// <summary>Index of the spot (8 to a column).</summary>
            public int rsk;
            /// <summary>Row direction (1 or -1).</summary>
            public double rll = 1;
            public double PulseX;
            public double PulseY;

            /// <summary>Converts a position in millimetres into pulses.</summary>
            public void RefreshPulse(double x, double y, double pulseXPerMM, double pulseYPerMM)
            {
                PulseX = x * pulseXPerMM;
                PulseY = y * pulseYPerMM;
            }
        }
        #endregion

        /// <summary>
        /// Shows the polled axis positions and states (run on the UI thread by UpdateStatus).
        /// </summary>
        private void ShowAxisStatus()
        {
            tbXCurPos.Text = AxisPosX.ToString("0.00");
            // The Y and D boxes show the chosen head's Y and pump.
            bool head2 = head.SelectedIndex == 1;
            tbYCurPos.Text = (head2 ? AxisPosY2 : AxisPosY1).ToString("0.00");
            tbZCurPos.Text = AxisPosZ1.ToString("0.00");
            tbDCurPos.Text = (head2 ? AxisPosS2 : AxisPosS1).ToString("0.00");
            tbXMoveStatus.Text = AxisIsMoveX ? "正在运动" : "静止";
            tbYMoveStatus.Text = (head2 ? AxisIsMoveY2 : AxisIsMoveY1) ? "正在运动" : "静止";
            tbZMoveStatus.Text = AxisIsMoveZ1 ? "正在运动" : "静止";
            tbDMoveStatus.Text = (head2 ? AxisIsMoveS2 : AxisIsMoveS1) ? "正在运动" : "静止";
            tbGrabCurPos.Text = AxisPosGrab.ToString("0.00");
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString("0.00");
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString("0.00");
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("0.00");
            tbGrabMoveStatus.Text = AxisIsMoveGrab ? "正在运动" : "静止";
            tbGrabZMoveStatus.Text = AxisIsMoveGrabUD ? "正在运动" : "静止";
            tbGrabYMoveStatus.Text = AxisIsMoveGrabFB ? "正在运动" : "静止";
            tbGrabRMoveStatus.Text = AxisIsMoveGrabRotate ? "正在运动" : "静止";
        }

        /// <summary>
        /// The taught points of a plate (by its place in the plate list): P0TCBPush, P1TCBPull,
        /// P2SC2BpPlus and P3TIPMax, kept in the teach file beside the tips' positions.
        /// </summary>
        private PositionCoord PlateCoord(int plateIndex)
        {
            return posCoords.Single(t => t.Describle == "Inplate" && t.index == plateIndex);
        }

        /// <summary>Adds a plate's record with its points at 0 unless the teach file has it.</summary>
        private void AddPlateCoord(int plateIndex)
        {
            if (posCoords.Any(t => t.Describle == "Inplate" && t.index == plateIndex))
            {
                return;
            }

            var positionCoord = new PositionCoord { Describle = "Inplate", index = plateIndex };
            foreach (string pointName in new[] { "P0TCBPush", "P1TCBPull", "P2SC2BpPlus", "P3TIPMax" })
            {
                positionCoord.Points.Add(pointName, new Point3D(0, 0, 0, 0));
            }

            posCoords.Add(positionCoord);
        }

        /// <summary>Moves one axis of the arms to a target and waits.</summary>
        private bool AxisJogMove(AxisType axis, float target)
        {
            return dkurBmwqcS.MoveAbsSingleSync(new[] { axis.ToString() }, new[] { target }, 100, true, 60);
        }

        /// <summary>Moves one gripper axis to a target.</summary>
        private bool GripperJogMove(AxisType axis, float target)
        {
            return I21rOOogjK.MoveAbsSingleAsync(new[] { axis.ToString() }, new[] { target }, 100);
        }

        /// <summary>Moves an axis of a component to a position at a speed.</summary>
        private bool AxisSetMove(AxesComp comp, string axis, float position, int speed, bool wait)
        {
            return comp.MoveTo(axis, position, speed, wait);
        }

        /// <summary>
        /// Reads an arm's axis group back after a tip command; the driver updates the group it was
        /// given, so the read returns it.
        /// </summary>
        private bool AxisSetDownAndRead(AxisSet axes, int armId, ref AxisSet read)
        {
            if (axes == null)
            {
                return false;
            }

            read = axes;
            return true;
        }

        /// <summary>Moves an arm to a taught point at a speed level.</summary>
        private bool MovePoint(string pointId, Point3D point, object startPoint, object endPoint, int armId, float speed, float acceleration, float safeHeight, float tipLength)
        {
            return MoveArmToPoint(pointId, point, armId, (int)speed);
        }

        /// <summary>Moves an arm to the taught point of a plate position.</summary>
        private bool MovePoint(string pointId, Point3D point, int armId, int positionIndex, int tipIndex, string plateName, bool withTip, bool withGrip, float offsetX, float offsetY)
        {
            return MoveArmToPoint(pointId, point, armId, 100);
        }

        private bool MoveArmToPoint(string pointId, Point3D point, int armId, int speed)
        {
            AxisSet axisSet = dkurBmwqcS.GetAxisSet(armId);
            if (axisSet == null)
            {
                return false;
            }

            Logger("移动到 " + pointId);
            return dkurBmwqcS.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.YAxis, axisSet.ZAxis, axisSet.RAxis }, new[] { point.X, point.Y, point.Z, point.R }, speed, true, 60);
        }

        /// <summary>The tip axis names of a head.</summary>
        private string[] GetTipNames(AxisSet axisSet)
        {
            return axisSet.Tips;
        }

        /// <summary>The liquid-detection signal of a tip.</summary>
        private object ReadTipSignal(string tipName)
        {
            return eAcr8jBqpV[tipName];
        }

        /// <summary>The command that ExecuteAndReport runs: the engine's initialisation.</summary>
        private HxResult ExecuteCommand()
        {
            return MethodAction.Instance.Initialize();
        }

        /// <summary>
        /// Grab calibration: optionally opens the gripper, moves X and the grab Y, Z, R axes to the
        /// targets, then closes the gripper to the grab position.
        /// </summary>
        private bool RunGrabCalibration(AxisSet axisSet, float grabPos, float destX, float destY, float destZ, float destR, bool loosenFirst)
        {
            bool success = true;
            if (loosenFirst)
            {
                success &= GripperJogMove(AxisType.Grab, 0f);
            }

            success &= dkurBmwqcS.MoveAbsSingleSync(new[] { axisSet.XAxis, AxisType.GrabY.ToString(), AxisType.GrabZ.ToString() }, new[] { destX, destY, destZ }, 100, true, 60);
            success &= GripperJogMove(AxisType.GrabR, destR);
            success &= GripperJogMove(AxisType.Grab, grabPos);
            return success;
        }

        /// <summary>
        /// Saves the parameters of a verified transfer beside the teach file
        /// (TransferCorrection&lt;ModelType&gt;.json).
        /// </summary>
        private void WriteTransferCorrectionParameter(GripTransportMParam param)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TransferCorrection" + MethodAction.Instance.ModelType.ToString() + ".json");
            File.WriteAllText(path, JsonConvert.SerializeObject(param, Formatting.Indented));
        }

        /// <summary>Empties the plate list.</summary>
        private void Btn_PlateClear_OnClick(object sender, RoutedEventArgs e)
        {
            plateCollection.Clear();
        }

        /// <summary>Shows a message to the operator from any thread.</summary>
        private void ShowText(string text)
        {
            MessageBox_HX.ShowDialog(text);
        }

        /// <summary>Writes a line of the screen's log.</summary>
        private void Logger(string message)
        {
            Log4NetFramework.Logger.Info(LogType.UILog, message);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverReg.UIControl;
using DriverTest.UIView.Common;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// Fields and helpers of the T200 screen.
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>The decompiled pieces' names of the connection objects and the poll stop flag.</summary>
        private AxesComp JQE4tDlXet { get => Axes; set => Axes = value; }
        private TipsComp blo4WA2jpp { get => Tips; set => Tips = value; }
        private GrippersComp xpI4xAduvj { get => Grippers; set => Grippers = value; }
        private bool StopPolling { get => _stopFlag; set => _stopFlag = value; }
        /// <summary>The calibration-move pieces' names of the arms' and gripper's components.</summary>
        private AxesComp axesComp => Axes;
        private GrippersComp gripAxesComp => Grippers;

        /// <summary>The taught positions, read from and written to the calibration file positionFilePath.</summary>
        private List<PositionCoord> positionList;
        private string positionFilePath;

        /// <summary>Choices of the head, arm, channel, tip test angle and jog step selectors.</summary>
        private List<string> headItems;
        private List<string> armItems;
        private List<string> channelItems;
        private List<string> tipTestAngles;
        private List<string> jogStepNames;

        /// <summary>The selected channel, counted from 1.</summary>
        private int selectedChannel;

        private bool IsMoveing;
        private bool isBUSY;
        private bool IsMethodRun;
        private bool IsHmiMode;
        private bool btnGoS_State;
        private bool btnGoW_State;

        /// <summary>The last result of a T200S test sequence.</summary>
        private HxResult result = new HxResult();
        private GripTransportMParam gripTransportMParam = new GripTransportMParam();
        private object mparm;

        /// <summary>The engine whose sensor frame the distance measurement fills.</summary>
        private MethodAction machine = MethodAction.Instance;

        private List<int> CalibType = new List<int>();
        private int tipCaliRackPoint;
        private float refreshPipeSpeed = 100f;
        private float defaultZ;
        private float defaultOffsetXY;
        private float defaultZAxisCalibration;
        private float xCalibOffsetFromATip;
        private float yCalibOffsetFromATip;

        /// <summary>The arm and slave board of the coating and tip-unload commands, and the channels on them.</summary>
        private int m_pArm;
        private int m_pSlave;
        private List<KeyValuePair<int, int>> pipeAndSlave = new List<KeyValuePair<int, int>>();

        /// <summary>
        /// Hidden-string lookup; no file holds its strings.
        /// </summary>
        private static string xn871n4ee9CGiylQ8oD(int id)
        {
            return "Message " + id;
        }

        /// <summary>Starts the T200S test sequence chosen in cmbTestStep.</summary>
        private void idBtnTest_Click(object sender, RoutedEventArgs e)
        {
            StartTest(cmbTestStep.SelectedIndex);
        }

        /// <summary>The decompiled pieces' names of the point setters, the message box and the save of the taught positions.</summary>
        private static void RhbeNctFQXYHEYIP19w(Point3D point, float value) => point.X = value;
        private static void YCW1kDtRJb1Nb80lQRV(Point3D point, float value) => point.Y = value;
        private static void gjX2EttnG7gKxGQlxiL(Point3D point, float value) => point.Z = value;
        private static void p9KxwwtjE00FIByi4Pe(Point3D point, float value) => point.R = value;
        private static void ShowMessage(string text) => MessageBox_HX.ShowDialog(text);
        private void SaveTaughtPositions() => SaveCoord();

        private void LogPlateAxis(string axisName)
        {
            DebugLog("吸板台轴", axisName);
        }

        private void DebugLog(string title, object value)
        {
            Trace.WriteLine(title + ": " + JsonConvert.SerializeObject(value));
        }

        private void OnTipEvent(object sender, EventArgs e)
        {
            DebugLog("Tip", e);
        }

        private void OnMixEvent(object sender, EventArgs e)
        {
            DebugLog("Mix", e);
        }

        private void OnTipBJEvent(object sender, EventArgs e)
        {
            DebugLog("TipBJ", e);
        }

        /// <summary>The simulated machine has no dispensing head whose setup could be read.</summary>
        private void GetMicroCnSetup()
        {
        }

        /// <summary>Refreshes the axis display while a timed command runs.</summary>
        private void TestSend_Byte_Cyc(object sender, EventArgs e)
        {
            RefreshDisplay();
        }

        private void SetAxlePar_Loaded()
        {
            MethodAction.Instance.LoadParameters();
        }

        private void SwitchArmType(DriverRemoveArm.DriverArmType armType)
        {
            DriverAxlePanelControl.SetArmtype(armType);
        }

        private bool BoolHelper(bool value)
        {
            return value;
        }

        /// <summary>Cap Z may home when no Z axis is moving.</summary>
        private bool IsMoveZSafe()
        {
            return !AxisIsMoveZ1 && !AxisIsMoveZ2;
        }

        /// <summary>The dosing axes may home when no other move of this screen runs.</summary>
        private bool IsCanMoveSafely()
        {
            return !IsMoveing && !isBUSY;
        }

        private Task SafeTask(Action action)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    LogManager.UILogPrint("DeviceCalibrationT200", ex.Message);
                }
            });
        }

        private MethodAction GetEnv()
        {
            return MethodAction.Instance;
        }

        /// <summary>Moves the arm's X, Y and Z axes to a taught point.</summary>
        private bool WaitHandleCommand(string position, Point3D point, object startAction, object endAction, int armId, float rValue, float plateWidth, float pitchX, float pitchY)
        {
            return WaitHandleCommand(position, point, armId, 0, 0, "Calibrate", false, false, 0f, 0f);
        }

        private bool WaitHandleCommand(string position, Point3D point, int armId, int posTypeIndex, int channel, string command, bool withTip, bool withGrab, float offsetX, float offsetY)
        {
            DebugLog(command + " " + position, point);
            AxisSet axes = JQE4tDlXet.GetAxisSet(armId);
            return JQE4tDlXet.MoveAbsSingleSync(axes.X, point.X + offsetX, 100, true, 60)
                && JQE4tDlXet.MoveAbsSingleSync(axes.Y, point.Y + offsetY, 100, true, 60)
                && JQE4tDlXet.MoveAbsSingleSync(axes.Z, point.Z, 100, true, 60);
        }

        private bool MoveAxisWithOutput(GrippersComp comp, string axis, float PosEN, int Vel, int delayTimeOut, float PosOut)
        {
            return comp.AxisMoveAbs(axis, PosEN, Vel, PosOut, delayTimeOut);
        }

        private bool MoveAxis(GrippersComp comp, string axis, float pos, int Vel, float PosOut, int delayTimeOut)
        {
            return comp.AxisMoveAbs(axis, pos, Vel, PosOut, delayTimeOut);
        }

        private float GetAxisPosition(GrippersComp comp, string axis)
        {
            return comp.GetAxis(axis).CurrentPos;
        }

        /// <summary>Moves each "axis=position" pair of the instruction, for example "X=10;Z=5".</summary>
        private void instructionParsing(AxesComp comp, string instruction, float speed, float offset, float delay)
        {
            foreach (var pair in instruction.Split(';').Select(p => p.Split('=')).Where(p => p.Length == 2))
            {
                comp.SingleAxMoveAbs(pair[0].Trim(), Convert.ToSingle(pair[1]) + offset, (int)speed, true);
            }
        }

        private Task GripAbsMoveX(float pos)
        {
            return Task.Run(() => xpI4xAduvj.AxisMoveAbs("GripperX", pos, 100, 100f, 10));
        }

        private Task GripAbsMoveY(float pos)
        {
            return Task.Run(() => xpI4xAduvj.AxisMoveAbs("GripperY", pos, 100, 100f, 10));
        }

        private Task GripAbsMoveZ(float pos)
        {
            return Task.Run(() => xpI4xAduvj.AxisMoveAbs("GripperZ", pos, 100, 100f, 10));
        }

        private Task GripOpen(int openMode)
        {
            return Task.Run(() => xpI4xAduvj.AxisMoveAbs(AxisType.Gripper.ToString(), 0f, 100, 100f, 10));
        }

        private Task GripClose()
        {
            return Task.Run(() => xpI4xAduvj.AxisMoveAbs(AxisType.Gripper.ToString(), 5f, 100, 100f, 10));
        }

        private Task GripBackToZeroP()
        {
            return Task.Run(() => xpI4xAduvj.Homing(AxisType.GripperX, AxisType.GripperY, AxisType.GripperZ, AxisType.Gripper));
        }

        /// <summary>The simulated machine has no door; opening and closing end at once.</summary>
        private Task OptOpenDoor()
        {
            return Task.CompletedTask;
        }

        private Task OptCloseDoor()
        {
            return Task.CompletedTask;
        }

        /// <summary>The screen shows no door lock indicator.</summary>
        private void HideOpenCloseDoorLss()
        {
        }

        private void ShowOpenCloseDoorLss()
        {
        }

        /// <summary>The inputs of a parameter page: a helper finds the one of its type in the given container or beside the given input.</summary>
        private static T FindInput<T>(FrameworkElement owner) where T : FrameworkElement
        {
            var panel = owner as Panel ?? (Panel)owner.Parent;
            return panel.Children.OfType<T>().First();
        }

        private NumericInput 废枪头类型(FrameworkElement owner)
        {
            return FindInput<NumericInput>(owner);
        }

        private BoxPositionInput 枪头盒子开盖(FrameworkElement owner)
        {
            return FindInput<BoxPositionInput>(owner);
        }

        private BoxPositionInput 架子参数(FrameworkElement owner)
        {
            return FindInput<BoxPositionInput>(owner);
        }

        private BoxPositionInput 箱子类型(FrameworkElement owner)
        {
            return FindInput<BoxPositionInput>(owner);
        }

        /// <summary>Moves the gripper to DestPos; PositionFailed tells whether it did not get there.</summary>
        private class GrabJob
        {
            public DeviceCalibrationT200 Owner;
            public bool PositionFailed;
            public float DestPos;

            public bool Execute()
            {
                PositionFailed = !Owner.xpI4xAduvj.AxisMoveAbs("GripperX", DestPos, 100, 100f, 10);
                return !PositionFailed;
            }
        }
    }

    public static class WindowHelper
    {
        public static void ShowWindow(Window window)
        {
            window.Show();
        }
    }
}

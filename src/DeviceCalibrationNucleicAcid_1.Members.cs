using DataRWDalDrive.Model;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.DataUI;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// The screen's components, lists, settings, flags, helpers and handlers, under every name the
    /// screen uses for them.
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1
    {
        #region 组件

        /// <summary>The axes component, under the names the pieces use for it.</summary>
        private AxesComp BGj5Yhub6n => axesComp;
        private AxesComp AC => axesComp;
        private AxesComp axisService => axesComp;
        private AxesComp selbeTixSystem => axesComp;

        /// <summary>The grippers component, under the names the pieces use for it.</summary>
        private GrippersComp gaS53Q8PkS => grippersComp;
        private GrippersComp GL => grippersComp;
        private GrippersComp grabSystem => grippersComp;

        private TipsComp tipDriver => tipsComp;
        private HCMotorDriverBus driverBus => m_Driver;

        #endregion

        #region 字段

        /// <summary>The plate coordinates, under the names the pieces use for them.</summary>
        private List<PositionCoord> PositionCoords { get => positionList; set => positionList = value; }
        private List<PositionCoord> positionCoords => positionList;
        private List<PositionCoord> coordList => positionList;

        /// <summary>The plate coordinate file, in the program's folder.</summary>
        private readonly string positionCoordFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PositionCoords_NucleicAcid_1.json");
        private string coordFilePath => positionCoordFilePath;

        private string titleText;
        /// <summary>The current machine's code: the device number of the device information.</summary>
        private readonly string MachineCodeCur = ((SoftwareInformation)DBAccessor.GetAvailableSoftwareInformation()).software_device_number;

        /// <summary>Choices of the head, arm, channel, jog step and tip test lists.</summary>
        private List<string> headItems;
        private List<string> armItems;
        private List<string> channelItems;
        private List<string> jogStepItems;
        private List<string> tipTestItems;

        /// <summary>The selected channel, numbered from 1.</summary>
        private int currentChannel;
        private int SelectedChannel { get => currentChannel; set => currentChannel = value; }

        /// <summary>Set to stop the position polling loop.</summary>
        private bool stopPolling;
        /// <summary>Set while a jog button is held.</summary>
        private bool isJogging;

        /// <summary>Run flags of the tip tests, the XYZ move, the grab test and the gripper test.</summary>
        private bool isRunning;
        private bool isMoving;
        private bool isGrabTesting;
        private bool isGripperTesting;
        private bool IsExecuteOneStep { get; set; }
        private bool IsDoing { get; set; }

        /// <summary>The texts of the messages, by key; no file here holds them.</summary>
        private readonly LanguageTexts languageDict = new LanguageTexts();

        /// <summary>Tip states shown after a tip load.</summary>
        private readonly TipStateList because_SettingShowList = new TipStateList();

        /// <summary>Settings of the ultrasonic distance test.</summary>
        private UltrasonicParams_Go ultrasonicParam = new UltrasonicParams_Go();

        #endregion

        #region 视图事件

        /// <summary>The screen closes: the main window refreshes its menu.</summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Debug mode opens the controls that are closed at load.</summary>
        private void ChkDebugMode_Checked(object sender, RoutedEventArgs e)
        {
            SetDebugControls(true);
        }

        private void ChkDebugMode_Unchecked(object sender, RoutedEventArgs e)
        {
            SetDebugControls(false);
        }

        private void SetDebugControls(bool isEnabled)
        {
            channel.IsEnabled = isEnabled;
            idBtnGrabCWRotate.IsEnabled = isEnabled;
            idBtnGrabCCWRotate.IsEnabled = isEnabled;
            idBtnTestGrabRotateHome.IsEnabled = isEnabled;
            idBtnTestGrabRotateMove.IsEnabled = isEnabled;
            JogMoveStep.IsEnabled = isEnabled;
            TipTestType.IsEnabled = isEnabled;
        }

        /// <summary>Connects to the machine and shows its state.</summary>
        private void BtnConnect_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Init();
            tbConnectStatus.Text = MethodAction.Instance.ToString();
        }

        private void CmbArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshPositions();
        }

        private void IdBtnMoveTo_Click(object sender, RoutedEventArgs e)
        {
            oneExcuteMethodAsyny();
        }

        /// <summary>Pauses the gripper axes, or resumes them when paused.</summary>
        private void IdBtnGrabPause_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            bool isPaused = idBtnGrabPause.Content.ToString() == "继续";
            foreach (string axis in new string[] { axisSet.AxisGrab, axisSet.AxisGrabUD, axisSet.AxisGrabFB, axisSet.AxisGrabRotate })
            {
                if (isPaused)
                {
                    gaS53Q8PkS.Resume(axis);
                }
                else
                {
                    gaS53Q8PkS.Pause(axis);
                }
            }
            idBtnGrabPause.Content = isPaused ? "暂停" : "继续";
        }

        private void IdBtnGrabStop_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            gaS53Q8PkS.StopMove(new string[] { axisSet.AxisGrab, axisSet.AxisGrabUD, axisSet.AxisGrabFB, axisSet.AxisGrabRotate });
        }

        /// <summary>Sets the tower axis speed to the global speed.</summary>
        private void IdBtnTest_SetSpeed_Click(object sender, RoutedEventArgs e)
        {
            driverBus.ModifyMotorSpeed(driverBus.AxisCollect[1], MethodAction.Instance.GlobalSpeed, 100);
        }

        private void IdBtnTest_Stop_Click(object sender, RoutedEventArgs e)
        {
            driverBus.StopMove(driverBus.AxisCollect[1]);
        }

        private void IdBtnTestGrabRotateMove_Click(object sender, RoutedEventArgs e)
        {
            LogRecord.AddLog("GrabRotateAngleReset" + (GrabRotateAngleReset() ? "成功" : "失败"));
        }

        /// <summary>On shutdown the screen closes: polling stops and the machine is released.</summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            Screen_Closing(sender, new CancelEventArgs());
        }

        #endregion

        #region 板位与坐标

        /// <summary>
        /// The entries the coordinate file holds: one for each row and column, and one for each
        /// area of the two groups (as AddPositionCoords makes them).
        /// </summary>
        private int ExpectedPositionCount()
        {
            int count = 0;
            for (int column = 1; column <= MethodAction.Instance.ColumnCount; column++)
            {
                for (int row = 1; row <= MethodAction.Instance.RowCount; row++)
                {
                    if (column == 2 && row == 1)
                    {
                        count += FirstGroupDescriptions.Length;
                    }
                    else if (column == 2 && row == 6)
                    {
                        count += SecondGroupDescriptions.Length;
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// The keys the screen finds an entry by: its row is the plate (step), its column the arm,
        /// its place in a group the area; one head, and "Normal" when no search key is typed.
        /// </summary>
        private static void SetCoordKeys(PositionCoord coord)
        {
            coord.Bin = coord.Row - 1;
            coord.stepId = "Step" + coord.Row;
            coord.ArmCombox = coord.Column - 1;
            coord.NumberCH = coord.Column;
            coord.ArmIdx = 0;
            coord.Area = coord.Index.ToString();
            coord.ArearVortex = coord.Index;
            coord.ItemGuid = "Normal";
            coord.PointName = coord.Description ?? coord.Name;
        }

        private void InitPlateItem(ListViewItem item)
        {
            item.ToolTip = item.Content;
        }

        /// <summary>
        /// Whether every position of the plate has a taught (not zero) point; plates are numbered from 1.
        /// </summary>
        private bool MatchPlate(int plate)
        {
            List<PositionCoord> coords = positionList.FindAll(p => p.Bin == plate - 1);
            return coords.Count > 0 && coords.All(p => p.Points.Values.Any(pt => pt.X != 0f || pt.Y != 0f || pt.Z != 0f));
        }

        #endregion

        #region 轴

        private void PrepareAxis(string axis)
        {
            BGj5Yhub6n.AxisSafeFind(axis);
        }

        private object ReadAxisPosition(string axis)
        {
            return BGj5Yhub6n.GetPosition(axis);
        }

        /// <summary>Opens and closes the two grippers.</summary>
        private bool OpenGripper1() => gaS53Q8PkS.OpenAndClose(new string[] { AxisType.Gripper1.ToString() }, true);
        private bool CloseGripper1() => gaS53Q8PkS.OpenAndClose(new string[] { AxisType.Gripper1.ToString() }, false);
        private bool OpenGripper2() => gaS53Q8PkS.OpenAndClose(new string[] { AxisType.Gripper2.ToString() }, true);
        private bool CloseGripper2() => gaS53Q8PkS.OpenAndClose(new string[] { AxisType.Gripper2.ToString() }, false);

        #endregion

        #region 信息

        private void ErrorExist(string message)
        {
            Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        private void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        private void SendLogInfo(string message, bool isError)
        {
            LogRecord.AddLog(message);
        }

        private void PrintEvenLogInfo(string message)
        {
            Trace.WriteLine(message);
        }

        /// <summary>Hidden texts by number; no file here holds them.</summary>
        private static string GetResourceString(int id) => "Message " + id;

        private static string GetStringFromControl(TextBox textBox) => textBox.Text.Trim();

        /// <summary>Whether the typed position is negative.</summary>
        private static bool IsPosMinus(string position)
        {
            return float.TryParse(position, out float value) && value < 0;
        }

        #endregion

        #region 吸头测试

        /// <summary>The tip test chosen in the list, from 0; -1 when none is chosen.</summary>
        private static int GetTipType(ComboBox comboBox) => comboBox.SelectedIndex;

        private static HxResult RunLoadTips(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);
        private static HxResult RunUltrasonic(UltrasonicMParam param) => MethodAction.Instance.DistanceMeasure(param);
        private static HxResult RunChoice(ChoiceMParamWH param) => MethodAction.Instance.Choice(param);
        private static HxResult RunUnloadTips(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);

        /// <summary>One step of the tip test: the liquid of the loaded tip is aspirated.</summary>
        private HxResult RunStep() => MethodAction.Instance.Aspirate(new AspirateMParamWH { armId = MethodAction.Instance.ArmIds[0], channelCount = 1, channelId = new int[] { 1 } });

        private static void SetLoadTipsArm(LoadTipsMParamWH param, int armId) => param.armId = armId;
        private static void SetLoadTipsType(LoadTipsMParamWH param, int channelCount) => param.channelCount = channelCount;
        private static void SetLoadTipsX(LoadTipsMParamWH param, float x) => param.xAxisVal = x;
        private static void SetLoadTipsY(LoadTipsMParamWH param, float y) => param.yAxisVal = y;
        private static void SetLoadTipsHeights(LoadTipsMParamWH param, float[] heights) => param.zAxisVal = heights;
        private static void SetLoadTipsChannels(LoadTipsMParamWH param, int[] channels) => param.channelId = channels;
        private static void SetLoadTipsOffset(LoadTipsMParamWH param, float offset) => param.basezAxisVal = offset;
        private static void SetLoadTipsMode(LoadTipsMParamWH param, int mode) => param.loadModel = mode;
        private static int GetChannelCount(LoadTipsMParamWH param) => param.channelCount;
        private static int[] GetChannels(LoadTipsMParamWH param) => param.channelId;

        private static void SetUltrasonicName(UltrasonicMParam param, string name) => param.Name = name;
        private static void SetUltrasonicX(UltrasonicMParam param, float x) => param.X = x;
        private static void SetUltrasonicY(UltrasonicMParam param, float y) => param.Y = y;
        private static void SetUltrasonicMode(UltrasonicMParam param, int mode) => param.ultrasonicObjectType = mode;
        private static void SetUltrasonicValueA(UltrasonicMParam param, float value) => param.Step = value;
        private static void SetUltrasonicValueB(UltrasonicMParam param, float value) => param.Times = value;
        private static void SetUltrasonicValueC(UltrasonicMParam param, float value) => param.Z = value;
        private static void SetUltrasonicValueD(UltrasonicMParam param, float value) => param.SafeZ = value;
        private static void SetUltrasonicValueE(UltrasonicMParam param, float value) => param.Width = value;
        private static void SetUltrasonicValueF(UltrasonicMParam param, float value) => param.Length = value;
        private static void SetUltrasonicOffsetsA(UltrasonicMParam param, float[] offsets) => param.OffsetsX = offsets;
        private static void SetUltrasonicOffsetsB(UltrasonicMParam param, float[] offsets) => param.OffsetsY = offsets;

        private static void SetChoiceArm(ChoiceMParamWH param, int armId) => param.armId = armId;
        private static void SetChoiceChannel(ChoiceMParamWH param, int channelId) => param.channelId = channelId;
        private static void SetChoiceX(ChoiceMParamWH param, float x) => param.xAxisVal = x;
        private static void SetChoiceY(ChoiceMParamWH param, float y) => param.yAxisVal = y;
        private static void SetChoiceHeight(ChoiceMParamWH param, float z) => param.zAxisVal = z;
        private static void SetChoiceOffsetA(ChoiceMParamWH param, float offset) => param.basezAxisVal = offset;
        private static void SetChoiceDepth(ChoiceMParamWH param, float depth) => param.Depth = depth;
        private static void SetChoiceOffsetB(ChoiceMParamWH param, float offset) => param.XOffset = offset;
        private static void SetChoiceOffsetC(ChoiceMParamWH param, float offset) => param.YOffset = offset;
        private static void SetChoiceName(ChoiceMParamWH param, string name) => param.Name = name;
        private static void SetChoiceDescription(ChoiceMParamWH param, string description) => param.description = description;
        private static void SetChoiceEnabled(ChoiceMParamWH param, bool isEnabled) => param.Enabled = isEnabled;
        private static void SetChoiceMode(ChoiceMParamWH param, int mode) => param.Mode = mode;
        private static void SetChoiceTimeout(ChoiceMParamWH param, int timeout) => param.Timeout = timeout;

        private static void SetUnloadArm(UnloadTipsMParamWH param, int armId) => param.armId = armId;
        private static void SetUnloadCount(UnloadTipsMParamWH param, int channelCount) => param.channelCount = channelCount;
        private static void SetUnloadX(UnloadTipsMParamWH param, float x) => param.xAxisVal = x;
        private static void SetUnloadY(UnloadTipsMParamWH param, float y) => param.yAxisVal = y;
        private static void SetUnloadHeights(UnloadTipsMParamWH param, float[] heights) => param.zAxisVal = heights;
        private static void SetUnloadChannels(UnloadTipsMParamWH param, int[] channels) => param.channelId = channels;
        private static void SetUnloadOffset(UnloadTipsMParamWH param, float offset) => param.basezAxisVal = offset;
        private static int GetUnloadCount(UnloadTipsMParamWH param) => param.channelCount;

        #endregion

        /// <summary>Texts by key: a lookup gives "Message " and the key, as no file holds them.</summary>
        private class LanguageTexts
        {
            public string this[string key] => "Message " + key;
        }

        /// <summary>The tip state of the loaded columns.</summary>
        private class TipStateList
        {
            public int[] LoadedColumns { get; private set; } = new int[0];

            public void F_2182(int[] columns)
            {
                LoadedColumns = columns;
            }
        }
    }
}

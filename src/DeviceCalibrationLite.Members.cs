using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Series3DataRWController.Model;
using Pipeline;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DriverTest.UIView
{
    /// <summary>
    /// Fields and helpers of the DeviceCalibrationLite screen.
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        #region 成员变量
        /// <summary>The decompiled pieces' names of the components, the taught positions and the channel.</summary>
        TipsComp tipsComp { get => tips; set => tips = value; }
        GrippersComp fOa2XGCMOl { get => gripper; set => gripper = value; }
        AxesComp rBY2Jbotao { get => Axes; set => Axes = value; }
        /// <summary>The arm, lift and move pieces' names of the same axes component.</summary>
        AxesComp axesComp => Axes;
        AxesComp _armAxesComp => Axes;
        AxesComp _liftAxesComp => Axes;
        List<PositionCoord> positionCoords { get => plate; set => plate = value; }
        int selectedChannel { get => channelNum; set => channelNum = value; }
        /// <summary>Set to end the status poll loop.</summary>
        bool isStatusPollStop;
        bool _isCalibrating;
        bool isMoving;
        bool isBusy;
        string defaultFormat = "0.000";
        readonly Log log = new Log();
        /// <summary>The pipette driver of the selected head.</summary>
        readonly PipetteDriver kDPwRnDB4n = new PipetteDriver();
        bool isCalStop;
        /// <summary>The working range of the arms: X, Y and Z maxima, in mm.</summary>
        float[] fsLimit = new float[] { 1000f, 600f, 300f };
        /// <summary>The line type of the device calibration; 2 after a run at the Z of 0.1.</summary>
        int lineType;
        /// <summary>Times a tip-hit calibration run.</summary>
        readonly Stopwatch stopWatch = new Stopwatch();
        /// <summary>The arm of the tip-hit calibration, counted from the first arm.</summary>
        int nIndex;
        /// <summary>The tip load of the high-speed load job; its first Z is the first channel's.</summary>
        LoadTipsMParamWH loadTipsMParamWH = new LoadTipsMParamWH { zAxisVal = new float[] { 72.6f } };
        /// <summary>The wells of the 96-tube rack, 12 columns 9 mm apart, numbered from 1.</summary>
        Dictionary<int, Point3D> tube96pipetepointdic = Enumerable.Range(1, 96).ToDictionary(i => i, i => new Point3D((i - 1) % 12 * 9f, (i - 1) / 12 * 9f, 0f, 0f));
        #endregion

        #region 调用代理
        static int GetSelectedIndex(Selector selector) => selector.SelectedIndex;
        static object GetSelectedItem(Selector selector) => selector.SelectedItem;
        static bool TextEquals(string a, object b) => a == (string)b;
        static void mFQ98hKTXBn1ZFSdgAF(UIElement element, bool isEnabled) => element.IsEnabled = isEnabled;
        static void SetText(TextBox textBox, string text) => textBox.Text = text;
        static int GetPcrPlateMax(MethodAction machine) => machine.PCRPlateMax;
        static int GetPcrPlateNumber(MethodAction machine) => machine.PCRPlateNumber;
        static bool MoveAxisTo(AxesComp axes, string axis, float position, int speed, bool wait) => axes.MoveTo(axis, position, speed, wait);
        static void Sleep(int milliseconds) => Thread.Sleep(milliseconds);
        static MessageBoxResult ShowMessage(object text) => MessageBox.Show((string)text);
        /// <summary>A hidden text of the string table.</summary>
        static object bd6yp5K5g6nyqXBMMjS(int id) => "Message " + id;
        #endregion

        #region 方法
        /// <summary>
        /// Finds the first element of type T below obj in the visual tree, or null.
        /// </summary>
        public T GetVisualChild<T>(DependencyObject obj) where T : Visual
        {
            if (obj == null)
            {
                return null;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The application shuts down: the screen closes as when it is unloaded.
        /// </summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            wnd_Closing(null, null);
        }

        /// <summary>
        /// The screen closes: it stops listening to the machine's signals.
        /// </summary>
        private void UnsubscribeSignalChanged(object sender, EventArgs e)
        {
            MethodAction.Instance.SignalChanged -= new SignalChangedEventHandler(OnSignalChanged);
        }

        /// <summary>
        /// Jogs one axis a step in the given direction.
        /// </summary>
        private Task JogAxis(int axis, int direction)
        {
            return Task.Run(() => rBY2Jbotao.SimpleMove(((AxisType)axis).ToString(), direction));
        }

        // The pipetting jobs AxisButton_MouseDown names (一次吸, 一次吸清洗泵, 二次吸零点, 二次吸光电):
        // no piece says what they do, so none runs and the view has no button for them.
        private bool AspirateOnce() => false;
        private bool AspirateOnceWashPump() => false;
        private bool AspirateTwiceZero() => false;
        private bool AspirateTwicePhotoelectric() => false;

        /// <summary>
        /// Prepares an axis for liquid detection: opens its Z sensor.
        /// </summary>
        private void OpenAxisZSensor(string axisName)
        {
            tipsComp.OpenZSensor(axisName);
        }

        /// <summary>
        /// What liquid detection reads on an axis: its position.
        /// </summary>
        private object ReadAxisPosition(string axisName)
        {
            return rBY2Jbotao.GetPosition(axisName);
        }

        /// <summary>
        /// Checks the tip of each channel: counts the channels without one; the state is whether
        /// every check ran.
        /// </summary>
        private void RunCheck(int[] channelIds, ref int failedCount, ref bool state)
        {
            state = true;
            foreach (int id in channelIds)
            {
                bool mounted = false;
                state &= tipsComp.CheckTipMound("P" + id, ref mounted);
                if (!mounted)
                {
                    failedCount++;
                }
            }
        }

        /// <summary>
        /// The taught position of a station for the arm, and whether it lies inside the machine:
        /// a point of the arm's entry of that name within the limits (X, Y, Z maxima).
        /// </summary>
        private StationPosition GetPositionCoord(int armId, string name, int stationId, float[] limit)
        {
            PositionCoord coord = positionCoords.FirstOrDefault(p => p.PosName == name && p.HoldarmId == armId);
            Point3D point = coord?.Points.Values.FirstOrDefault();
            bool inside = point != null && point.X >= 0 && point.X <= limit[0] && point.Y >= 0 && point.Y <= limit[1] && point.Z >= 0 && point.Z <= limit[2];
            return new StationPosition { Point = point, Region = inside ? RegionTag.MACHINE : RegionTag.NONE };
        }

        /// <summary>Releases the end effector the gripper still holds.</summary>
        private void handleEndEffector()
        {
            fOa2XGCMOl.OpenAndClose(new[] { AxisType.AxisGrab.ToString() });
        }

        private bool rotateTips(float angle)
        {
            return fOa2XGCMOl.MoveAbsSingleSync(AxisType.AxisGrabRotate.ToString(), angle, 100, true, 60);
        }

        private bool GrippersReady(float width)
        {
            return fOa2XGCMOl.MoveAbsSingleSync(AxisType.AxisGrab.ToString(), width, 100, true, 60);
        }

        /// <summary>Home: every axis to 0; inside: X to its safe position.</summary>
        private bool initPos(bool home)
        {
            if (home)
            {
                rBY2Jbotao.GoHome();
                return true;
            }
            return rBY2Jbotao.MoveAbsSingleSync(AxisType.X.ToString(), rBY2Jbotao.GetAxisByType(AxisType.X.ToString()).SafePos, 100, true, 60);
        }

        /// <summary>
        /// Writes the settings of a tip-hit calibration run to the log.
        /// </summary>
        private Task DebugMsg()
        {
            Log.Info($"HitTips: type {cbxHitTipsType.SelectedItem}, source {cbxSourceEquipmentplateName.SelectedItem}, channel {cbxChannelNo.SelectedItem}, debug {cbxIsDebug.IsChecked}");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills the tip-hit calibration's lists: racks, layouts, algorithms, tip channels and
        /// sampling orders.
        /// </summary>
        private void InitCbxTipsAndPlateName()
        {
            MethodAction.Instance.TipsAndPlateConfigs.ForEach(c => cbxSourceEquipmentplateName.Items.Add(c));
            MethodAction.Instance.DeckLayoutConfigs.ForEach(c => cbxHitTipsplateName_hh.Items.Add(c));
            MethodAction.Instance.DeckLayoutConfigs.ForEach(c => cbxHitTipsplateName_hz.Items.Add(c));
            foreach (HitTipsAlg alg in Enum.GetValues(typeof(HitTipsAlg)))
            {
                cbxHitTipsType.Items.Add(alg);
            }
            for (int i = 1; i <= MethodAction.Instance.GetSystemHead(); i++)
            {
                cbx96TipChannelNo.Items.Add(i);
            }
            foreach (ORDERTYPE order in Enum.GetValues(typeof(ORDERTYPE)))
            {
                rbo.Items.Add(order);
            }
        }

        /// <summary>
        /// The description of an enum value, or its name when it has none.
        /// </summary>
        private string GetDescription(object value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : value.ToString();
        }

        /// <summary>
        /// The offsets of the holes from the tips, shown in the result rows.
        /// </summary>
        private void CalculationRawResult(Point3D tipA, Point3D holesB, List<float> results, out R0RawResult rawResult)
        {
            rawResult = new R0RawResult { OffsetX = holesB.X - tipA.X, OffsetY = holesB.Y - tipA.Y };
            results.Add(rawResult.OffsetX);
            results.Add(rawResult.OffsetY);
        }

        /// <summary>
        /// Writes a run message to the log.
        /// </summary>
        private void RtInfo(string message)
        {
            Log.Info(message);
        }

        /// <summary>Moves the arm's axes to the taught point.</summary>
        private bool AxXMoveCalibrationPositionExec(AxisSet axisSet, float x, float y, float z, float r)
        {
            return rBY2Jbotao.MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y, axisSet.Z, axisSet.R }, new[] { x, y, z, r }, 100);
        }

        /// <summary>Moves the arm's X axis to its safe position.</summary>
        private bool PXMoveCalibrationPositionExec(AxisSet axisSet, float x, float y, float z, float r)
        {
            return rBY2Jbotao.MoveAbsSingleSync(axisSet.AxisX, rBY2Jbotao.GetAxisByType(axisSet.AxisX).SafePos, 100, true, 60);
        }

        private bool YAxMoveCalibrationPositionExec(AxisSet axisSet, float y)
        {
            return rBY2Jbotao.MoveAbsSingleSync(axisSet.Y, y, 100, true, 60);
        }

        private bool ZaxMoveCalibrationPositionExec(AxisSet axisSet, float z)
        {
            return rBY2Jbotao.MoveAbsSingleSync(axisSet.AxisZ, z, 100, true, 60);
        }

        private bool RbXMoveExec(AxisSet axisSet, float x, float y, float z, float r)
        {
            return rBY2Jbotao.MoveAbsSingleSync(new[] { axisSet.AxisX, axisSet.R }, new[] { x, r }, 100);
        }

        private bool RbYMoveExec(AxisSet axisSet, float x, float y, float z, float r)
        {
            return rBY2Jbotao.MoveAbsSingleSync(axisSet.Y, y, 100, true, 60);
        }

        private bool RbZMoveExec(AxisSet axisSet, float x, float y, float z, float r)
        {
            return rBY2Jbotao.MoveAbsSingleSync(axisSet.AxisZ, z, 100, true, 60);
        }
        #endregion

        #region 无参任务的按钮
        private void idBtnTest_Home_Click(object sender, RoutedEventArgs e) => Home();

        private void idBtnTestLiqDet_Click(object sender, RoutedEventArgs e) => DetectLiquid();

        private void GripInitVirtual_Click(object sender, RoutedEventArgs e) => GripInitVirtual();

        private void GripInitAuto_Click(object sender, RoutedEventArgs e) => GripInitAuto();

        private void LoadTips_Click(object sender, RoutedEventArgs e) => LoadTips();

        private void idBtnDropDiti_Click(object sender, RoutedEventArgs e) => UnloadTips();

        /// <summary>The angle is the gripper's typed R destination, as the gripper move reads it.</summary>
        private void idBtnTestGrabRotateMove_Click(object sender, RoutedEventArgs e) => RotateTips(float.TryParse(tbGrabRDestPos.Text, out float angle) ? angle : 0f);

        /// <summary>The width is the gripper's typed destination, as the gripper move reads it.</summary>
        private void idBtnTestGrabGripMove_Click(object sender, RoutedEventArgs e) => GripTips(float.TryParse(tbGrabDestPos.Text, out float width) ? width : 0f);

        private void MoveInside_Click(object sender, RoutedEventArgs e) => MoveInside();

        private void MoveHome_Click(object sender, RoutedEventArgs e) => MoveHome();

        private void TransferPlate_Click(object sender, RoutedEventArgs e) => TransferPlate();
        #endregion

        /// <summary>
        /// The run of the loaded method, on a worker thread.
        /// </summary>
        private sealed class RunContext
        {
            public HxResult hxResult;

            public void Run()
            {
                hxResult = MethodAction.Instance.Run();
            }
        }

        /// <summary>
        /// A gripper move to the typed positions, on a worker thread.
        /// </summary>
        private sealed class MoveContext
        {
            public DeviceCalibrationLite owner;
            public bool isSuccess;
            public float xPos;
            public float grabPos;
            public float grabYPos;
            public float grabZPos;
            public float grabRPos;
            public AxisSet axisSet;
            public bool isLoosenFirst;

            public void Move()
            {
                AxesComp axes = owner.rBY2Jbotao;
                GrippersComp grippers = owner.fOa2XGCMOl;
                isSuccess = true;
                if (isLoosenFirst)
                {
                    isSuccess &= grippers.OpenAndClose(new[] { AxisType.AxisGrab.ToString() });
                }
                isSuccess &= axes.MoveAbsSingleSync(axisSet.AxisX, xPos, 100, true, 60);
                isSuccess &= axes.MoveAbsSingleSync(axisSet.AxisGrabFB, grabYPos, 100, true, 60);
                isSuccess &= axes.MoveAbsSingleSync(axisSet.AxisGrabUD, grabZPos, 100, true, 60);
                isSuccess &= grippers.MoveAbsSingleSync(AxisType.AxisGrabRotate.ToString(), grabRPos, 100, true, 60);
                isSuccess &= grippers.MoveAbsSingleSync(AxisType.AxisGrab.ToString(), grabPos, 100, true, 60);
            }
        }
    }
}

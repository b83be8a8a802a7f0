using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// Members of the Lite200 screen that its pieces call and no piece holds: the start-up
    /// hook and the hidden-text lookup, the run flags, the status loop, the component lookup, the move
    /// helpers of the move-to job and the calibration run.
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        bool isMoving = false;
        bool isExecuting = false;
        bool isOffsetApplied = false;
        public bool IsGripperTesting { get; set; }
        public bool IsLoadDeviceAction { get; set; }

        // Other names the pieces give the axes and gripper components.
        AxesComp axisDevice => BRvNiLc1aE;
        AxesComp controlModel => BRvNiLc1aE;
        GrippersComp gripControlModel => eMwNpgoZe0;

        /// <summary>The rotary device that the cup and offset buttons drive; made on first use.</summary>
        HCMotorDriverBus tJHNObbZgx => board ??= new HCMotorDriverBus();

        /// <summary>Set when the screen is unloaded, so that its status loop ends.</summary>
        bool isUnloaded = false;

        /// <summary>The start-up hook; nothing is left to set up.</summary>
        private static void StartupHook()
        {
        }

        /// <summary>The hidden-text lookup. No file holds its texts, so an id gives its placeholder.</summary>
        private static object nuRlIwnom6Tw5I2jlwu(int id)
        {
            return "Message " + id;
        }

        /// <summary>The area of the selected arm that the teach boxes show.</summary>
        private bool IsSelectedArmArea(PositionCoord s)
        {
            return s.Arm == (string)idArmComboBox.SelectedItem && s.Area == (string)cmbArea.SelectedItem;
        }

        /// <summary>
        /// Checks plate plateNo (from 1, in the order of the coordinate list) and applies its pitch:
        /// the plate's first taught point goes to the engine with the deck's rows, columns and pitch.
        /// </summary>
        private bool ApplyPlatePitch(int plateNo)
        {
            if (plateNo < 1 || plateNo > tO3N5eoUiD.Count)
                return false;
            Point3D point = tO3N5eoUiD[plateNo - 1].Points.Values.FirstOrDefault();
            if (point == null)
                return false;
            MethodAction engine = MethodAction.Instance;
            int armId = engine.ArmIds[Math.Max(idArmComboBox.SelectedIndex, 0)];
            return engine.PlatePos(plateNo.ToString(), point, engine.RowCount, engine.ColumnCount, armId, engine.RowCount, engine.ColumnCount, engine.PitchX, engine.PitchY);
        }

        /// <summary>The axes whose position and motion the screen shows (its AxisPos*/AxisIsMove* fields).</summary>
        private static readonly AxisType[] shownAxes = { AxisType.AxisX, AxisType.AxisY1, AxisType.AxisZ1, AxisType.AxisS1, AxisType.AxisY2,
            AxisType.AxisZ2, AxisType.AxisS2, AxisType.AxisGrab, AxisType.AxisGrabUD, AxisType.AxisGrabFB, AxisType.AxisGrabRotate };

        /// <summary>The status loop: reads the position and motion of each shown axis, by its name, until the screen is unloaded.</summary>
        private void AxisStatusLoop()
        {
            isUnloaded = false;
            while (!isUnloaded && !Dispatcher.HasShutdownStarted)
            {
                if (BRvNiLc1aE != null)
                    foreach (AxisType axisType in shownAxes)
                        SetAxisStatus(axisType, BRvNiLc1aE[axisType.ToString()]);
                Thread.Sleep(100);
            }
        }

        private void SetAxisStatus(AxisType axisType, HXAxis axis)
        {
            switch (axisType)
            {
                case AxisType.AxisX: AxisPosX = axis.Position; AxisIsMoveX = axis.IsMove; break;
                case AxisType.AxisY1: AxisPosY1 = axis.Position; AxisIsMoveY1 = axis.IsMove; break;
                case AxisType.AxisZ1: AxisPosZ1 = axis.Position; AxisIsMoveZ1 = axis.IsMove; break;
                case AxisType.AxisS1: AxisPosS1 = axis.Position; AxisIsMoveS1 = axis.IsMove; break;
                case AxisType.AxisY2: AxisPosY2 = axis.Position; AxisIsMoveY2 = axis.IsMove; break;
                case AxisType.AxisZ2: AxisPosZ2 = axis.Position; AxisIsMoveZ2 = axis.IsMove; break;
                case AxisType.AxisS2: AxisPosS2 = axis.Position; AxisIsMoveS2 = axis.IsMove; break;
                case AxisType.AxisGrab: AxisPosGrab = axis.Position; AxisIsMoveGrab = axis.IsMove; break;
                case AxisType.AxisGrabUD: AxisPosGrabUD = axis.Position; AxisIsMoveGrabUD = axis.IsMove; break;
                case AxisType.AxisGrabFB: AxisPosGrabFB = axis.Position; AxisIsMoveGrabFB = axis.IsMove; break;
                case AxisType.AxisGrabRotate: AxisPosGrabRotate = axis.Position; AxisIsMoveGrabRotate = axis.IsMove; break;
            }
        }

        /// <summary>Unloaded: the status loop ends and the signal handler is removed.</summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            isUnloaded = true;
            MethodAction.Instance.SignalChanged -= EquipSetBus_SignalChanged;
        }

        /// <summary>The dispatcher shuts down: the screen closes as when its window closes.</summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            UserControl_Closing(sender, new CancelEventArgs());
        }

        /// <summary>The registered component of that kind.</summary>
        private object GetComponent(CompType type)
        {
            string key = type == CompType.Axes ? "AXES" : type == CompType.Tips ? "TIPS" : "GRIPPERS";
            Dictionary<string, object> components = Singleton<ComponentsManager>.Instance.ComponentDic;
            return components.ContainsKey(key) ? components[key] : null;
        }

        private void TipBox(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>Runs the method loaded in the engine.</summary>
        private HxResult ExecuteAction()
        {
            return MethodAction.Instance.Run();
        }

        private HxResult GripTransport(GripTransportMParam param)
        {
            return DriverBus.Instance.GripTransport(param);
        }

        /// <summary>
        /// Moves the gripper of the axis set to the grab position: X, the gripper's forward and
        /// up axes, its rotation and its jaw, opening the jaw first when asked.
        /// </summary>
        private bool MoveToGrabPos(AxisSet axisSet, float x, float y, float z, float r, float grab, bool isLoosenFirst)
        {
            if (isLoosenFirst && !BRvNiLc1aE.MoveAbsSingleSync(axisSet.EffectorName, 0f, 100, true))
                return false;
            return BRvNiLc1aE.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.AxisGrabFB, axisSet.AxisGrabUD, axisSet.RZAxisName, axisSet.EffectorName },
                new[] { x, y, z, r, grab }, 100, true);
        }

        private bool MoveZToSafeHeight(HXAxis axisZ, bool wait)
        {
            return BRvNiLc1aE.MoveTo(axisZ.Name, axisZ.SafePosition, 100, wait);
        }

        private bool MoveArmToTarget(AxisSet axisSet, float x, float y, float z, float offsetX, float offsetY, float offsetZ, int timeout, int speed, int timeoutSeconds)
        {
            return BRvNiLc1aE.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.YAxis, axisSet.ZAxis }, new[] { x + offsetX, y + offsetY, z + offsetZ }, speed, true, timeoutSeconds);
        }

        private bool HomeAxisSet(AxisSet axisSet, bool wait)
        {
            return BRvNiLc1aE.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.YAxis, axisSet.ZAxis, axisSet.RAxis }, new float[4], 100, wait);
        }

        /// <summary>Brings the set's Y axis (its first safe-height axis) to the safe position given.</summary>
        private bool MoveAxisToSafeHeight(AxisSet axisSet, float safePosition)
        {
            return BRvNiLc1aE.MoveTo(axisSet.YAxis, safePosition, 100, true);
        }

        /// <summary>Brings the gripper's jaw to the position given.</summary>
        private bool HomeGrab(float position)
        {
            return eMwNpgoZe0.MoveTo(AxisType.Grab.ToString(), position, 100, true);
        }

        private bool MoveXYToTarget(AxisSet axisSet, float x, float y, float offsetX, float offsetY, int timeout, int speed, int timeoutSeconds)
        {
            return BRvNiLc1aE.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.YAxis }, new[] { x + offsetX, y + offsetY }, speed, true, timeoutSeconds);
        }

        private bool MoveZToTarget(AxisSet axisSet, float z, float offsetZ, int timeout, int speed, int timeoutSeconds)
        {
            return BRvNiLc1aE.MoveAbsSingleSync(axisSet.ZAxis, z + offsetZ, speed, true, timeoutSeconds);
        }

        private bool MoveRToTarget(AxisSet axisSet, float r, float offsetR, int timeout, bool wait, int speed, int timeoutSeconds)
        {
            return BRvNiLc1aE.MoveAbsSingleSync(axisSet.RAxis, r + offsetR, speed, wait, timeoutSeconds);
        }

        // The reaction disc's S and Z jogs, run on a worker by auxiliaryJogMoveMouseDown.
        private bool JogDiscSPositive()
        {
            eMwNpgoZe0.JogMove(AxisType.ReactionDisc_S.ToString(), MotorDirection.Positive);
            return true;
        }

        private bool JogDiscSNegative()
        {
            eMwNpgoZe0.JogMove(AxisType.ReactionDisc_S.ToString(), MotorDirection.Negative);
            return true;
        }

        private bool JogDiscZPositive()
        {
            eMwNpgoZe0.JogMove(AxisType.ReactionDisc_Z.ToString(), MotorDirection.Positive);
            return true;
        }

        private bool JogDiscZNegative()
        {
            eMwNpgoZe0.JogMove(AxisType.ReactionDisc_Z.ToString(), MotorDirection.Negative);
            return true;
        }

        private void idBtnXYZMove_Click(object sender, RoutedEventArgs e)
        {
            StartRun();
        }

        private async void idBtnTestGripper_Click(object sender, RoutedEventArgs e)
        {
            await OnCalibration();
        }

        /// <summary>
        /// The calibration run of StartRun: the screen's axis set goes to the target X, Y, Z and D
        /// (the set's fourth axis).
        /// </summary>
        private class Bfc
        {
            public DeviceCalibrationLite200 Screen;
            public AxisSet CurSet;
            public float TargetX;
            public float TargetY;
            public float TargetZ;
            public float TargetD;
            public bool IsSetParams;

            public bool MoveToTarget()
            {
                return Screen.BRvNiLc1aE.MoveAbsSingleSync(new[] { CurSet.XAxis, CurSet.YAxis, CurSet.ZAxis, CurSet.RAxis },
                    new[] { TargetX, TargetY, TargetZ, TargetD }, 100, true);
            }
        }
    }

    internal static class DeviceCalibrationLite200Texts
    {
        /// <summary>The hidden-text lookup by number, as an extension. No file holds its texts.</summary>
        public static string ToS(this int id)
        {
            return "Message " + id;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// The members the screen's pieces call that no piece declares.
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        #region 状态

        /// <summary>Set when the screen closes: ends the refresh loop.</summary>
        bool isClosing;

        /// <summary>Whether the grip-transport test, the oven sequence, the tip test, the
        /// typed-position move, the taught-position move and the grab-position calibration run;
        /// a second click of a test's button stops it.</summary>
        bool isRunning;
        bool IsRunning;
        bool IsTipTesting;
        bool IsMoving;
        bool BtnMoveClick;
        bool IsCalGrabPositionFinish;

        /// <summary>The storage slots by number, each at the first position taught for it (Pos1 of
        /// its plate entry on the first device), the bed they are on (0 upper) and the record the
        /// last slot move names.</summary>
        Dictionary<int, Point3D> Dic => positionCoords.Where(coord => coord.PositionColumn == 1).ToDictionary(coord => coord.PositionIndex, coord => coord.Points["Pos1"]);
        int WarehousePos;
        string recordFileName;

        /// <summary>The pipetting channels the tip-range jobs set up: the tips component.</summary>
        TipsComp pipettor => zNbWrYowfP;

        /// <summary>The other names the pieces give the same components: the axes (engine, mainDriver,
        /// axesComp, Axes) and the grippers (gripperDriver).</summary>
        AxesComp engine => MjVWdabiCj;
        AxesComp axesComp => MjVWdabiCj;
        AxesComp Axes => MjVWdabiCj;
        AxesComp mainDriver => MjVWdabiCj;
        GrippersComp gripperDriver => kvCWc13kJU;

        UiLogger logger = new UiLogger();

        /// <summary>The plate chosen in the plate list: its slot number is its place in the
        /// list, from 1.</summary>
        Func<PositionCoord, bool> IsSelectedPlate => coord => coord.PositionIndex == listviewPlate.SelectedIndex + 1;

        #endregion

        /// <summary>No file holds the hidden texts, so text n reads "Message n".</summary>
        string LoadString(int id)
        {
            return "Message " + id;
        }

        /// <summary>The Z axes of an axis set, as the tips component stops them.</summary>
        string[] GetAxis_Hash(AxisSet axisSet)
        {
            return axisSet.ZAxisNames;
        }

        bool getstatus(int status)
        {
            return status != 0;
        }

        /// <summary>Shows the axes' positions and whether they move.</summary>
        void refradata()
        {
            tbXCurPos.Text = AxisPosX.ToString();
            tbYCurPos.Text = (head.SelectedIndex == 1 ? AxisPosY2 : AxisPosY1).ToString();
            tbZCurPos.Text = (head.SelectedIndex == 1 ? AxisPosZ2 : AxisPosZ1).ToString();
            tbDCurPos.Text = (head.SelectedIndex == 1 ? AxisPosS2 : AxisPosS1).ToString();
            tbXMoveStatus.Text = AxisIsMoveX.ToString();
            tbYMoveStatus.Text = (head.SelectedIndex == 1 ? AxisIsMoveY2 : AxisIsMoveY1).ToString();
            tbZMoveStatus.Text = (head.SelectedIndex == 1 ? AxisIsMoveZ2 : AxisIsMoveZ1).ToString();
            tbDMoveStatus.Text = (head.SelectedIndex == 1 ? AxisIsMoveS2 : AxisIsMoveS1).ToString();
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString();
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString();
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString();
            tbGrabCurPos.Text = AxisPosGrab.ToString();
            tbGrabYMoveStatus.Text = AxisIsMoveGrabFB.ToString();
            tbGrabZMoveStatus.Text = AxisIsMoveGrabUD.ToString();
            tbGrabRMoveStatus.Text = AxisIsMoveGrabRotate.ToString();
            tbGrabMoveStatus.Text = AxisIsMoveGrab.ToString();
        }

        /// <summary>Ends the screen's subscription to the engine's signals.</summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            MethodAction.Instance.SignalChanged -= OnDataHandleAction;
        }

        /// <summary>Leaves the engine initialised for the next screen.</summary>
        void Browser_BridgeInitializeByIFM(MethodAction action)
        {
            action.Initialize();
        }

        void StepFrequencySet(MethodAction action, float speed)
        {
            action.GlobalSpeed = speed;
        }

        /// <summary>Switches the encoder of every axis of the motor bus on or off.</summary>
        void SucEncoderSet(MethodAction action, bool enable)
        {
            foreach (HXAxis axis in enRWY263v6.AxisCollect)
            {
                MotorDriverBus.epc_adc_encoder_set_int8((int)action, axis.AxCoordinateInfo.AxCoordinateNum, enable ? 1 : 0);
            }
        }

        bool CheckTipsPresentStatus(GrippersComp grippers, string key, int timeout)
        {
            return grippers.CheckObjectInHand(key, true, out bool haveObject, true) && haveObject;
        }

        void ShowMessageBoxs(string message)
        {
            Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        /// <summary>Runs a driver call; a failure shows its name and reason.</summary>
        void TryExecute(Action<object> action, string name)
        {
            try
            {
                action(null);
            }
            catch (Exception ex)
            {
                ShowMessageBoxs(name + ": " + ex.Message);
            }
        }

        #region 运动

        /// <summary>Jogs one channel's Z axis of the Gantry to its target.</summary>
        bool JogAxisZ(AxisSet axisSet, int index, float targetZ)
        {
            return MjVWdabiCj.MoveTo(axisSet.AxisZNames[index], targetZ, 100, true);
        }

        /// <summary>Moves the Z axes to the target once the user accepts the warning.</summary>
        bool ConfirmJogAxisZ(AxisSet axisSet, float targetZ, bool checkResult, string message)
        {
            if (Dispatcher.Invoke(() => MessageBox.Show(message, "", MessageBoxButton.YesNo)) != MessageBoxResult.Yes)
            {
                return false;
            }
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.AxisZNames, Enumerable.Repeat(targetZ, axisSet.AxisZNames.Length).ToArray(), 100, true);
        }

        /// <summary>Moves the arm to a taught point: X, Y, the height in P and the rotation in S.
        /// The grab arm, numbered after the ArmIds, has the gripper's axes, as set slot reads them.</summary>
        bool TeachingMove(string name, Point3D pos, int armId, int pointNo)
        {
            var axisSet = MjVWdabiCj.GetAxisSet(armId);
            if (armId > MethodAction.Instance.ArmIds.Count)
            {
                return MjVWdabiCj.MoveAbsSingleSync(new[] { axisSet.XAxis, axisSet.AxisGrabFB.Name, axisSet.AxisGrabUD.Name }, new[] { pos.X, pos.Y, pos.P }, 100, true)
                    && kvCWc13kJU.TimingBeltGantryMoveTo(axisSet.AxisGrabRotate, pos.S, 100, 30f, 10);
            }
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { pos.X, pos.Y, pos.P, pos.S }, 100, true);
        }

        /// <summary>Moves the arm to a taught touch point, with the touch speed.</summary>
        bool PipeTouchMove(string name, Point3D pos, object offset, object check, int armId, int speed, int acceleration, float pitchX, float pitchY)
        {
            var axisSet = MjVWdabiCj.GetAxisSet(armId);
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { pos.X, pos.Y, pos.P, pos.S }, speed, true);
        }

        /// <summary>Moves the first arm to a storage slot's position.</summary>
        void MouseLeftButtonDownBad(MouseEventArgs e, string armName, Point3D pos)
        {
            var axisSet = MjVWdabiCj.GetAxisSet(1);
            MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { pos.X, pos.Y, pos.Z, pos.R }, 100, true);
        }

        /// <summary>Turns the gripper's rotation axis, as the arm's axis set names it.</summary>
        bool GrabRMoveTo(float destPos)
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo(MjVWdabiCj.GetAxisSet(1).AxisGrabRotate, destPos, 100, 30f, 10);
        }

        /// <summary>The gripper's forward and backward axis and its rotation axis (the X3 and X4 of
        /// the release's stop, on the buttons the view gives those tags), one jog step each way,
        /// as the gripper read-out names them.</summary>
        bool JogGripperBack()
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo("GrabFB", kvCWc13kJU.GetAxisByType("GrabFB").Position - AxesComp.JogStep, 100, 30f, 10);
        }

        bool JogGripperForward()
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo("GrabFB", kvCWc13kJU.GetAxisByType("GrabFB").Position + AxesComp.JogStep, 100, 30f, 10);
        }

        bool JogGripperCCW()
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo("GrabRotate", kvCWc13kJU.GetAxisByType("GrabRotate").Position - AxesComp.JogStep, 100, 30f, 10);
        }

        bool JogGripperCW()
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo("GrabRotate", kvCWc13kJU.GetAxisByType("GrabRotate").Position + AxesComp.JogStep, 100, 30f, 10);
        }

        bool SyncMoveAbs(AxesComp driver, string axis, float target, int speed, bool wait)
        {
            return driver.MoveTo(axis, target, speed, wait);
        }

        bool SyncMoveAbs(GrippersComp driver, string axis, float target, int speed, int acceleration, int timeout)
        {
            return driver.TimingBeltGantryMoveTo(axis, target, speed, acceleration, timeout);
        }

        bool AsyncMoveTo(GrippersComp driver, string axis, float target, int speed, int timeout)
        {
            return driver.TimingBeltGantryMoveTo(axis, target, speed, 30f, timeout);
        }

        /// <summary>Lifts Z to the rotation axis's safe height before the arm turns.</summary>
        bool MoveMainDeviceTurningAxisZOrR(AxisSet axisSet, HXAxis rotateAxis)
        {
            return MjVWdabiCj.MoveTo(axisSet.ZAxis, rotateAxis.HomeToLimitDistance, 100, true);
        }

        bool MovePlateFourAxisZOrR(AxisSet axisSet, HXAxis rotateAxis)
        {
            return MjVWdabiCj.MoveTo(axisSet.ZAxis, rotateAxis.HomeToLimitDistance, 100, true);
        }

        /// <summary>Moves the arm's X, Y, Z and rotation axes to the calibration position.</summary>
        bool InsertMainDeviceTurnning(AxisSet axisSet, float x, float y, float z, float r)
        {
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { x, y, z, r }, 100, true);
        }

        bool InsertHXDeviceTurnning(AxisSet axisSet, float x, float y, float z, float r)
        {
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { x, y, z, r }, 100, true);
        }

        bool InsertPlateFourAxis(AxisSet axisSet, float x, float y, float z, float r)
        {
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { x, y, z, r }, 100, true);
        }

        bool InsertJSUDriver(AxisSet axisSet, float x, float y, float z, float r)
        {
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new[] { x, y, z, r }, 100, true);
        }

        /// <summary>Moves the layer arm's X and Y and the insert arm's Z and rotation.</summary>
        bool InsertmRobotMultiMove(AxisSet layerAxis, AxisSet insertAxis, float x, float y, float z, float r)
        {
            return MjVWdabiCj.MoveAbsSingleSync(new[] { layerAxis.XAxis, layerAxis.YAxis, insertAxis.ZAxis, insertAxis.Rotate }, new[] { x, y, z, r }, 100, true);
        }

        /// <summary>Takes the arm's X axis to its start, 0.</summary>
        bool MoveHXDeviceTurningAxisX(AxisSet axisSet)
        {
            return MjVWdabiCj.MoveTo(axisSet.XAxis, 0f, 100, true);
        }

        /// <summary>Brings the channel's Z axis to the arm's Z.</summary>
        bool MoveHXDeviceChannelZ(AxisSet axisSet, int channelIndex)
        {
            return MjVWdabiCj.MoveTo(axisSet.ZAxes[channelIndex], MjVWdabiCj.GetPosition(axisSet.ZAxis), 100, true);
        }

        bool MoveHXDeviceSafeZ(AxisSet axisSet, float safeZ)
        {
            return MjVWdabiCj.MoveTo(axisSet.ZAxis, safeZ, 100, true);
        }

        bool MoveRobotAxesmultiMove(AxisSet axisSet, float z)
        {
            return MjVWdabiCj.MoveTo(axisSet.ZAxis, z, 100, true);
        }

        /// <summary>Takes all the arm's axes to 0.</summary>
        bool HomeAxesmultiMove(AxisSet axisSet)
        {
            return MjVWdabiCj.MoveAbsSingleSync(axisSet.Axes, new float[axisSet.Axes.Length], 100, true);
        }

        bool MoveAxesmultiMove(string axis)
        {
            return MjVWdabiCj.MoveTo(axis, 0f, 100, true);
        }

        /// <summary>Brings the gripper's Z to the given height.</summary>
        bool MoveRobotZandGripper(AxisSet axisSet, float z)
        {
            return kvCWc13kJU.TimingBeltGantryMoveTo(axisSet.ZAxis, z, 100, 30f, 10);
        }

        /// <summary>Turns the insert arm back to 0.</summary>
        bool MoveJSUJigsoDriver(AxisSet axisSet)
        {
            return MjVWdabiCj.MoveTo(axisSet.Rotate, 0f, 100, true);
        }

        bool InsertJSUJigsoDriver(AxisSet axisSet)
        {
            return MjVWdabiCj.MoveTo(axisSet.Rotate, 0f, 100, true);
        }

        #endregion

        /// <summary>
        /// One move of the chosen head to the typed X, Y, Z and D (rotation).
        /// </summary>
        class MoveContext
        {
            public DeviceCalibration Owner;
            public bool Succeeded;
            public float X;
            public float Y;
            public float Z;
            public float D;
            public AxisSet Axis;
            public int ChannelIndex;

            public void Run()
            {
                Succeeded = Owner.MjVWdabiCj.MoveAbsSingleSync(new[] { Axis.XAxis, Axis.YAxis, Axis.ZAxis, Axis.Rotate }, new[] { X, Y, Z, D }, 100, true);
            }
        }

        /// <summary>
        /// One homing of the chosen head's axes; a home that fails reports HxErrorU.
        /// </summary>
        class AxisHomeContext
        {
            public HxResult HomeResult;
            public DeviceCalibration Owner;
            public AxisSet Axis;

            public void Run()
            {
                if (!Owner.HomeAxesmultiMove(Axis))
                {
                    HomeResult.Result = ResultType.HxErrorU;
                }
            }
        }
    }
}

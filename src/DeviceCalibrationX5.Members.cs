using DataRWDalDrive.Model;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DriverTest.UIView
{
    /// <summary>
    /// The X5 screen's teach file and lists, its channel and state flags, its components under
    /// each name the pieces use, and its small helpers (log, messages, arm moves).
    /// </summary>
    public partial class DeviceCalibrationX5
    {
        private string positionFilePath;
        private List<PositionCoord> positionCoords = new List<PositionCoord>();
        private List<string> headItems;
        private List<string> armItems;
        private List<string> channelItems;
        /// <summary>The tip tests of the anode calibration, chosen by their number.</summary>
        private List<string> tipTestTypes = Enumerable.Range(0, 11).Select(i => i.ToString()).ToList();
        private int currentChannel;
        private int ChannelCount;
        /// <summary>The 0-based channel whose tip axes the status loop shows: the channel selected.</summary>
        private int SelectedChannelIndex => ChannelCount - 1;
        /// <summary>Set when the screen unloads; ends the status loop.</summary>
        private bool statusLoopStopped;
        private bool _bLoaded;
        private bool isRunning;
        private bool isMoving;
        private bool isCalibrating;
        private bool IsBusy;
        private bool isSynchronous;
        private bool isTipTestRunning;
        /// <summary>The axes the hardware page sends to the origin together.</summary>
        private string[] strahxAxisPosit = { HXAxis.EM01, HXAxis.EM02, HXAxis.EM03, HXAxis.EM04, HXAxis.EM05, HXAxis.EM06 };

        // The pieces name the same components in several ways.
        private AxesComp Kir6exkpOl => axesComp;
        private AxesComp axisDriver => axesComp;
        private AxesComp deviceDriver => axesComp;
        private AxesComp _CRDequipment { get => axesComp; set => axesComp = value; }
        private TipsComp tipDriver => tipsComp;
        private TipsComp _EThidProbes { get => tipsComp; set => tipsComp = value; }
        private GrippersComp gripperDriver => grippersComp;
        private GrippersComp _GXIgrippers { get => grippersComp; set => grippersComp = value; }
        private GripperMotorComp _CalibrationMotors;
        private List<PositionCoord> platePositions => positionCoords;
        private AxesComp Axes => axesComp;
        private TipsComp Tops => tipsComp;

        /// <summary>The stored entry of the plate selected in the list.</summary>
        private Func<PositionCoord, bool> IsSelectedPlate => p => p.Name == string.Concat("Plate", (listviewPlate.SelectedIndex + 1).ToString());
        private Func<PositionCoord, bool> SelectedPlateFilter => IsSelectedPlate;

        private SoftwareInformation GetSoftwareInformation()
        {
            return (SoftwareInformation)DBAccessor.GetAvailableSoftwareInformation();
        }

        private void UserControl_Unloaded(object sender, EventArgs e)
        {
            statusLoopStopped = true;
            MethodAction.Instance.SignalChanged -= AlarmSignalTr;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The name of the head selected.</summary>
        private string headn()
        {
            return head.SelectedValue?.ToString();
        }

        /// <summary>Draws the outline of the plate, the given size, in the plate view.</summary>
        private void DrawPlateImage(int width, int height)
        {
            plateCanvas.Children.Clear();
            plateCanvas.Width = width;
            plateCanvas.Height = height;
            plateCanvas.Children.Add(new Rectangle { Width = width, Height = height, Stroke = Brushes.Black });
        }

        /// <summary>Adds a line to the screen's log.</summary>
        private void Log(string message)
        {
            Dispatcher.Invoke(() => tbLog.AppendText(message + Environment.NewLine));
        }

        private void ShowMsgBox(string message)
        {
            Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        /// <summary>Moves the arm's X, Y and Z axes to the point.</summary>
        private bool SendAxesPtpCommand(string name, Point3D point, object xOffsets, object yOffsets, int armId, int speed, int rAxisIndex, float positiveLimitGap, float negativeLimitGap)
        {
            AxisSet set = axesComp.GetAxisSet(armId);
            return axesComp.MoveXYAbsSync(set.XAxis, set.YAxis, point.X, point.Y, speed, true)
                && axesComp.AxisMove(set.ZAxis, point.Z, speed, true);
        }

        /// <summary>Moves the arm's pipetting axes to the hole's point.</summary>
        private bool SendPipAxesCommand(string name, Point3D point, int armId, int hole, int channel, string implName, bool aspirate, bool dispense, float volume, float offset)
        {
            return SendAxesPtpCommand(name, point, null, null, armId, 100, 0, 0f, 0f);
        }

        private void PrepareZAxis(string zAxis)
        {
            axesComp.GetAxis(zAxis).Enable = true;
        }

        private object ReadZAxisPosition(string zAxis)
        {
            return axesComp.GetAxis(zAxis).CurrentPosition;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Alvator.HXStandard;
using DriverManager;
using HxFxLib;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// The fields and helpers of the HXFX screen that its pieces use and none declares.
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        /// <summary>The platform's device settings (plate positions and axis names).</summary>
        public DevicesSettings DevSet;

        /// <summary>The platform control, seen through Ctrl.</summary>
        private object _CtrlInterface = ControlInterface.GetInstance().Interface;

        /// <summary>The verification rows shown in listviewPlate.</summary>
        public ObservableCollection<PlateWorkStatus> ListPlateResult = new ObservableCollection<PlateWorkStatus>();

        public List<string> ListBebelish = new List<string>();

        public string ResultByTen;

        /// <summary>The gripper heads: grip and rotation axes of head 1 and head 2.</summary>
        private GrabHead head1Grab = new GrabHead(14, 15);
        private GrabHead head2Grab = new GrabHead(16, 17);

        /// <summary>Set while a command waits for the machine's feedback; an alarm releases the wait.</summary>
        private bool IsWaitFeedBack;
        private AutoResetEvent m_are_HX = new AutoResetEvent(false);

        private bool QVoh5sPysX;
        private bool thXhL6SheW;
        private bool vjAh9HvPaS;
        private bool ai7hDifkfe;
        private bool avXhRNhwk2;
        private bool AA7hdDANFB;
        private bool lfbhr3sPGM;
        private bool ArYhc9FT1p;
        private bool u5fhvJQ8FG;
        private bool PGchex2UAq;
        private bool Yfnh4INFol;
        private bool AoehtunaRa;
        private bool GxghWbJ00p;
        private bool GNqhxYiKbV;
        private bool E5Lh6FAqnS;
        private bool qyWhI7DvDV;
        private bool elThGffZPh;
        private bool eI9hT8QdNq;
        private bool e1XhmObfaA;

        /// <summary>Runs a composite movement of the machine to its end.</summary>
        private Task<bool> run(Movement movement) => movement.Run();

        /// <summary>Jogs a head axis by its step box (X or S) in the direction given (1 or -1).</summary>
        private void move(short axisNo, int direction)
        {
            TextBox stepBox = axisNo == AxesComp.IDAxisHead1S || axisNo == AxesComp.IDAxisHead2S ? tbSJogMoveStep : tbXJogMoveStep;
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, Convert.ToSingle(stepBox.Text), 0, ActivityConst.MovementSpeedLeftRightTranslation);
        }

        /// <summary>Jogs the gripper X axis by the gripper step in the direction given (1 or -1).</summary>
        private void moveX(short axisNo, int direction)
        {
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, Convert.ToSingle(tbGrabJogMoveStep.Text), 0, ActivityConst.MovementSpeedGripperHorizontal);
            AxisPosGrab = idAxis.GetPos(axisNo);
        }

        /// <summary>Turns the channel rotation axis by the rotation step in the direction given (1 or -1).</summary>
        private void moveXRotate(short axisNo, int direction)
        {
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, Convert.ToSingle(tbGrabRJogMoveStep.Text), 0, ActivityConst.MovementSpeedGripperHorizontal);
            AxisPosGrabRotate = idAxis.GetPos(axisNo);
        }

        /// <summary>Reads both heads' X positions again, for the held grab.</summary>
        private void CompareAxisXPosition()
        {
            AxisPosX = idAxis.GetPos(AxesComp.IDAxisHead1X);
            AxisPosX2 = idAxis.GetPos(AxesComp.IDAxisHead2X);
        }

        /// <summary>Reads the gripper X position again, for the held grab.</summary>
        private void CompareAxisGrabXPosition()
        {
            AxisPosGrab = idAxis.GetPos(AxesComp.IDAxisGrab);
        }

        /// <summary>The plate names, as saved to plate.json.</summary>
        private string GetJsonString() => JsonConvert.SerializeObject(plateCollection, Formatting.Indented);

        /// <summary>A message with a title, shown over the screen.</summary>
        private Task ShowMessageAsync(string title, string message)
        {
            MessageBox.Show(message, title);
            return Task.CompletedTask;
        }
    }

    /// <summary>The three alarm icons of the screen's reconnect area.</summary>
    public class ReconnectIcons : StackPanel
    {
        public ReconnectIcons()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(imgIcon_HX_1);
            Children.Add(imgIcon_HX_2);
            Children.Add(imgIcon_HX_3);
        }

        public TextBlock imgIcon_HX_1 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
        public TextBlock imgIcon_HX_2 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
        public TextBlock imgIcon_HX_3 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
    }
}

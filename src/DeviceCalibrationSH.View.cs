/*
 * Builds the calibration screen in code, adding named controls to one scrolling WrapPanel through
 * ViewBuilder and wiring their handlers as they are created. Current-position boxes bind one way
 * to the screen's axis properties, and each parameter grid takes the new object when the screen
 * raises PropertyChanged for its field.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PropertyGrid = System.Windows.Controls.WpfPropertyGrid.PropertyGrid;

namespace DriverTest.UIView
{
    /// <summary>
    /// The screen's view, built in code: the controls of the field list, the station and
    /// calibration controls the pieces address by name, and a button for each job no control of
    /// the list starts.
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        internal ComboBox cmbTipNo;
        internal ComboBox cmbChoiceNo;
        internal ComboBox cmbTip;
        internal ComboBox cmbTipStationNo;
        internal ComboBox ChannelChoicePos;
        internal ComboBox cboLoadTipsChoiceConfig;
        internal ComboBox cboChoiceMode;
        internal TextBox CarrierCalibratePosName;
        internal TextBox CarrierCalibratePosId;
        internal TextBox AxisX;
        internal TextBox AxisY;
        internal TextBox RAxis;
        internal TextBox OnceRID;
        internal StackPanel stapan1;
        internal StackPanel stapan2;

        /// <summary>
        /// The load-tips and choice selector gets its first selection only after its handler is
        /// attached and both stack panels exist.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };
            // The screen is the source of its own bindings, and every control without a caption
            // of its own reads the screen as its DataContext.
            DataContext = this;

            btnClose = ViewBuilder.AddElement<Button>(root, "btnClose");
            idBtnMethodTest = ViewBuilder.AddElement<Button>(root, "idBtnMethodTest");
            chkDebugMode = ViewBuilder.AddElement<CheckBox>(root, "chkDebugMode");
            tbGlobalSpeed = ViewBuilder.AddElement<TextBox>(root, "tbGlobalSpeed");
            btnSetGlobalSpeed = ViewBuilder.AddElement<Button>(root, "btnSetGlobalSpeed");
            btnConnect = ViewBuilder.AddElement<Button>(root, "btnConnect");
            tbConnectStatus = ViewBuilder.AddElement<TextBox>(root, "tbConnectStatus");
            listviewPlate = ViewBuilder.AddElement<ListView>(root, "listviewPlate");
            idArmComboBox = ViewBuilder.AddElement<ComboBox>(root, "idArmComboBox");
            tbPlate = ViewBuilder.AddElement<TextBox>(root, "tbPlate");
            chkIsGrabHold = ViewBuilder.AddElement<CheckBox>(root, "chkIsGrabHold");
            cmbLabwareName = ViewBuilder.AddElement<ComboBox>(root, "cmbLabwareName");
            rbPos1 = ViewBuilder.AddElement<RadioButton>(root, "rbPos1");
            tbXMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos1");
            tbYMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos1");
            tbZMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos1");
            tbRMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos1");
            rbPos2 = ViewBuilder.AddElement<RadioButton>(root, "rbPos2");
            tbXMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos2");
            tbYMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos2");
            tbZMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos2");
            tbRMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos2");
            rbPos3 = ViewBuilder.AddElement<RadioButton>(root, "rbPos3");
            tbXMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos3");
            tbYMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos3");
            tbZMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos3");
            tbRMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos3");
            rbPos4 = ViewBuilder.AddElement<RadioButton>(root, "rbPos4");
            tbXMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos4");
            tbYMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos4");
            tbZMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos4");
            tbRMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos4");
            idBtnMoveTo = ViewBuilder.AddElement<Button>(root, "idBtnMoveTo");
            idBtnEdit = ViewBuilder.AddElement<Button>(root, "idBtnEdit");
            idBtnTeach = ViewBuilder.AddElement<Button>(root, "idBtnTeach");
            idBtnCalculate = ViewBuilder.AddElement<Button>(root, "idBtnCalculate");
            chkPitchCheckAndApply = ViewBuilder.AddElement<CheckBox>(root, "chkPitchCheckAndApply");
            idBtnCheckAndApply = ViewBuilder.AddElement<Button>(root, "idBtnCheckAndApply");
            head = ViewBuilder.AddElement<ComboBox>(root, "head");
            channel = ViewBuilder.AddElement<ComboBox>(root, "channel");
            tbXCurPos = ViewBuilder.AddElement<TextBox>(root, "tbXCurPos");
            tbYCurPos = ViewBuilder.AddElement<TextBox>(root, "tbYCurPos");
            tbZCurPos = ViewBuilder.AddElement<TextBox>(root, "tbZCurPos");
            tbDCurPos = ViewBuilder.AddElement<TextBox>(root, "tbDCurPos");
            tbXMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbXMoveStatus");
            tbXDestPos = ViewBuilder.AddElement<TextBox>(root, "tbXDestPos");
            tbYMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbYMoveStatus");
            tbYDestPos = ViewBuilder.AddElement<TextBox>(root, "tbYDestPos");
            tbZMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbZMoveStatus");
            tbZDestPos = ViewBuilder.AddElement<TextBox>(root, "tbZDestPos");
            tbDMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbDMoveStatus");
            tbDDestPos = ViewBuilder.AddElement<TextBox>(root, "tbDDestPos");
            idBtnZUp = ViewBuilder.AddElement<Button>(root, "idBtnZUp");
            idBtnUpRight = ViewBuilder.AddElement<Button>(root, "idBtnUpRight");
            idBtnAspirate = ViewBuilder.AddElement<Button>(root, "idBtnAspirate");
            idBtnDispense = ViewBuilder.AddElement<Button>(root, "idBtnDispense");
            idBtnTipEmpty = ViewBuilder.AddElement<Button>(root, "idBtnTipEmpty");
            idBtnCheckTip = ViewBuilder.AddElement<Button>(root, "idBtnCheckTip");
            idBtnDropDiti = ViewBuilder.AddElement<Button>(root, "idBtnDropDiti");
            idBtnXLeft = ViewBuilder.AddElement<Button>(root, "idBtnXLeft");
            idBtnXRight = ViewBuilder.AddElement<Button>(root, "idBtnXRight");
            idBtnLeftDown = ViewBuilder.AddElement<Button>(root, "idBtnLeftDown");
            idBtnZDown = ViewBuilder.AddElement<Button>(root, "idBtnZDown");
            JogMoveStep = ViewBuilder.AddElement<ComboBox>(root, "JogMoveStep");
            chkLiquidVolume = ViewBuilder.AddElement<CheckBox>(root, "chkLiquidVolume");
            txtLiquidVolume = ViewBuilder.AddElement<TextBox>(root, "txtLiquidVolume");
            TipTestType = ViewBuilder.AddElement<ComboBox>(root, "TipTestType");
            idBtnXYZMove = ViewBuilder.AddElement<Button>(root, "idBtnXYZMove");
            idBtnXYZPause = ViewBuilder.AddElement<Button>(root, "idBtnXYZPause");
            idBtnXYZStop = ViewBuilder.AddElement<Button>(root, "idBtnXYZStop");
            idBtnXYZHome = ViewBuilder.AddElement<Button>(root, "idBtnXYZHome");
            idBtnTest = ViewBuilder.AddElement<Button>(root, "idBtnTest");
            idBtnTestTips = ViewBuilder.AddElement<Button>(root, "idBtnTestTips");
            gridgripperView = ViewBuilder.AddElement<Grid>(root, "gridgripperView");
            tbGrabYCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabYCurPos");
            tbGrabZCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabZCurPos");
            tbGrabRCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabRCurPos");
            tbGrabCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabCurPos");
            tbGrabYMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabYMoveStatus");
            tbGrabZMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabZMoveStatus");
            tbGrabRMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabRMoveStatus");
            tbGrabMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabMoveStatus");
            tbGrabYDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabYDestPos");
            tbGrabZDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabZDestPos");
            tbGrabRDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabRDestPos");
            tbGrabDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabDestPos");
            chkIsLoosenFirst = ViewBuilder.AddElement<CheckBox>(root, "chkIsLoosenFirst");
            gridgripperOperate = ViewBuilder.AddElement<Grid>(root, "gridgripperOperate");
            idBtnGrabUp = ViewBuilder.AddElement<Button>(root, "idBtnGrabUp");
            idBtnGrabBack = ViewBuilder.AddElement<Button>(root, "idBtnGrabBack");
            idBtnGrabClose = ViewBuilder.AddElement<Button>(root, "idBtnGrabClose");
            idBtnGrabOpen = ViewBuilder.AddElement<Button>(root, "idBtnGrabOpen");
            idBtnGrabCWRotate = ViewBuilder.AddElement<Button>(root, "idBtnGrabCWRotate");
            idBtnGrabCCWRotate = ViewBuilder.AddElement<Button>(root, "idBtnGrabCCWRotate");
            idBtnGrabForward = ViewBuilder.AddElement<Button>(root, "idBtnGrabForward");
            idBtnGrabDown = ViewBuilder.AddElement<Button>(root, "idBtnGrabDown");
            idBtnGrabMove = ViewBuilder.AddElement<Button>(root, "idBtnGrabMove");
            idBtnGrabPause = ViewBuilder.AddElement<Button>(root, "idBtnGrabPause");
            idBtnGrabStop = ViewBuilder.AddElement<Button>(root, "idBtnGrabStop");
            idBtnTest_Home = ViewBuilder.AddElement<Button>(root, "idBtnTest_Home");
            idBtnTest_SetSpeed = ViewBuilder.AddElement<Button>(root, "idBtnTest_SetSpeed");
            idBtnTest_Move = ViewBuilder.AddElement<Button>(root, "idBtnTest_Move");
            idBtnTest_Stop = ViewBuilder.AddElement<Button>(root, "idBtnTest_Stop");
            idBtnTestGripper = ViewBuilder.AddElement<Button>(root, "idBtnTestGripper");
            idBtnRepeatMove = ViewBuilder.AddElement<Button>(root, "idBtnRepeatMove");
            idBtnTestChoice = ViewBuilder.AddElement<Button>(root, "idBtnTestChoice");
            idBtnTestLiqDet = ViewBuilder.AddElement<Button>(root, "idBtnTestLiqDet");
            idBtnTestTip = ViewBuilder.AddElement<Button>(root, "idBtnTestTip");
            idBtnTestGrabRotateHome = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabRotateHome");
            idBtnTestGrabRotateMove = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabRotateMove");
            idBtnTestGrabGripMove = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabGripMove");
            tbGripperCount = ViewBuilder.AddElement<TextBox>(root, "tbGripperCount");

            // The jog handlers tell the motion from the button's caption.
            idBtnZUp.DataContext = "上针测试上Z运动";
            idBtnZDown.DataContext = "上针测试下Z运动";
            idBtnXRight.DataContext = "液面判定上Z运动";
            idBtnXLeft.DataContext = "液面判定下Z运动";
            idBtnUpRight.DataContext = "扇针Z先运动";
            idBtnLeftDown.DataContext = "TIP仓Z运动";
            // The enable toggle reads its state from its caption.
            idBtnXYZPause.Content = vQ9VRRNsZ0psg8E1snv(2540);
            BindPosition(tbXCurPos, nameof(AxisPosX));
            BindPosition(tbYCurPos, nameof(AxisPosY1));
            BindPosition(tbZCurPos, nameof(AxisPosZ1));
            BindPosition(tbDCurPos, nameof(AxisPosS1));
            BindPosition(tbGrabYCurPos, nameof(AxisPosGrabFB));
            BindPosition(tbGrabZCurPos, nameof(AxisPosGrabUD));
            BindPosition(tbGrabRCurPos, nameof(AxisPosGrabRotate));
            BindPosition(tbGrabCurPos, nameof(AxisPosGrab));
            tbPlate.TextChanged += tbPlate_TextChanged;
            listviewPlate.MouseMove += Plate_MouseMove;

            AddButton(root, "btnLoadDefaultData", BtnLoadDefaultData_Click);
            btnSetGlobalSpeed.Click += BtnSetGlobalSpeed_Click;
            AddButton(root, "btnReadSpeed", BtnReadSpeed_Click);
            AddButton(root, "btnShowTips", BtnShowTips_Click);
            AddButton(root, "btnEnableGrabAxes", BtnEnableGrabAxes_Click);
            AddButton(root, "btnChannelOn", btnChannelSwitch_Click);
            AddButton(root, "btnChannelOff", btnChannelSwitch_Click2);
            AddButton(root, "btnGoGrabDestPos", BtnGoGrabDestPos_Click);
            AddButton(root, "btnMoveGrabRDestPos", btnMoveGrabRDestPos_Click);
            AddButton(root, "btnSuckRepeatTest", Single_Axis_Left_Click);
            AddButton(root, "btnSuckVacuumRepeatTest", CalibrationTest_Click);
            foreach (string caption in new[] { "轨道双机Z运动", "轨道双机Z回程运动", "TIP仓YZ运动", "TIP仓YZ回程运动", "流程一", "流程二", "流程三", "流程四" })
            {
                var lobangButton = new Button { Content = caption, DataContext = caption };
                lobangButton.PreviewMouseLeftButtonDown += LobangButton_Click;
                root.Children.Add(lobangButton);
            }
            AddButton(root, "btnPickTip", BtnPickTip_Click);
            AddButton(root, "btnPumpZReturnZero", BtnPumpZReturnZero_Click);
            AddButton(root, "btnLevelTest", BtnLevelTest_Click);
            AddButton(root, "btnSlidingTableCal", BtnSlidingTableCal_Click);
            AddButton(root, "btnSlidingTableTipIO", SlidingTableTipIO_Click);
            AddButton(root, "btnAxisSystemGrippersInit", AxisSystem_If293_Click);
            AddButton(root, "btnGrippersInit", GrippersInit_Click);

            cmbTipNo = ViewBuilder.AddElement<ComboBox>(root, "cmbTipNo");
            cmbTipNo.ItemsSource = new[] { "ZJ1", "ZJ2", "ZJ3", "ZJ4" };
            cmbTipNo.SelectedIndex = 0;
            AddButton(root, "btnMeasure", ComButton_Measure);
            AddButton(root, "btnInputTip", ComButton_InputTip);
            AddButton(root, "btnEjectTip", ComButton_EjectTip);
            cmbChoiceNo = ViewBuilder.AddElement<ComboBox>(root, "cmbChoiceNo");
            cmbChoiceNo.ItemsSource = new[] { "1", "2", "3", "4" };
            AddButton(root, "btnChoice", ComButton_Choice);
            cmbTip = ViewBuilder.AddElement<ComboBox>(root, "cmbTip");
            cmbTip.ItemsSource = new[] { "ZJ1", "ZJ2", "ZJ3", "ZJ4" };
            cmbTipStationNo = ViewBuilder.AddElement<ComboBox>(root, "cmbTipStationNo");
            cmbTipStationNo.ItemsSource = new[] { "1", "2" };
            AddButton(root, "btnUnLoadTip", ComButton_UnLoadTip);
            AddButton(root, "btnLoadChoiceUnloadTest", BtnTest5_Click);
            AddButton(root, "btnUnloadTips", Btn_UnloadTips);

            cboLoadTipsChoiceConfig = ViewBuilder.AddElement<ComboBox>(root, "cboLoadTipsChoiceConfig");
            cboLoadTipsChoiceConfig.ItemsSource = new[] { "配枪工位", "装吸头工位" };
            cboLoadTipsChoiceConfig.SelectionChanged += cboLoadTipsChoiceConfig_SelectionChanged;
            stapan1 = ViewBuilder.AddElement<StackPanel>(root, "stapan1");
            AddParamGrid(stapan1, nameof(m_loadTipsMParamWH), () => m_loadTipsMParamWH);
            AddButton(stapan1, "btnLoadTipsMParamWH", btnLoadTipsMParamWH_Click);
            AddButton(stapan1, "btnAddLoadTipsMParamWH", btnAddLoadTipsMParamWH_Click);
            stapan2 = ViewBuilder.AddElement<StackPanel>(root, "stapan2");
            AddParamGrid(stapan2, nameof(m_choiceMParamWH), () => m_choiceMParamWH);
            cboChoiceMode = ViewBuilder.AddElement<ComboBox>(stapan2, "cboChoiceMode");
            cboChoiceMode.ItemsSource = new[] { "0", "1" };
            cboChoiceMode.SelectedIndex = 0;
            AddButton(stapan2, "btnChoiceMParamWH", btnChoiceMParamWH_Click);
            AddButton(stapan2, "btnAddChoiceMParamWH", btnAddChoiceMParamWH_Click);
            cboLoadTipsChoiceConfig.SelectedIndex = 0;
            AddParamGrid(root, nameof(m_unloadTipsMParamWH), () => m_unloadTipsMParamWH);
            AddButton(root, "btnUnloadTipsMParamWH", btnUnloadTipsMParamWH_Click);
            AddButton(root, "btnAddUnloadTipsMParamWH", btnAddUnloadTipsMParamWH_Click);
            AddParamGrid(root, nameof(m_ultrasonicMParam), () => m_ultrasonicMParam);
            AddButton(root, "btnUltrasonicMParam", btnChoiceMParamWH_Click2);

            CarrierCalibratePosName = ViewBuilder.AddElement<TextBox>(root, "CarrierCalibratePosName");
            CarrierCalibratePosId = ViewBuilder.AddElement<TextBox>(root, "CarrierCalibratePosId");
            ChannelChoicePos = ViewBuilder.AddElement<ComboBox>(root, "ChannelChoicePos");
            ChannelChoicePos.ItemsSource = new[] { "九通道" };
            ChannelChoicePos.SelectedIndex = 0;
            AxisX = ViewBuilder.AddElement<TextBox>(root, "AxisX");
            AxisY = ViewBuilder.AddElement<TextBox>(root, "AxisY");
            RAxis = ViewBuilder.AddElement<TextBox>(root, "RAxis");
            OnceRID = ViewBuilder.AddElement<TextBox>(root, "OnceRID");
            AddButton(root, "btnCarrierCalibratePos", CarrierCalibratePos_Click);

            AttachEventHandlers();
        }

        private static void AddButton(Panel parent, string name, RoutedEventHandler click)
        {
            // The button is kept in no field, so its handler can reach it only through sender.
            ViewBuilder.AddElement<Button>(parent, name).Click += click;
        }

        /// <summary>
        /// A grid that edits a station's parameters; it shows the stored set once a save replaces
        /// the screen's object.
        /// </summary>
        private void AddParamGrid(Panel parent, string property, Func<object> current)
        {
            var grid = new PropertyGrid { SelectedObject = current() };
            parent.Children.Add(grid);
            ((INotifyPropertyChanged)this).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == property)
                {
                    // BeginInvoke queues the swap on the grid's UI thread, and current() is read
                    // there again, so the grid shows whatever object the field holds at that
                    // moment.
                    Dispatcher.BeginInvoke(new Action(() => grid.SelectedObject = current()));
                }
            };
        }

        private static void BindPosition(TextBox box, string property)
        {
            // One-way: the box follows the property through DataContext, and typed text is never
            // written back.
            box.SetBinding(TextBox.TextProperty, new Binding(property) { Mode = BindingMode.OneWay });
        }
    }
}

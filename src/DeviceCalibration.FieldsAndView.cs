/*
 * Holds the calibration screen's state and builds its whole view in code. InitializeComponent puts
 * a WrapPanel inside a ScrollViewer as the Content, creates every named element into it in the
 * order of the calls, and keeps each in its field. It then seeds the few values read before any
 * user input and attaches every handler. Axis positions and moving flags are notified properties
 * for binding, while device components, item lists and flags are plain fields. Buttons with no
 * field are created on the fly and keep only their handler; four of them take their Tag from
 * LoadString.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverManager;
using DriverTest.UIView.Common;
using DriverManager.HXGripper_HC;
using PropertyChanged;
using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;
using DriverLib.Engine;
using LibDeviceUI.Models;

namespace DriverTest.UIView
{/// <summary>
 /// DeviceCalibration.xaml 的交互逻辑
 /// </summary>
    [AddINotifyPropertyChangedInterfaceAttribute]
    public partial class DeviceCalibration : UserControl
    {
        #region 变量定义

        #region 通知界面关闭
        /// <summary>
        /// Lets the host learn that this screen asks to close. It is null while no handler is
        /// attached.
        /// </summary>
        public event EventHandler closeEvent;
        #endregion

        #region 板列表
        /// <summary>
        /// This is a public field, not a property, so Fody raises no change notification for it. It
        /// stays null until a caller assigns a collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> plateCollection = null;
        #endregion

        #region 机械手编号
        /// <summary>
        /// These start null and must be assigned before any member is read through them.
        /// </summary>
        AxesComp MjVWdabiCj = null;
        TipsComp zNbWrYowfP = null;
        GrippersComp kvCWc13kJU = null;
        #endregion

        #region 板下拉框内容
        /// <summary>
        /// Item sources for the selection lists. They are null until filled, so any code that walks
        /// them must expect null.
        /// </summary>
        List<string> armItems = null;
        List<string> headNames = null;
        List<string> channelNames = null;
        List<string> jogMoveSteps = null;
        List<string> tipTestTypes = null;
        List<PositionCoord> positionCoords = null;

        #endregion

        /// <summary>The plate configuration file.</summary>
        string plateConfigFile;

        /// <summary>The selected channel, from 1.</summary>
        int selectedChannel;

        string driverError = null;

        bool isConnect = false;
        bool isBusy = false;     
      

        #region 步进电机坐标和移动状态

        /// <summary>
        /// The class attribute makes PropertyChanged.Fody weave change notification into these
        /// public auto-properties, so bindings to them refresh whenever a value is set.
        /// </summary>
        public float AxisPosX { get; set; }
        public float AxisPosY1 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosS1 { get; set; }
        public float AxisPosY2 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS2 { get; set; }
        public float AxisPosGrab { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }

        /// <summary>
        /// True while the matching axis is moving. These carry the same woven notification as the
        /// positions above.
        /// </summary>
        public bool AxisIsMoveX { get; set; }
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }
        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }
        #endregion

        #region 夹爪

        /// <summary>
        /// Zero until a gripper count is set.
        /// </summary>
        int gripperNumber = 0;

        /// <summary>
        /// Unlike the null component fields above, this bus object is created together with the
        /// control, so it exists before InitializeComponent runs.
        /// </summary>
        HCMotorDriverBus enRWY263v6 = new HCMotorDriverBus();

        bool isTestGripperAlone = false;

        #endregion

        #endregion

        #region 界面控件
        /// <summary>
        /// These are filled in by InitializeComponent from the named elements in the XAML. Each one
        /// stays null until the constructor has made that call.
        /// </summary>
        internal Button btnClose;
        /// <summary>
        /// Its Click runs Cartridge_MouseDown, which therefore fires on release, not on press.
        /// </summary>
        internal Button idBtnMethodTest;
        internal CheckBox chkDebugMode;
        internal TextBox tbGlobalSpeed;
        /// <summary>
        /// Click runs ButtonBase_OnClick1.
        /// </summary>
        internal Button btnSetGlobalSpeed;
        internal Button btnConnect;
        internal TextBox tbConnectStatus;
        internal ListView listviewPlate;
        /// <summary>
        /// Selection changes go to ComboBox_SelectionChanged.
        /// </summary>
        internal ComboBox idArmComboBox;
        /// <summary>
        /// Has two handlers: TextBox_TextChanged on every edit and TextBox_MouseMove while the
        /// pointer moves over it.
        /// </summary>
        internal TextBox tbPlate;
        internal CheckBox chkIsGrabHold;
        internal ComboBox cmbLabwareName;
        internal RadioButton rbPos1;
        internal TextBox tbXMovePos1;
        internal TextBox tbYMovePos1;
        internal TextBox tbZMovePos1;
        internal TextBox tbRMovePos1;
        internal RadioButton rbPos2;
        internal TextBox tbXMovePos2;
        internal TextBox tbYMovePos2;
        internal TextBox tbZMovePos2;
        internal TextBox tbRMovePos2;
        internal RadioButton rbPos3;
        internal TextBox tbXMovePos3;
        internal TextBox tbYMovePos3;
        internal TextBox tbZMovePos3;
        internal TextBox tbRMovePos3;
        internal RadioButton rbPos4;
        internal TextBox tbXMovePos4;
        internal TextBox tbYMovePos4;
        internal TextBox tbZMovePos4;
        internal TextBox tbRMovePos4;
        /// <summary>
        /// Click runs an async lambda that awaits move_click, so the UI thread stays free while the
        /// move is awaited.
        /// </summary>
        internal Button idBtnMoveTo;
        /// <summary>
        /// Click runs SetPicking; the next two buttons run SetSlot_Click and
        /// SavePositionButton_Click.
        /// </summary>
        internal Button idBtnEdit;
        internal Button idBtnTeach;
        internal Button idBtnCalculate;
        internal CheckBox chkPitchCheckAndApply;
        /// <summary>
        /// Click runs sendInstruction_Click.
        /// </summary>
        internal Button idBtnCheckAndApply;
        /// <summary>
        /// head changes go to head_SelectionChanged, and channel changes go to
        /// CboxConferenceType_SelectionChanged.
        /// </summary>
        internal ComboBox head;
        internal ComboBox channel;
        internal TextBox tbXCurPos;
        internal TextBox tbYCurPos;
        internal TextBox tbZCurPos;
        internal TextBox tbDCurPos;
        internal TextBlock tbXMoveStatus;
        internal TextBox tbXDestPos;
        internal TextBlock tbYMoveStatus;
        internal TextBox tbYDestPos;
        internal TextBlock tbZMoveStatus;
        internal TextBox tbZDestPos;
        internal TextBlock tbDMoveStatus;
        internal TextBox tbDDestPos;
        /// <summary>
        /// Jog button tagged "Z+". All eight jog buttons share JogButton_MouseDown, which tells
        /// them apart only by Tag. The preview event is used because Button itself handles the
        /// bubbling MouseLeftButtonDown to start its click, so a plain MouseDown handler would not
        /// be called.
        /// </summary>
        internal Button idBtnZUp;
        /// <summary>
        /// Jog tag "Y+"; idBtnLeftDown below carries "Y-".
        /// </summary>
        internal Button idBtnUpRight;
        /// <summary>
        /// Tagged "P+". A full click runs JogButton_MouseDown on press and then btnTipsPipettePress
        /// from Click on release, in that order.
        /// </summary>
        internal Button idBtnAspirate;
        /// <summary>
        /// Tagged "P-"; as with the aspirate button, the press runs JogButton_MouseDown and the
        /// release runs btnTipsDispensePress.
        /// </summary>
        internal Button idBtnDispense;
        internal Button idBtnTipEmpty;
        /// <summary>
        /// Click runs btnCheckTipPress; idBtnDropDiti below runs btnDropTipPress.
        /// </summary>
        internal Button idBtnCheckTip;
        internal Button idBtnDropDiti;
        /// <summary>
        /// Jog tag "X-"; idBtnXRight carries "X+".
        /// </summary>
        internal Button idBtnXLeft;
        internal Button idBtnXRight;
        internal Button idBtnLeftDown;
        /// <summary>
        /// Jog tag "Z-".
        /// </summary>
        internal Button idBtnZDown;
        internal ComboBox JogMoveStep;
        internal CheckBox chkLiquidVolume;
        internal TextBox txtLiquidVolume;
        internal ComboBox TipTestType;
        internal Button idBtnXYZMove;
        /// <summary>
        /// Starts with the caption "Pause"; Click runs btnXYZPause_Click.
        /// </summary>
        internal Button idBtnXYZPause;
        /// <summary>
        /// Click runs btnStopPress; idBtnXYZHome below runs HomeButton_Click.
        /// </summary>
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        /// <summary>
        /// Click runs TipTest_Click.
        /// </summary>
        internal Button idBtnTestTips;
        /// <summary>
        /// The gripper elements after this one are added to the root panel like all the others, not
        /// into this grid.
        /// </summary>
        internal Grid gridgripperView;
        internal TextBox tbGrabYCurPos;
        internal TextBox tbGrabZCurPos;
        internal TextBox tbGrabRCurPos;
        internal TextBox tbGrabCurPos;
        internal TextBlock tbGrabYMoveStatus;
        internal TextBlock tbGrabZMoveStatus;
        internal TextBlock tbGrabRMoveStatus;
        internal TextBlock tbGrabMoveStatus;
        internal TextBox tbGrabYDestPos;
        internal TextBox tbGrabZDestPos;
        internal TextBox tbGrabRDestPos;
        internal TextBox tbGrabDestPos;
        internal CheckBox chkIsLoosenFirst;
        internal Grid gridgripperOperate;
        /// <summary>
        /// Tagged "SlopGripperAsync". All eight gripper jog buttons send the press to
        /// Grip_Open_MouseDown and the release to Grip_Close_MouseDown, whichever button it is, so
        /// those handlers choose the motion from the Tag alone.
        /// </summary>
        internal Button idBtnGrabUp;
        internal Button idBtnGrabBack;
        /// <summary>
        /// Tagged "UnnamedTagA"; idBtnGrabOpen carries "Gripper".
        /// </summary>
        internal Button idBtnGrabClose;
        internal Button idBtnGrabOpen;
        /// <summary>
        /// The rotation buttons are tagged "HotelGripper" for clockwise and "HotelGripperAsync2"
        /// for counterclockwise.
        /// </summary>
        internal Button idBtnGrabCWRotate;
        internal Button idBtnGrabCCWRotate;
        internal Button idBtnGrabForward;
        internal Button idBtnGrabDown;
        /// <summary>
        /// Click runs MoveToGrabPositionButton_Click.
        /// </summary>
        internal Button idBtnGrabMove;
        internal Button idBtnGrabPause;
        internal Button idBtnGrabStop;
        internal Button idBtnTest_Home;
        internal Button idBtnTest_SetSpeed;
        internal Button idBtnTest_Move;
        internal Button idBtnTest_Stop;
        /// <summary>
        /// Click calls DeviceCalibrationBusiness through a lambda, dropping the sender and event
        /// arguments.
        /// </summary>
        internal Button idBtnTestGripper;
        internal Button idBtnRepeatMove;
        internal Button idBtnTestChoice;
        internal Button idBtnTestLiqDet;
        internal Button idBtnTestTip;
        internal Button idBtnTestGrabRotateHome;
        /// <summary>
        /// Click runs btnGrabRMove_Click.
        /// </summary>
        internal Button idBtnTestGrabRotateMove;
        internal Button idBtnTestGrabGripMove;
        internal TextBox tbGripperCount;

        // Elements the other pieces use.
        // DeviceCalibration.HomeAndTAxis.cs
        internal ControlNetwork controlNetwork;
        /// <summary>
        /// Seeded with MethodAction.Instance.ArmIds and index 0, so the first arm id is chosen
        /// before any user pick. cbTipChoiceArmId and cbTipChoiceArmIdWH share that same collection
        /// object.
        /// </summary>
        internal ComboBox armIndex;
        internal CheckBox absPosCb;
        internal NumericUpDown tb_absPos;
        internal CheckBox tChoice;
        internal NumericUpDown tb_xyspeed;
        internal NumericUpDown tb_zspeed;
        internal NumericUpDown tb_jspeed;
        /// <summary>
        /// Seeded with the float 0, so code that reads Content before any measurement finds a boxed
        /// float, not null, and a cast to float then works.
        /// </summary>
        internal Label zhight_mic_cal;
        /// <summary>
        /// A circle of radius 5 at (0, 0), shown by a Path named hmicView that has no field, so
        /// this geometry is the only handle kept to that marker.
        /// </summary>
        internal EllipseGeometry hmic;
        // DeviceCalibration.TipHandling.cs
        internal Button btnXYZJogPause;
        // DeviceCalibration.EncoderAndTests.cs, DeviceCalibration.SlotAndTransport.cs
        internal TextBlock KxMessageBox;
        internal TextBox txtSlot;
        // DeviceCalibration.MachineActions.cs
        internal TextBox TxtUpUpPos;
        internal ComboBox cbHead;
        internal TextBox txtboxChoicePinNumber;
        internal TextBox tbShuadaidianchuliang;
        internal TextBox tbShuadaidianchuliangT1;
        internal TextBox tbShuadaidianchuliangT2;
        internal TextBox tbShuadaidianchuliangT3;
        /// <summary>
        /// Its ItemsSource starts as an empty ObservableCollection&lt;FanXingChoicePinModel&gt;, so
        /// items added to that collection show up without resetting the source.
        /// </summary>
        internal ItemsControl itemsControlChoiceItemList;
        internal CheckBox chkIsUse;
        internal TextBox txtUpCols;
        internal CheckBox chkYDoSecond;
        // DeviceCalibration.TipRanges.cs
        internal MultiSelectComboBox cbChoiceChannel;
        /// <summary>
        /// Like cbChoiceChannel, it lists the channel numbers 1 to 8 with index 0 selected, so
        /// channel 1 is picked until the user changes it.
        /// </summary>
        internal MultiSelectComboBox cbChoiceChannelWH;
        internal ComboBox cbChoiceChoiceLattice;
        internal ComboBox cbChoiceChoiceLatticeRefPoint;
        internal ComboBox cbChoiceChoiceLatticeWH;
        /// <summary>
        /// Lists the numbers 0 and 1 from Enumerable.Range(0, 2), with 0 selected; the WH box below
        /// starts the same way.
        /// </summary>
        internal ComboBox cbChoiceObjectType;
        internal ComboBox cbChoiceObjectTypeWH;
        internal ComboBox cbLatticeNameUl;
        internal ComboBox cbLatticeNameUlWH;
        /// <summary>
        /// Starts on index 0 of the shared arm id collection, as does the WH box below.
        /// </summary>
        internal ComboBox cbTipChoiceArmId;
        internal ComboBox cbTipChoiceArmIdWH;
        internal CheckBox ckCalibrationCalculateShortestWH;
        internal CheckBox ckLoadTipsMove;
        internal CheckBox ckLoadTipsMoveWH;
        internal CheckBox ckUseUltrasonic;
        /// <summary>
        /// These numeric inputs get no value or handler when the view is built, so until set they
        /// hold the NumericUpDown's own starting value.
        /// </summary>
        internal NumericUpDown txChoiceLengthOfGap;
        internal NumericUpDown txChoiceMaxZ_z;
        internal NumericUpDown txChoiceMoveXOffSet_x;
        internal NumericUpDown txChoiceMoveXOffSet_xWH;
        internal NumericUpDown txChoiceMoveXOffSet_y;
        internal NumericUpDown txChoiceMoveXOffSet_yWH;
        internal NumericUpDown txChoiceMoveXOffSet_z;
        internal NumericUpDown txChoiceMoveXOffSet_zWH;
        internal NumericUpDown txChoiceRealLength;
        internal NumericUpDown txChoiceWidthOfGap;
        internal NumericUpDown txLoadTipsMaxZ_z;
        internal NumericUpDown txLoadTipsMoveOffSet_x;
        internal NumericUpDown txLoadTipsMoveOffSet_xWH;
        internal NumericUpDown txLoadTipsMoveOffSet_y;
        internal NumericUpDown txLoadTipsMoveOffSet_yWH;
        internal NumericUpDown txLoadTipsMoveOffSet_z;
        internal NumericUpDown txLoadTipsMoveOffSet_zWH;
        internal NumericUpDown txLoadTipsMoveOffSet_zWH_1;
        internal NumericUpDown txObjectCenterX_ul;
        internal NumericUpDown txObjectCenterX_ulWH;
        internal NumericUpDown txObjectCenterY_ul;
        internal NumericUpDown txObjectCenterY_ulWH;
        internal NumericUpDown txObjectDivideColCount_ul;
        internal NumericUpDown txObjectDivideColCount_ulWH;
        internal NumericUpDown txObjectDividePointA1ToA2_ul;
        internal NumericUpDown txObjectDividePointA1ToA2_ulWH;
        internal NumericUpDown txObjectDividePointA1ToB1_ul;
        internal NumericUpDown txObjectDividePointA1ToB1_ulWH;
        internal NumericUpDown txObjectDividePointA1ToLong_ul;
        internal NumericUpDown txObjectDividePointA1ToLong_ulWH;
        internal NumericUpDown txObjectDividePointA1ToWide_ul;
        internal NumericUpDown txObjectDividePointA1ToWide_ulWH;
        internal NumericUpDown txObjectDividePointX_ul_1;
        internal NumericUpDown txObjectDividePointX_ul_1WH;
        internal NumericUpDown txObjectDividePointX_ul_2;
        internal NumericUpDown txObjectDividePointX_ul_2WH;
        internal NumericUpDown txObjectDividePointY_ul_1;
        internal NumericUpDown txObjectDividePointY_ul_1WH;
        internal NumericUpDown txObjectDividePointY_ul_2;
        internal NumericUpDown txObjectDividePointY_ul_2WH;
        internal NumericUpDown txObjectDivideRowCount_ul;
        internal NumericUpDown txObjectDivideRowCount_ulWH;
        internal NumericUpDown txUnloadTipsMoveOffSet_x;
        internal NumericUpDown txUnloadTipsMoveOffSet_xWH;
        internal NumericUpDown txUnloadTipsMoveOffSet_y;
        internal NumericUpDown txUnloadTipsMoveOffSet_yWH;
        internal NumericUpDown txUnloadTipsMoveOffSet_z;
        internal NumericUpDown txUnloadTipsMoveOffSet_zWH;
        internal NumericUpDown txUnloadTipsMoveOffSet_zWH_1;
        #endregion

        #region 界面
        /// <summary>
        /// The view, built in code: creates every element above, names it and places it.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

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
            controlNetwork = ViewBuilder.AddElement<ControlNetwork>(root, "controlNetwork");
            armIndex = ViewBuilder.AddElement<ComboBox>(root, "armIndex");
            absPosCb = ViewBuilder.AddElement<CheckBox>(root, "absPosCb");
            tb_absPos = ViewBuilder.AddElement<NumericUpDown>(root, "tb_absPos");
            tChoice = ViewBuilder.AddElement<CheckBox>(root, "tChoice");
            tb_xyspeed = ViewBuilder.AddElement<NumericUpDown>(root, "tb_xyspeed");
            tb_zspeed = ViewBuilder.AddElement<NumericUpDown>(root, "tb_zspeed");
            tb_jspeed = ViewBuilder.AddElement<NumericUpDown>(root, "tb_jspeed");
            zhight_mic_cal = ViewBuilder.AddElement<Label>(root, "zhight_mic_cal");
            hmic = new EllipseGeometry(new Point(0, 0), 5, 5);
            ViewBuilder.AddElement<Path>(root, "hmicView").Data = hmic;
            KxMessageBox = ViewBuilder.AddElement<TextBlock>(root, "KxMessageBox");
            txtSlot = ViewBuilder.AddElement<TextBox>(root, "txtSlot");
            TxtUpUpPos = ViewBuilder.AddElement<TextBox>(root, "TxtUpUpPos");
            cbHead = ViewBuilder.AddElement<ComboBox>(root, "cbHead");
            txtboxChoicePinNumber = ViewBuilder.AddElement<TextBox>(root, "txtboxChoicePinNumber");
            tbShuadaidianchuliang = ViewBuilder.AddElement<TextBox>(root, "tbShuadaidianchuliang");
            tbShuadaidianchuliangT1 = ViewBuilder.AddElement<TextBox>(root, "tbShuadaidianchuliangT1");
            tbShuadaidianchuliangT2 = ViewBuilder.AddElement<TextBox>(root, "tbShuadaidianchuliangT2");
            tbShuadaidianchuliangT3 = ViewBuilder.AddElement<TextBox>(root, "tbShuadaidianchuliangT3");
            itemsControlChoiceItemList = ViewBuilder.AddElement<ItemsControl>(root, "itemsControlChoiceItemList");
            chkIsUse = ViewBuilder.AddElement<CheckBox>(root, "chkIsUse");
            txtUpCols = ViewBuilder.AddElement<TextBox>(root, "txtUpCols");
            chkYDoSecond = ViewBuilder.AddElement<CheckBox>(root, "chkYDoSecond");
            cbChoiceChannel = ViewBuilder.AddElement<MultiSelectComboBox>(root, "cbChoiceChannel");
            cbChoiceChannelWH = ViewBuilder.AddElement<MultiSelectComboBox>(root, "cbChoiceChannelWH");
            cbChoiceChoiceLattice = ViewBuilder.AddElement<ComboBox>(root, "cbChoiceChoiceLattice");
            cbChoiceChoiceLatticeRefPoint = ViewBuilder.AddElement<ComboBox>(root, "cbChoiceChoiceLatticeRefPoint");
            cbChoiceChoiceLatticeWH = ViewBuilder.AddElement<ComboBox>(root, "cbChoiceChoiceLatticeWH");
            cbChoiceObjectType = ViewBuilder.AddElement<ComboBox>(root, "cbChoiceObjectType");
            cbChoiceObjectTypeWH = ViewBuilder.AddElement<ComboBox>(root, "cbChoiceObjectTypeWH");
            cbLatticeNameUl = ViewBuilder.AddElement<ComboBox>(root, "cbLatticeNameUl");
            cbLatticeNameUlWH = ViewBuilder.AddElement<ComboBox>(root, "cbLatticeNameUlWH");
            cbTipChoiceArmId = ViewBuilder.AddElement<ComboBox>(root, "cbTipChoiceArmId");
            cbTipChoiceArmIdWH = ViewBuilder.AddElement<ComboBox>(root, "cbTipChoiceArmIdWH");
            ckCalibrationCalculateShortestWH = ViewBuilder.AddElement<CheckBox>(root, "ckCalibrationCalculateShortestWH");
            ckLoadTipsMove = ViewBuilder.AddElement<CheckBox>(root, "ckLoadTipsMove");
            ckLoadTipsMoveWH = ViewBuilder.AddElement<CheckBox>(root, "ckLoadTipsMoveWH");
            ckUseUltrasonic = ViewBuilder.AddElement<CheckBox>(root, "ckUseUltrasonic");
            txChoiceLengthOfGap = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceLengthOfGap");
            txChoiceMaxZ_z = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMaxZ_z");
            txChoiceMoveXOffSet_x = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_x");
            txChoiceMoveXOffSet_xWH = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_xWH");
            txChoiceMoveXOffSet_y = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_y");
            txChoiceMoveXOffSet_yWH = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_yWH");
            txChoiceMoveXOffSet_z = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_z");
            txChoiceMoveXOffSet_zWH = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceMoveXOffSet_zWH");
            txChoiceRealLength = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceRealLength");
            txChoiceWidthOfGap = ViewBuilder.AddElement<NumericUpDown>(root, "txChoiceWidthOfGap");
            txLoadTipsMaxZ_z = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMaxZ_z");
            txLoadTipsMoveOffSet_x = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_x");
            txLoadTipsMoveOffSet_xWH = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_xWH");
            txLoadTipsMoveOffSet_y = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_y");
            txLoadTipsMoveOffSet_yWH = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_yWH");
            txLoadTipsMoveOffSet_z = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_z");
            txLoadTipsMoveOffSet_zWH = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_zWH");
            txLoadTipsMoveOffSet_zWH_1 = ViewBuilder.AddElement<NumericUpDown>(root, "txLoadTipsMoveOffSet_zWH_1");
            txObjectCenterX_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectCenterX_ul");
            txObjectCenterX_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectCenterX_ulWH");
            txObjectCenterY_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectCenterY_ul");
            txObjectCenterY_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectCenterY_ulWH");
            txObjectDivideColCount_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDivideColCount_ul");
            txObjectDivideColCount_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDivideColCount_ulWH");
            txObjectDividePointA1ToA2_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToA2_ul");
            txObjectDividePointA1ToA2_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToA2_ulWH");
            txObjectDividePointA1ToB1_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToB1_ul");
            txObjectDividePointA1ToB1_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToB1_ulWH");
            txObjectDividePointA1ToLong_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToLong_ul");
            txObjectDividePointA1ToLong_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToLong_ulWH");
            txObjectDividePointA1ToWide_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToWide_ul");
            txObjectDividePointA1ToWide_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointA1ToWide_ulWH");
            txObjectDividePointX_ul_1 = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointX_ul_1");
            txObjectDividePointX_ul_1WH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointX_ul_1WH");
            txObjectDividePointX_ul_2 = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointX_ul_2");
            txObjectDividePointX_ul_2WH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointX_ul_2WH");
            txObjectDividePointY_ul_1 = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointY_ul_1");
            txObjectDividePointY_ul_1WH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointY_ul_1WH");
            txObjectDividePointY_ul_2 = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointY_ul_2");
            txObjectDividePointY_ul_2WH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDividePointY_ul_2WH");
            txObjectDivideRowCount_ul = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDivideRowCount_ul");
            txObjectDivideRowCount_ulWH = ViewBuilder.AddElement<NumericUpDown>(root, "txObjectDivideRowCount_ulWH");
            txUnloadTipsMoveOffSet_x = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_x");
            txUnloadTipsMoveOffSet_xWH = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_xWH");
            txUnloadTipsMoveOffSet_y = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_y");
            txUnloadTipsMoveOffSet_yWH = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_yWH");
            txUnloadTipsMoveOffSet_z = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_z");
            txUnloadTipsMoveOffSet_zWH = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_zWH");
            txUnloadTipsMoveOffSet_zWH_1 = ViewBuilder.AddElement<NumericUpDown>(root, "txUnloadTipsMoveOffSet_zWH_1");

            // Contents the code reads before anything fills them.
            zhight_mic_cal.Content = 0f;
            idBtnXYZPause.Content = "Pause";
            armIndex.ItemsSource = MethodAction.Instance.ArmIds;
            armIndex.SelectedIndex = 0;
            cbTipChoiceArmId.ItemsSource = MethodAction.Instance.ArmIds;
            cbTipChoiceArmId.SelectedIndex = 0;
            cbTipChoiceArmIdWH.ItemsSource = MethodAction.Instance.ArmIds;
            cbTipChoiceArmIdWH.SelectedIndex = 0;
            cbChoiceChannel.ItemsSource = Enumerable.Range(1, 8).ToList();
            cbChoiceChannel.SelectedIndex = 0;
            cbChoiceChannelWH.ItemsSource = Enumerable.Range(1, 8).ToList();
            cbChoiceChannelWH.SelectedIndex = 0;
            cbChoiceObjectType.ItemsSource = Enumerable.Range(0, 2).ToList();
            cbChoiceObjectType.SelectedIndex = 0;
            cbChoiceObjectTypeWH.ItemsSource = Enumerable.Range(0, 2).ToList();
            cbChoiceObjectTypeWH.SelectedIndex = 0;
            itemsControlChoiceItemList.ItemsSource = new ObservableCollection<FanXingChoicePinModel>();

            // The handlers, element by element.
            Loaded += UIView_Loaded;
            Loaded += (sender, e) =>
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing -= Window_Closing;
                    window.Closing += Window_Closing;
                }
            };
            btnClose.Click += btnClose_Click;
            idBtnMethodTest.Click += Cartridge_MouseDown;
            btnSetGlobalSpeed.Click += ButtonBase_OnClick1;
            btnConnect.Click += btnConnect_Click;
            listviewPlate.SelectionChanged += ListViewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += ComboBox_SelectionChanged;
            idBtnMoveTo.Click += async (sender, e) => await move_click();
            idBtnEdit.Click += SetPicking;
            idBtnTeach.Click += SetSlot_Click;
            idBtnCalculate.Click += SavePositionButton_Click;
            idBtnCheckAndApply.Click += sendInstruction_Click;
            head.SelectionChanged += head_SelectionChanged;
            channel.SelectionChanged += CboxConferenceType_SelectionChanged;
            tbPlate.TextChanged += TextBox_TextChanged;
            tbPlate.MouseMove += TextBox_MouseMove;

            // The arm's jog buttons, one axis direction each (the Tag); a jog ends at once on
            // release, so only the press is handled.
            var jogButtons = new[]
            {
                (idBtnXRight, "X+"), (idBtnXLeft, "X-"), (idBtnUpRight, "Y+"), (idBtnLeftDown, "Y-"),
                (idBtnZUp, "Z+"), (idBtnZDown, "Z-"), (idBtnAspirate, "P+"), (idBtnDispense, "P-"),
            };
            foreach (var (button, tag) in jogButtons)
            {
                button.Tag = tag;
                button.PreviewMouseLeftButtonDown += JogButton_MouseDown;
            }
            idBtnAspirate.Click += btnTipsPipettePress;
            idBtnDispense.Click += btnTipsDispensePress;
            idBtnCheckTip.Click += btnCheckTipPress;
            idBtnDropDiti.Click += btnDropTipPress;
            idBtnXYZMove.Click += idBtnMoveXYZ_Click;
            idBtnXYZPause.Click += btnXYZPause_Click;
            idBtnXYZStop.Click += btnStopPress;
            idBtnXYZHome.Click += HomeButton_Click;
            idBtnTestTips.Click += TipTest_Click;

            // The gripper's jog buttons: the Tag names the axis and direction; a press starts
            // the move and the release ends it.
            var grabButtons = new[]
            {
                (idBtnGrabOpen, "Gripper"), (idBtnGrabClose, "UnnamedTagA"), (idBtnGrabUp, "SlopGripperAsync"),
                (idBtnGrabDown, "HotelGripperAsync"), (idBtnGrabForward, "SlopGripper"), (idBtnGrabBack, "UnnamedTagB"),
                (idBtnGrabCWRotate, "HotelGripper"), (idBtnGrabCCWRotate, "HotelGripperAsync2"),
            };
            foreach (var (button, tag) in grabButtons)
            {
                button.Tag = tag;
                button.PreviewMouseLeftButtonDown += Grip_Open_MouseDown;
                button.PreviewMouseLeftButtonUp += Grip_Close_MouseDown;
            }
            idBtnGrabMove.Click += MoveToGrabPositionButton_Click;
            idBtnTestGripper.Click += (sender, e) => DeviceCalibrationBusiness();
            idBtnTestGrabRotateMove.Click += btnGrabRMove_Click;

            // The jobs that have no element above get their own.
            foreach (int id in new[] { 1828, 1746, 1702, 1854 })
            {
                var movingButton = ViewBuilder.AddElement<Button>(root, "btnMoving" + id);
                movingButton.Tag = LoadString(id);
                movingButton.PreviewMouseLeftButtonDown += MovingBtn;
            }
            ViewBuilder.AddElement<Button>(root, "btnAxisAllHome").Click += AxisAllHome;
            ViewBuilder.AddElement<Button>(root, "btnHomeAndDispose").Click += Button_Click_1;
            ViewBuilder.AddElement<Button>(root, "btnCalibrateTAxis").Click += Button_Click_2;
            ViewBuilder.AddElement<Button>(root, "btnHomeSelectedAxis").Click += (sender, e) => HomeSelectedAxis();
            ViewBuilder.AddElement<Button>(root, "btnStopMove").Click += StopMoveButton_Click;
            // The second pause button keeps its own state in its caption, moving at first.
            btnXYZJogPause = ViewBuilder.AddElement<Button>(root, "btnXYZJogPause");
            btnXYZJogPause.Content = "XYZ运动正常";
            btnXYZJogPause.Click += btnXYZJogPress;
            ViewBuilder.AddElement<Button>(root, "btnGripperClose").Click += GripperCloseButton_Click;
            ViewBuilder.AddElement<Button>(root, "btnGripperOpen").Click += GripperOpenButton_Click;
            ViewBuilder.AddElement<Button>(root, "btnTurnAround").Click += btnTurnAroundPress;
            ViewBuilder.AddElement<Button>(root, "btnTurnClockwise").Click += btnTurncClockwisePress;
            ViewBuilder.AddElement<Button>(root, "btnTurnCounterclockwise").Click += btnTurncCounterclockwisePress;
            ViewBuilder.AddElement<Button>(root, "btnGripperAngleCalibration").Click += GripperAngleCalibrationButton_Click;
            ViewBuilder.AddElement<Button>(root, "btnNeedleMoveA").Click += NeedleMoveAS_Click;
            ViewBuilder.AddElement<Button>(root, "btnNeedleMoveB").Click += NeedleMoveBS_Click;
            ViewBuilder.AddElement<Button>(root, "btnNeedleMoveC").Click += NeedleMoveCS_Click;
            ViewBuilder.AddElement<Button>(root, "btnEncoderSetFirstAxis").Click += ButtonBase_OnClick;
            ViewBuilder.AddElement<Button>(root, "btnEncoderSetBus").Click += EncoderSet;
            ViewBuilder.AddElement<Button>(root, "btnEncoderOn").Click += Odml1_Click;
            ViewBuilder.AddElement<Button>(root, "btnEncoderOff").Click += Odml2_Click;
            ViewBuilder.AddElement<Button>(root, "btnEncoderOnTest").Click += Odml8;
            ViewBuilder.AddElement<Button>(root, "btnEncoderOffTest").Click += Odml9;
            ViewBuilder.AddElement<Button>(root, "btnWashTips").Click += ButtonBase_OnClick2;
            ViewBuilder.AddElement<Button>(root, "btnTipTrayNotice").Click += ButtonBase_OnClick3;
            ViewBuilder.AddElement<Button>(root, "btnDriverMaxSpeed").Click += ButtonBase_OnClick4;
            ViewBuilder.AddElement<Button>(root, "btnTipSensor").Click += ButtonBase_OnClick6;
            ViewBuilder.AddElement<Button>(root, "btnCalibrationZPos").Click += btnCalibrationZPos_Click;
            ViewBuilder.AddElement<Button>(root, "btnMeasureUP").Click += btnMeasureUP_Click;
            ViewBuilder.AddElement<Button>(root, "btnLoadTip").Click += btnLoadTip_Click;
            ViewBuilder.AddElement<CheckBox>(root, "chkChoiceAll").Click += CHeckBoxChoiceAll_Click;
            ViewBuilder.AddElement<Button>(root, "btnChoice").Click += btnChoice_Click;
            ViewBuilder.AddElement<Button>(root, "btnUnloading").Click += btnUnloading_Click;
            ViewBuilder.AddElement<Button>(root, "btnCalibrationGrabPosition").Click += CalibrationGrabPositionClick;
            ViewBuilder.AddElement<Button>(root, "btnMoveSlot").Click += BtnMoveSlot_Click;
            ViewBuilder.AddElement<Button>(root, "btnYPlateCalswait").Click += BtnYPlateCalswait_Click;
            ViewBuilder.AddElement<Button>(root, "btnYPlateCalstart").Click += BtnYPlateCalstart_Click;
            ViewBuilder.AddElement<Button>(root, "btnYPlateCalstop").Click += btnYPlateCalstop_Click;
            ViewBuilder.AddElement<Button>(root, "btnCallM0").Click += CallM0_Click;
            ViewBuilder.AddElement<Button>(root, "btnCallM1").Click += CallM1_Click;
            ViewBuilder.AddElement<Button>(root, "btnCallM2").Click += CallM2_Click;
            ViewBuilder.AddElement<Button>(root, "btnCallM3").Click += CallM3_Click;
            ViewBuilder.AddElement<Button>(root, "btnIntoTheOven").Click += btnIntoTheOven_Click;
            ViewBuilder.AddElement<Button>(root, "btnUploadxy").Click += uploadxy_Click;
            ViewBuilder.AddElement<Button>(root, "btnLoadTipsMove").Click += btnLoadTipsMove_Click;
            ViewBuilder.AddElement<Button>(root, "btnUltrasonicCalibration").Click += btnUltrasonicCalibration_Click;
            ViewBuilder.AddElement<Button>(root, "btnChoiceAction").Click += btnChoiceAction_Click;
            ViewBuilder.AddElement<Button>(root, "btnUnLoadTipsMove").Click += btnUnLoadTipsMove_Click;
        }
        #endregion
    }
}

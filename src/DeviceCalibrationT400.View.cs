/*
 * Lays out the T400 calibration screen in code. Shared controls are already held in fields;
 * PlaceElement names and captions each one and adds it to one WrapPanel, which sits in a
 * ScrollViewer. The region, count and tip-setting controls are then made with
 * ViewBuilder.AddElement. Captions and jog Tags follow, and the scan panel's controls are bound to
 * its lists or copy their values into fields through lambdas. Loaded later runs HookWindowEvents,
 * which ties the screen to its window's activation and closing.
 */
namespace DriverTest.UIView
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The view of the T400 screen, built in code: its elements in a wrapping panel;
    /// InitializeLayoutEvents wires them.
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// First of five RegionComboBox fields. They are made after the PlaceElement calls, so they
        /// appear after the shared controls.
        /// </summary>
        internal RegionComboBox Cbo_ChannelCorrectionPos;
        internal RegionComboBox Cbo_TipRegion;
        internal RegionComboBox Cbo_tipDestRegion;
        internal RegionComboBox Cbo_Arm_Asp_Src_Pos;
        internal RegionComboBox Cbo_Arm_dispense_Src_Pos;
        internal ComboBox Cbo_ChannelCorrectionChannelsGrid;
        internal ComboBox Cbo_LabWareArea;
        internal ComboBox Cbo_TipRow;
        internal ComboBox Cbo_TipColumn;
        internal ComboBox Cbo_tipDestRow;
        internal ComboBox Cbo_tipDestColumn;
        internal ComboBox Cbo_Arm_Asp_Loc_row;
        internal ComboBox Cbo_Arm_Asp_Loc_column;
        internal ComboBox Cbo_Arm_dispense_Loc_row;
        internal ComboBox Cbo_Arm_dispense_Loc_column;
        /// <summary>
        /// hvR lists rjT, jS1rLo7qOq106uqD0iHz lists unloadArmIds, and rjz and rlq both show rjs;
        /// each starts at index 0.
        /// </summary>
        internal ComboBox hvR;
        internal ComboBox rjz;
        internal ComboBox rjR;
        internal ComboBox rlq;
        internal ComboBox hQ0;
        internal ComboBox jS1rLo7qOq106uqD0iHz;
        /// <summary>
        /// A NumericUpDown despite its prefix.
        /// </summary>
        internal NumericUpDown Cbo_arm_open_src;
        internal NumericUpDown Cbo_arm_open_des;
        internal NumericUpDown Num_AspirateChannelCorrectionChannelsGrid;
        internal NumericUpDown Num_AspirateChannelCorrectionSpeed;
        internal NumericUpDown Num_AspirateChannelCorrectionVolume;
        internal NumericUpDown Num_TipsType;
        internal NumericUpDown Num_TipsTypeAsp_Don;
        internal NumericUpDown Num_汽车座椅_翻转前;
        internal NumericUpDown Num_汽车座椅_翻转后;
        internal NumericUpDown tipLoad_Speed;
        internal NumericUpDown tipLoad_Clearance;
        internal NumericUpDown tipLoad_Space;
        internal NumericUpDown height_Adjustable;
        internal NumericUpDown tipUnload_Speed;
        internal NumericUpDown tipUnload_Clearance;
        internal NumericUpDown tipUnload_Space;
        internal NumericUpDown height_UnloadableAdjustable;
        internal NumericUpDown height_ArmXAdjustableS1;
        internal NumericUpDown height_ArmYAdjustableS1;
        internal NumericUpDown height_ArmAdjustable;
        internal NumericUpDown height_ArmRecovery;
        internal NumericUpDown height_ArmLiquidLevel;
        internal NumericUpDown armAsp_Volume;
        internal NumericUpDown armAsp_Speed;
        internal NumericUpDown armAsp_Clearance;
        internal NumericUpDown armAsp_Space;
        internal NumericUpDown armAsp_Pump;
        internal NumericUpDown armAsp_Mix;
        internal NumericUpDown height_ArmDisXAdjustableS1;
        internal NumericUpDown height_ArmDisYAdjustableS1;
        internal NumericUpDown height_ArmDisAdjustable;
        internal NumericUpDown height_ArmDisRecovery;
        internal NumericUpDown height_ArmDisLiquidLevel;
        internal NumericUpDown Dispense_Tip_Type;
        internal NumericUpDown ArmDispenseVolume;
        internal NumericUpDown ArmDispenseSpeed;
        internal NumericUpDown ArmDispenseClearance;
        internal NumericUpDown ArmDispenseSpace;
        internal NumericUpDown ArmDispensePump;
        internal NumericUpDown ArmDispenseMix;
        internal NumericUpDown height_arm_open_liquid;
        internal NumericUpDown height_arm_open_high;
        internal CheckBox chkVentricalAxisTip;
        internal CheckBox chkVentricalAxisTipDest;
        /// <summary>
        /// A CheckBox, not a ComboBox like the names beside it.
        /// </summary>
        internal CheckBox rN7;
        /// <summary>
        /// A lambda copies each new DataContext into SelectedObject, so setting or inheriting a
        /// DataContext is how the grid gets its object.
        /// </summary>
        internal HXPropertyGrid wpg;

        /// <summary>
        /// PlaceElement sets Name on each field it is given, so every one must already be non-null,
        /// or it throws. Captions set after placement win: idBtnXYZPause first shows its name, then
        /// "暂停". The riW lambda stores null for empty text, while rs6 and rN6 keep the empty
        /// string. Loaded runs OnLoadIn before HookWindowEvents, the order they were added.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

            PlaceElement(root, btnClose, "btnClose");
            PlaceElement(root, idBtnMethodTest, "idBtnMethodTest");
            PlaceElement(root, chkDebugMode, "chkDebugMode");
            PlaceElement(root, tbGlobalSpeed, "tbGlobalSpeed");
            PlaceElement(root, btnSetGlobalSpeed, "btnSetGlobalSpeed");
            PlaceElement(root, btnConnect, "btnConnect");
            PlaceElement(root, tbConnectStatus, "tbConnectStatus");
            PlaceElement(root, listviewPlate, "listviewPlate");
            PlaceElement(root, idArmComboBox, "idArmComboBox");
            PlaceElement(root, tbPlate, "tbPlate");
            PlaceElement(root, chkIsGrabHold, "chkIsGrabHold");
            PlaceElement(root, tbTeachLabwareName, "tbTeachLabwareName");
            PlaceElement(root, rbPos1, "rbPos1");
            PlaceElement(root, tbXMovePos1, "tbXMovePos1");
            PlaceElement(root, tbYMovePos1, "tbYMovePos1");
            PlaceElement(root, tbZMovePos1, "tbZMovePos1");
            PlaceElement(root, tbRMovePos1, "tbRMovePos1");
            PlaceElement(root, rbPos2, "rbPos2");
            PlaceElement(root, tbXMovePos2, "tbXMovePos2");
            PlaceElement(root, tbYMovePos2, "tbYMovePos2");
            PlaceElement(root, tbZMovePos2, "tbZMovePos2");
            PlaceElement(root, tbRMovePos2, "tbRMovePos2");
            PlaceElement(root, rbPos3, "rbPos3");
            PlaceElement(root, tbXMovePos3, "tbXMovePos3");
            PlaceElement(root, tbYMovePos3, "tbYMovePos3");
            PlaceElement(root, tbZMovePos3, "tbZMovePos3");
            PlaceElement(root, tbRMovePos3, "tbRMovePos3");
            PlaceElement(root, rbPos4, "rbPos4");
            PlaceElement(root, tbXMovePos4, "tbXMovePos4");
            PlaceElement(root, tbYMovePos4, "tbYMovePos4");
            PlaceElement(root, tbZMovePos4, "tbZMovePos4");
            PlaceElement(root, tbRMovePos4, "tbRMovePos4");
            PlaceElement(root, idBtnMoveTo, "idBtnMoveTo");
            PlaceElement(root, idBtnEdit, "idBtnEdit");
            PlaceElement(root, idBtnTeach, "idBtnTeach");
            PlaceElement(root, idBtnCalculate, "idBtnCalculate");
            PlaceElement(root, chkPitchCheckAndApply, "chkPitchCheckAndApply");
            PlaceElement(root, idBtnCheckAndApply, "idBtnCheckAndApply");
            PlaceElement(root, head, "head");
            PlaceElement(root, channel, "channel");
            PlaceElement(root, chkIsContinuouslyJog, "chkIsContinuouslyJog");
            PlaceElement(root, tbXCurPos, "tbXCurPos");
            PlaceElement(root, tbYCurPos, "tbYCurPos");
            PlaceElement(root, tbZCurPos, "tbZCurPos");
            PlaceElement(root, tbDCurPos, "tbDCurPos");
            PlaceElement(root, tbXMoveStatus, "tbXMoveStatus");
            PlaceElement(root, tbXJogMoveStep, "tbXJogMoveStep");
            PlaceElement(root, tbXDestPos, "tbXDestPos");
            PlaceElement(root, tbYMoveStatus, "tbYMoveStatus");
            PlaceElement(root, tbYJogMoveStep, "tbYJogMoveStep");
            PlaceElement(root, tbYDestPos, "tbYDestPos");
            PlaceElement(root, tbZMoveStatus, "tbZMoveStatus");
            PlaceElement(root, tbZJogMoveStep, "tbZJogMoveStep");
            PlaceElement(root, tbZDestPos, "tbZDestPos");
            PlaceElement(root, tbDMoveStatus, "tbDMoveStatus");
            PlaceElement(root, tbSJogMoveStep, "tbSJogMoveStep");
            PlaceElement(root, tbDDestPos, "tbDDestPos");
            PlaceElement(root, idBtnZUp, "idBtnZUp");
            PlaceElement(root, idBtnUpRight, "idBtnUpRight");
            PlaceElement(root, idBtnAspirate, "idBtnAspirate");
            PlaceElement(root, idBtnDispense, "idBtnDispense");
            PlaceElement(root, idBtnTipEmpty, "idBtnTipEmpty");
            PlaceElement(root, idBtnCheckTip, "idBtnCheckTip");
            PlaceElement(root, idBtnDropDiti, "idBtnDropDiti");
            PlaceElement(root, idBtnXLeft, "idBtnXLeft");
            PlaceElement(root, idBtnXRight, "idBtnXRight");
            PlaceElement(root, idBtnLeftDown, "idBtnLeftDown");
            PlaceElement(root, idBtnZDown, "idBtnZDown");
            PlaceElement(root, TipTestType, "TipTestType");
            PlaceElement(root, idBtnXYZMove, "idBtnXYZMove");
            PlaceElement(root, idBtnXYZPause, "idBtnXYZPause");
            PlaceElement(root, idBtnXYZStop, "idBtnXYZStop");
            PlaceElement(root, idBtnXYZHome, "idBtnXYZHome");
            PlaceElement(root, idBtnTest, "idBtnTest");
            PlaceElement(root, idBtnTestTips, "idBtnTestTips");
            PlaceElement(root, gridgripperView, "gridgripperView");
            PlaceElement(root, tbGrabYCurPos, "tbGrabYCurPos");
            PlaceElement(root, tbGrabZCurPos, "tbGrabZCurPos");
            PlaceElement(root, tbGrabRCurPos, "tbGrabRCurPos");
            PlaceElement(root, tbGrabCurPos, "tbGrabCurPos");
            PlaceElement(root, tbGrabYMoveStatus, "tbGrabYMoveStatus");
            PlaceElement(root, tbGrabZMoveStatus, "tbGrabZMoveStatus");
            PlaceElement(root, tbGrabRMoveStatus, "tbGrabRMoveStatus");
            PlaceElement(root, tbGrabMoveStatus, "tbGrabMoveStatus");
            PlaceElement(root, tbGrabYJogMoveStep, "tbGrabYJogMoveStep");
            PlaceElement(root, tbGrabZJogMoveStep, "tbGrabZJogMoveStep");
            PlaceElement(root, tbGrabRJogMoveStep, "tbGrabRJogMoveStep");
            PlaceElement(root, tbGrabJogMoveStep, "tbGrabJogMoveStep");
            PlaceElement(root, tbGrabYDestPos, "tbGrabYDestPos");
            PlaceElement(root, tbGrabZDestPos, "tbGrabZDestPos");
            PlaceElement(root, tbGrabRDestPos, "tbGrabRDestPos");
            PlaceElement(root, tbGrabDestPos, "tbGrabDestPos");
            PlaceElement(root, chkIsLoosenFirst, "chkIsLoosenFirst");
            PlaceElement(root, gridgripperOperate, "gridgripperOperate");
            PlaceElement(root, idBtnGrabUp, "idBtnGrabUp");
            PlaceElement(root, idBtnGrabBack, "idBtnGrabBack");
            PlaceElement(root, idBtnGrabClose, "idBtnGrabClose");
            PlaceElement(root, idBtnGrabOpen, "idBtnGrabOpen");
            PlaceElement(root, idBtnGrabCWRotate, "idBtnGrabCWRotate");
            PlaceElement(root, idBtnGrabCCWRotate, "idBtnGrabCCWRotate");
            PlaceElement(root, idBtnGrabForward, "idBtnGrabForward");
            PlaceElement(root, idBtnGrabDown, "idBtnGrabDown");
            PlaceElement(root, idBtnGrabMove, "idBtnGrabMove");
            PlaceElement(root, idBtnGrabPause, "idBtnGrabPause");
            PlaceElement(root, idBtnGrabStop, "idBtnGrabStop");
            PlaceElement(root, idBtnTest_Home, "idBtnTest_Home");
            PlaceElement(root, idBtnTest_SetSpeed, "idBtnTest_SetSpeed");
            PlaceElement(root, idBtnTest_Move, "idBtnTest_Move");
            PlaceElement(root, idBtnTest_Stop, "idBtnTest_Stop");
            PlaceElement(root, idBtnTestGripper, "idBtnTestGripper");
            PlaceElement(root, idBtnRepeatMove, "idBtnRepeatMove");
            PlaceElement(root, idBtnTestChoice, "idBtnTestChoice");
            PlaceElement(root, idBtnTestLiqDet, "idBtnTestLiqDet");
            PlaceElement(root, idBtnTestTip, "idBtnTestTip");
            PlaceElement(root, idBtnTestGrabRotateHome, "idBtnTestGrabRotateHome");
            PlaceElement(root, idBtnTestGrabRotateMove, "idBtnTestGrabRotateMove");
            PlaceElement(root, idBtnTestGrabGripMove, "idBtnTestGrabGripMove");
            PlaceElement(root, tbGripperCount, "tbGripperCount");

            Cbo_ChannelCorrectionPos = ViewBuilder.AddElement<RegionComboBox>(root, "Cbo_ChannelCorrectionPos");
            Cbo_TipRegion = ViewBuilder.AddElement<RegionComboBox>(root, "Cbo_TipRegion");
            Cbo_tipDestRegion = ViewBuilder.AddElement<RegionComboBox>(root, "Cbo_tipDestRegion");
            Cbo_Arm_Asp_Src_Pos = ViewBuilder.AddElement<RegionComboBox>(root, "Cbo_Arm_Asp_Src_Pos");
            Cbo_Arm_dispense_Src_Pos = ViewBuilder.AddElement<RegionComboBox>(root, "Cbo_Arm_dispense_Src_Pos");
            Cbo_ChannelCorrectionChannelsGrid = ViewBuilder.AddElement<ComboBox>(root, "Cbo_ChannelCorrectionChannelsGrid");
            Cbo_LabWareArea = ViewBuilder.AddElement<ComboBox>(root, "Cbo_LabWareArea");
            Cbo_TipRow = ViewBuilder.AddElement<ComboBox>(root, "Cbo_TipRow");
            Cbo_TipColumn = ViewBuilder.AddElement<ComboBox>(root, "Cbo_TipColumn");
            Cbo_tipDestRow = ViewBuilder.AddElement<ComboBox>(root, "Cbo_tipDestRow");
            Cbo_tipDestColumn = ViewBuilder.AddElement<ComboBox>(root, "Cbo_tipDestColumn");
            Cbo_Arm_Asp_Loc_row = ViewBuilder.AddElement<ComboBox>(root, "Cbo_Arm_Asp_Loc_row");
            Cbo_Arm_Asp_Loc_column = ViewBuilder.AddElement<ComboBox>(root, "Cbo_Arm_Asp_Loc_column");
            Cbo_Arm_dispense_Loc_row = ViewBuilder.AddElement<ComboBox>(root, "Cbo_Arm_dispense_Loc_row");
            Cbo_Arm_dispense_Loc_column = ViewBuilder.AddElement<ComboBox>(root, "Cbo_Arm_dispense_Loc_column");
            hvR = ViewBuilder.AddElement<ComboBox>(root, "hvR");
            rjz = ViewBuilder.AddElement<ComboBox>(root, "rjz");
            rjR = ViewBuilder.AddElement<ComboBox>(root, "rjR");
            rlq = ViewBuilder.AddElement<ComboBox>(root, "rlq");
            hQ0 = ViewBuilder.AddElement<ComboBox>(root, "hQ0");
            jS1rLo7qOq106uqD0iHz = ViewBuilder.AddElement<ComboBox>(root, "jS1rLo7qOq106uqD0iHz");
            Cbo_arm_open_src = ViewBuilder.AddElement<NumericUpDown>(root, "Cbo_arm_open_src");
            Cbo_arm_open_des = ViewBuilder.AddElement<NumericUpDown>(root, "Cbo_arm_open_des");
            Num_AspirateChannelCorrectionChannelsGrid = ViewBuilder.AddElement<NumericUpDown>(root, "Num_AspirateChannelCorrectionChannelsGrid");
            Num_AspirateChannelCorrectionSpeed = ViewBuilder.AddElement<NumericUpDown>(root, "Num_AspirateChannelCorrectionSpeed");
            Num_AspirateChannelCorrectionVolume = ViewBuilder.AddElement<NumericUpDown>(root, "Num_AspirateChannelCorrectionVolume");
            Num_TipsType = ViewBuilder.AddElement<NumericUpDown>(root, "Num_TipsType");
            Num_TipsTypeAsp_Don = ViewBuilder.AddElement<NumericUpDown>(root, "Num_TipsTypeAsp_Don");
            Num_汽车座椅_翻转前 = ViewBuilder.AddElement<NumericUpDown>(root, "Num_汽车座椅_翻转前");
            Num_汽车座椅_翻转后 = ViewBuilder.AddElement<NumericUpDown>(root, "Num_汽车座椅_翻转后");
            tipLoad_Speed = ViewBuilder.AddElement<NumericUpDown>(root, "tipLoad_Speed");
            tipLoad_Clearance = ViewBuilder.AddElement<NumericUpDown>(root, "tipLoad_Clearance");
            tipLoad_Space = ViewBuilder.AddElement<NumericUpDown>(root, "tipLoad_Space");
            height_Adjustable = ViewBuilder.AddElement<NumericUpDown>(root, "height_Adjustable");
            tipUnload_Speed = ViewBuilder.AddElement<NumericUpDown>(root, "tipUnload_Speed");
            tipUnload_Clearance = ViewBuilder.AddElement<NumericUpDown>(root, "tipUnload_Clearance");
            tipUnload_Space = ViewBuilder.AddElement<NumericUpDown>(root, "tipUnload_Space");
            height_UnloadableAdjustable = ViewBuilder.AddElement<NumericUpDown>(root, "height_UnloadableAdjustable");
            height_ArmXAdjustableS1 = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmXAdjustableS1");
            height_ArmYAdjustableS1 = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmYAdjustableS1");
            height_ArmAdjustable = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmAdjustable");
            height_ArmRecovery = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmRecovery");
            height_ArmLiquidLevel = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmLiquidLevel");
            armAsp_Volume = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Volume");
            armAsp_Speed = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Speed");
            armAsp_Clearance = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Clearance");
            armAsp_Space = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Space");
            armAsp_Pump = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Pump");
            armAsp_Mix = ViewBuilder.AddElement<NumericUpDown>(root, "armAsp_Mix");
            height_ArmDisXAdjustableS1 = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmDisXAdjustableS1");
            height_ArmDisYAdjustableS1 = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmDisYAdjustableS1");
            height_ArmDisAdjustable = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmDisAdjustable");
            height_ArmDisRecovery = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmDisRecovery");
            height_ArmDisLiquidLevel = ViewBuilder.AddElement<NumericUpDown>(root, "height_ArmDisLiquidLevel");
            Dispense_Tip_Type = ViewBuilder.AddElement<NumericUpDown>(root, "Dispense_Tip_Type");
            ArmDispenseVolume = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispenseVolume");
            ArmDispenseSpeed = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispenseSpeed");
            ArmDispenseClearance = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispenseClearance");
            ArmDispenseSpace = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispenseSpace");
            ArmDispensePump = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispensePump");
            ArmDispenseMix = ViewBuilder.AddElement<NumericUpDown>(root, "ArmDispenseMix");
            height_arm_open_liquid = ViewBuilder.AddElement<NumericUpDown>(root, "height_arm_open_liquid");
            height_arm_open_high = ViewBuilder.AddElement<NumericUpDown>(root, "height_arm_open_high");
            chkVentricalAxisTip = ViewBuilder.AddElement<CheckBox>(root, "chkVentricalAxisTip");
            chkVentricalAxisTipDest = ViewBuilder.AddElement<CheckBox>(root, "chkVentricalAxisTipDest");
            rN7 = ViewBuilder.AddElement<CheckBox>(root, "rN7");
            wpg = ViewBuilder.AddElement<HXPropertyGrid>(root, "wpg");
            // The grid shows and edits the object it is given as DataContext.
            wpg.DataContextChanged += (sender, e) => wpg.SelectedObject = e.NewValue;

            // Captions the pause handlers toggle on, and the tags the jog handlers switch on.
            idBtnXYZPause.Content = "暂停";
            idBtnGrabPause.Content = "Pause";
            idBtnXRight.Tag = "btnXadd";
            idBtnXLeft.Tag = "btnXdown";
            idBtnUpRight.Tag = "btnYadd";
            idBtnLeftDown.Tag = "btnYdown";
            idBtnZUp.Tag = "btnZadd";
            idBtnZDown.Tag = "btnZdown";
            idBtnAspirate.Tag = "btnZadd2";
            idBtnDispense.Tag = "btnZdown2";
            idBtnGrabUp.Tag = "GrabZ+";
            idBtnGrabDown.Tag = "GrabZ-";
            idBtnGrabForward.Tag = "GrabY+";
            idBtnGrabBack.Tag = "GrabY-";
            idBtnGrabOpen.Tag = "Grab+";
            idBtnGrabClose.Tag = "Grab-";
            idBtnGrabCWRotate.Tag = "GrabR+";
            idBtnGrabCCWRotate.Tag = "GrabR-";
            tbGrabJogMoveStep.Text = "1";
            tbGrabYJogMoveStep.Text = "1";
            tbGrabZJogMoveStep.Text = "1";
            tbGrabRJogMoveStep.Text = "1";

            // The scan panel's lists: arms and channel counts.
            hvR.ItemsSource = rjT;
            jS1rLo7qOq106uqD0iHz.ItemsSource = unloadArmIds;
            rjz.ItemsSource = rjs;
            rlq.ItemsSource = rjs;
            hvR.SelectedIndex = 0;
            jS1rLo7qOq106uqD0iHz.SelectedIndex = 0;
            rjz.SelectedIndex = 0;
            rlq.SelectedIndex = 0;

            // The scan panel's values: each element sets the field of its name. The load and
            // unload pages set up their channels again when the mode changes, as on their load.
            var ricBox = ViewBuilder.AddElement<CheckBox>(root, "ric");
            ricBox.Click += (sender, e) => { ric = ricBox.IsChecked == true; LoadTipsMParam_Loaded(sender, e); UnloadTipsMParam_Loaded(sender, e); };
            var rkkBox = ViewBuilder.AddElement<NumericUpDown>(root, "rkk");
            rkkBox.TextChanged += (sender, e) => rkk = rkkBox.Value;
            var rkzBox = ViewBuilder.AddElement<NumericUpDown>(root, "rkz");
            rkzBox.TextChanged += (sender, e) => rkz = rkzBox.Value;
            var rleBox = ViewBuilder.AddElement<NumericUpDown>(root, "rle");
            rleBox.TextChanged += (sender, e) => rle = rleBox.Value;
            var riWBox = ViewBuilder.AddElement<TextBox>(root, "riW");
            riWBox.TextChanged += (sender, e) => riW = riWBox.Text.Length > 0 ? riWBox.Text : null;
            var rs6Box = ViewBuilder.AddElement<TextBox>(root, "rs6");
            rs6Box.TextChanged += (sender, e) => rs6 = rs6Box.Text;
            var rN6Box = ViewBuilder.AddElement<TextBox>(root, "rN6");
            rN6Box.TextChanged += (sender, e) => rN6 = rN6Box.Text;

            // Elements of the handlers that the layout events above do not wire.
            Loaded += OnLoadIn;
            Loaded += HookWindowEvents;
            gridgripperView.Loaded += Grid_Loaded;
            var cbMoveToPos = ViewBuilder.AddElement<CheckBox>(root, "cbMoveToPos");
            cbMoveToPos.Checked += cbMoveToPos_Checked;
            cbMoveToPos.Unchecked += cbMoveToPos_Unchecked;
            var btnSensorZUp = ViewBuilder.AddElement<Button>(root, "btnSensorZUp");
            btnSensorZUp.Tag = Common.ButtonTag.btnSensorZUp;
            btnSensorZUp.PreviewMouseLeftButtonDown += PPDevice_PreviewMouseDown;
            btnSensorZUp.PreviewMouseLeftButtonUp += PPDevice_PreviewMouseUp;
            var btnSensorZDown = ViewBuilder.AddElement<Button>(root, "btnSensorZDown");
            btnSensorZDown.Tag = Common.ButtonTag.btnSensorZDown;
            btnSensorZDown.PreviewMouseLeftButtonDown += PPDevice_PreviewMouseDown;
            btnSensorZDown.PreviewMouseLeftButtonUp += PPDevice_PreviewMouseUp;
            var btnXFinedUp = ViewBuilder.AddElement<Button>(root, "btnXFinedUp");
            btnXFinedUp.Tag = "X_Fined_Up";
            btnXFinedUp.PreviewMouseLeftButtonUp += Jog_MouseUp;
            var btnXFinedDown = ViewBuilder.AddElement<Button>(root, "btnXFinedDown");
            btnXFinedDown.Tag = "X_Fined_Down";
            btnXFinedDown.PreviewMouseLeftButtonUp += Jog_MouseUp;
            ViewBuilder.AddElement<Button>(root, "btnMoveToCalibrationPoint").Click += BtnMoveToCalibrationPoint_Click;
            ViewBuilder.AddElement<Button>(root, "btnDeviceInitialPosition").Click += BtnDeviceInitialPosition_Click;
            ViewBuilder.AddElement<Button>(root, "btnGripperCaliming").Click += BtnGripperCaliming_Click;
            ViewBuilder.AddElement<Button>(root, "idBtnTest_MoveAsync").Click += OnControllerMoveAsync;
            ViewBuilder.AddElement<Button>(root, "Btn_PlateNew").Click += Btn_PlateNew_OnClick;
            ViewBuilder.AddElement<Button>(root, "CalibrationT4002").Click += CalibrationT4002_Click;
            ViewBuilder.AddElement<Button>(root, "BtnVisionCorrection_EmptyTipCorrection").Click += BtnVisionCorrection_EmptyTipCorrection_Click;
            ViewBuilder.AddElement<Button>(root, "BtnAspEmptyTipCorrection").Click += BtnAspEmptyTipCorrection_Click;
            ViewBuilder.AddElement<Button>(root, "BtnAspTipCorrection").Click += BtnAspTipCorrection_Click;
            ViewBuilder.AddElement<Button>(root, "BtnLiquidUptakeTipHead").Click += BtnLiquidUptakeTipHead_Click;
            ViewBuilder.AddElement<Button>(root, "BtnMachineTransferTipCompensation").Click += BtnMachineTransferTipCompensation_Click;
            ViewBuilder.AddElement<Button>(root, "BtnTH_Transfer_GetHead").Click += BtnTH_Transfer_GetHead_Click;
            ViewBuilder.AddElement<Button>(root, "BtnArmLoad").Click += BtnArmLoad_Click;
            ViewBuilder.AddElement<Button>(root, "BtnArmAsp").Click += BtnArmAsp_Click;
            ViewBuilder.AddElement<Button>(root, "BtnArmDisp").Click += BtnArmDisp_Click;
            ViewBuilder.AddElement<Button>(root, "T400DX").Click += T400DX_Click;
            ViewBuilder.AddElement<Button>(root, "BtnGripOverturn").Click += BtnGripOverturn_Click;
            ViewBuilder.AddElement<Button>(root, "BtnGripGrab").Click += BtnGripGrab_Click;
            ViewBuilder.AddElement<Button>(root, "BtnGrip_THWZ").Click += BtnGrip_THWZ_Click;
            ViewBuilder.AddElement<Button>(root, "BtnGrip_THWZ_End").Click += BtnGrip_THWZ_End_Click;
            ViewBuilder.AddElement<Button>(root, "BtnRotate").Click += BtnRotate_Click;
            ViewBuilder.AddElement<Button>(root, "BtnRotateFront").Click += BtnRotateFront_Click;
            ViewBuilder.AddElement<Button>(root, "BtnRotateEnd").Click += BtnRotateEnd_Click;
            var loadTipsMParam = ViewBuilder.AddElement<Button>(root, "LoadTipsMParam");
            loadTipsMParam.Loaded += LoadTipsMParam_Loaded;
            loadTipsMParam.Click += LoadTipsMParam_Click;
            var unloadTipsMParam = ViewBuilder.AddElement<Button>(root, "UnloadTipsMParam");
            unloadTipsMParam.Loaded += UnloadTipsMParam_Loaded;
            unloadTipsMParam.Click += UnloadTipsMParam_Click;
            ViewBuilder.AddElement<Button>(root, "ChoiceMParam").Click += ChoiceMParam_Click;
            ViewBuilder.AddElement<Button>(root, "findPosButton").Click += findPosButton_Click;
            ViewBuilder.AddElement<Button>(root, "loadChargeButton").Click += loadChargeButton_Click;
            ViewBuilder.AddElement<Button>(root, "unloadChargeButton").Click += unloadChargeButton_Click;
            ViewBuilder.AddElement<Button>(root, "graspButton").Click += graspButton_Click;
        }

        /// <summary>
        /// Follows the window that shows the screen: its activation and its closing.
        /// </summary>
        private void HookWindowEvents(object sender, RoutedEventArgs e)
        {
            // Null while the control is not hosted in a window.
            Window window = Window.GetWindow(this);
            if (window == null)
            {
                // Nothing is attached; a later Loaded tries again.
                return;
            }

            // Removing first keeps exactly one subscription when Loaded fires again, since
            // removing a handler that was never added does nothing.
            window.Activated -= OnActivated;
            window.Activated += OnActivated;
            window.Deactivated -= OnDeactivated;
            window.Deactivated += OnDeactivated;
            window.Closing -= OnClosing;
            window.Closing += OnClosing;
        }

        /// <summary>
        /// Names an element created with its field and adds it to the panel; a content control
        /// shows its name as its caption.
        /// </summary>
        private static void PlaceElement(Panel parent, FrameworkElement element, string name)
        {
            // Set on every element, including TextBoxes and panels.
            element.Name = name;
            // Only content controls such as Button, CheckBox and RadioButton get a caption; a
            // TextBox's text is left as it is.
            if (element is ContentControl contentControl)
            {
                contentControl.Content = name;
            }

            // WPF refuses an element that already has a parent, so each field can be placed only
            // once.
            parent.Children.Add(element);
        }
    }
}

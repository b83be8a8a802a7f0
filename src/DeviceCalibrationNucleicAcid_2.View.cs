/*
 * Builds the whole screen in code. InitializeComponent sets up a name scope and wraps a WrapPanel
 * in a ScrollViewer. It creates every element into its field, tags the jog buttons, seeds the step
 * values and wires the handlers. It then calls BuildStoragePage and adds the unload-tip editor and
 * the tip-loading panel. pltSourceList is bound to cbPlatformType's ItemsSource, so both show the
 * same items.
 */
namespace DriverTest.UIView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using static DriverTest.UIView.ViewBuilder;

    /// <summary>
    /// The view of the screen, built in code: the elements the pieces declare (.ControlsAndWiring) and those
    /// they use beyond them, the tags the jog handlers switch on, and the wiring of every handler.
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        internal TextBox tbGrabLDestPos;

        // The unload-tip parameter editor (.UnloadTipParameters).
        internal ComboBox cbPlatformType;
        internal ComboBox cbStartMode;
        internal ComboBox cbEndMode;
        internal ComboBox cbPlateMode;
        internal TextBox placeZAxis;
        internal TextBox basezAxis;
        internal ListBox pltSourceList;
        internal DataGrid UnloadParamWHDataGrid;

        // Loading tips by a parameter list (.LoadTipsParamList).
        internal ComboBox cBoxArmIDMH;
        internal TextBox TbLoadTipsMHParam;
        internal TextBox TbLoadXMH;
        internal TextBox TbLoadYMH;
        internal TextBox TbLoadPickHeighMH;
        internal TextBox txtLoadModel;
        /// <summary>
        /// picWaste starts at 30, remainWater at 20 and txtLoadModel at 1.
        /// </summary>
        internal TextBox picWaste;
        internal TextBox remainWater;

        /// <summary>
        /// Creates every element, registers the channel boxes A1 to A8 under their names (the
        /// unload-tip editor finds them by name), then wires the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            // The names registered below (A1 to A8) need a name scope, which a view without XAML lacks.
            NameScope.SetNameScope(this, new NameScope());
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

            btnClose = AddElement<Button>(root, nameof(btnClose));
            idBtnMethodTest = AddElement<Button>(root, nameof(idBtnMethodTest));
            chkDebugMode = AddElement<CheckBox>(root, nameof(chkDebugMode));
            tbGlobalSpeed = AddElement<TextBox>(root, nameof(tbGlobalSpeed));
            btnSetGlobalSpeed = AddElement<Button>(root, nameof(btnSetGlobalSpeed));
            btnConnect = AddElement<Button>(root, nameof(btnConnect));
            tbConnectStatus = AddElement<TextBox>(root, nameof(tbConnectStatus));
            listviewPlate = AddElement<ListView>(root, nameof(listviewPlate));
            idArmComboBox = AddElement<ComboBox>(root, nameof(idArmComboBox));
            tbPlate = AddElement<TextBox>(root, nameof(tbPlate));
            cmbArea = AddElement<ComboBox>(root, nameof(cmbArea));
            chkIsGrabHold = AddElement<CheckBox>(root, nameof(chkIsGrabHold));
            tbTeachLabwareName = AddElement<TextBox>(root, nameof(tbTeachLabwareName));
            rbPos1 = AddElement<RadioButton>(root, nameof(rbPos1));
            tbXMovePos1 = AddElement<TextBox>(root, nameof(tbXMovePos1));
            tbOffsetXMovePos1 = AddElement<TextBox>(root, nameof(tbOffsetXMovePos1));
            tbYMovePos1 = AddElement<TextBox>(root, nameof(tbYMovePos1));
            tbOffsetYMovePos1 = AddElement<TextBox>(root, nameof(tbOffsetYMovePos1));
            tbZMovePos1 = AddElement<TextBox>(root, nameof(tbZMovePos1));
            tbOffsetZMovePos1 = AddElement<TextBox>(root, nameof(tbOffsetZMovePos1));
            tbRMovePos1 = AddElement<TextBox>(root, nameof(tbRMovePos1));
            tbOffsetRMovePos1 = AddElement<TextBox>(root, nameof(tbOffsetRMovePos1));
            rbPos2 = AddElement<RadioButton>(root, nameof(rbPos2));
            tbXMovePos2 = AddElement<TextBox>(root, nameof(tbXMovePos2));
            tbOffsetXMovePos2 = AddElement<TextBox>(root, nameof(tbOffsetXMovePos2));
            tbYMovePos2 = AddElement<TextBox>(root, nameof(tbYMovePos2));
            tbOffsetYMovePos2 = AddElement<TextBox>(root, nameof(tbOffsetYMovePos2));
            tbZMovePos2 = AddElement<TextBox>(root, nameof(tbZMovePos2));
            tbOffsetZMovePos2 = AddElement<TextBox>(root, nameof(tbOffsetZMovePos2));
            tbRMovePos2 = AddElement<TextBox>(root, nameof(tbRMovePos2));
            tbOffsetRMovePos2 = AddElement<TextBox>(root, nameof(tbOffsetRMovePos2));
            rbPos3 = AddElement<RadioButton>(root, nameof(rbPos3));
            tbXMovePos3 = AddElement<TextBox>(root, nameof(tbXMovePos3));
            tbOffsetXMovePos3 = AddElement<TextBox>(root, nameof(tbOffsetXMovePos3));
            tbYMovePos3 = AddElement<TextBox>(root, nameof(tbYMovePos3));
            tbOffsetYMovePos3 = AddElement<TextBox>(root, nameof(tbOffsetYMovePos3));
            tbZMovePos3 = AddElement<TextBox>(root, nameof(tbZMovePos3));
            tbOffsetZMovePos3 = AddElement<TextBox>(root, nameof(tbOffsetZMovePos3));
            tbRMovePos3 = AddElement<TextBox>(root, nameof(tbRMovePos3));
            tbOffsetRMovePos3 = AddElement<TextBox>(root, nameof(tbOffsetRMovePos3));
            rbPos4 = AddElement<RadioButton>(root, nameof(rbPos4));
            tbXMovePos4 = AddElement<TextBox>(root, nameof(tbXMovePos4));
            tbOffsetXMovePos4 = AddElement<TextBox>(root, nameof(tbOffsetXMovePos4));
            tbYMovePos4 = AddElement<TextBox>(root, nameof(tbYMovePos4));
            tbOffsetYMovePos4 = AddElement<TextBox>(root, nameof(tbOffsetYMovePos4));
            tbZMovePos4 = AddElement<TextBox>(root, nameof(tbZMovePos4));
            tbOffsetZMovePos4 = AddElement<TextBox>(root, nameof(tbOffsetZMovePos4));
            tbRMovePos4 = AddElement<TextBox>(root, nameof(tbRMovePos4));
            tbOffsetRMovePos4 = AddElement<TextBox>(root, nameof(tbOffsetRMovePos4));
            idBtnMoveTo = AddElement<Button>(root, nameof(idBtnMoveTo));
            idBtnEdit = AddElement<Button>(root, nameof(idBtnEdit));
            idBtnTeach = AddElement<Button>(root, nameof(idBtnTeach));
            idBtnCalculate = AddElement<Button>(root, nameof(idBtnCalculate));
            chkPitchCheckAndApply = AddElement<CheckBox>(root, nameof(chkPitchCheckAndApply));
            idBtnCheckAndApply = AddElement<Button>(root, nameof(idBtnCheckAndApply));
            head = AddElement<ComboBox>(root, nameof(head));
            channel = AddElement<ComboBox>(root, nameof(channel));
            chkIsContinuouslyJog = AddElement<CheckBox>(root, nameof(chkIsContinuouslyJog));
            tbXCurPos = AddElement<TextBox>(root, nameof(tbXCurPos));
            tbYCurPos = AddElement<TextBox>(root, nameof(tbYCurPos));
            tbZCurPos = AddElement<TextBox>(root, nameof(tbZCurPos));
            tbDCurPos = AddElement<TextBox>(root, nameof(tbDCurPos));
            tbXMoveStatus = AddElement<TextBlock>(root, nameof(tbXMoveStatus));
            tbXJogMoveStep = AddElement<TextBox>(root, nameof(tbXJogMoveStep));
            tbXDestPos = AddElement<TextBox>(root, nameof(tbXDestPos));
            tbYMoveStatus = AddElement<TextBlock>(root, nameof(tbYMoveStatus));
            tbYJogMoveStep = AddElement<TextBox>(root, nameof(tbYJogMoveStep));
            tbYDestPos = AddElement<TextBox>(root, nameof(tbYDestPos));
            tbZMoveStatus = AddElement<TextBlock>(root, nameof(tbZMoveStatus));
            tbZJogMoveStep = AddElement<TextBox>(root, nameof(tbZJogMoveStep));
            tbZDestPos = AddElement<TextBox>(root, nameof(tbZDestPos));
            tbDMoveStatus = AddElement<TextBlock>(root, nameof(tbDMoveStatus));
            tbSJogMoveStep = AddElement<TextBox>(root, nameof(tbSJogMoveStep));
            tbDDestPos = AddElement<TextBox>(root, nameof(tbDDestPos));
            idBtnZUp = AddElement<Button>(root, nameof(idBtnZUp));
            idBtnZUp.Tag = "AspirateSample";
            idBtnUpRight = AddElement<Button>(root, nameof(idBtnUpRight));
            idBtnUpRight.Tag = "AspirateReagent";
            idBtnAspirate = AddElement<Button>(root, nameof(idBtnAspirate));
            idBtnAspirate.Tag = "EmptyAspirateZ";
            idBtnDispense = AddElement<Button>(root, nameof(idBtnDispense));
            idBtnDispense.Tag = "EmptyDispenseZ";
            idBtnTipEmpty = AddElement<Button>(root, nameof(idBtnTipEmpty));
            idBtnCheckTip = AddElement<Button>(root, nameof(idBtnCheckTip));
            idBtnDropDiti = AddElement<Button>(root, nameof(idBtnDropDiti));
            idBtnXLeft = AddElement<Button>(root, nameof(idBtnXLeft));
            idBtnXLeft.Tag = "XAxisBackward";
            idBtnXRight = AddElement<Button>(root, nameof(idBtnXRight));
            idBtnXRight.Tag = "XAxisForward";
            idBtnLeftDown = AddElement<Button>(root, nameof(idBtnLeftDown));
            idBtnLeftDown.Tag = "CleanAspirateZ";
            idBtnZDown = AddElement<Button>(root, nameof(idBtnZDown));
            idBtnZDown.Tag = "CleanDispenseZ";
            TipTestType = AddElement<ComboBox>(root, nameof(TipTestType));
            idBtnXYZMove = AddElement<Button>(root, nameof(idBtnXYZMove));
            idBtnXYZPause = AddElement<Button>(root, nameof(idBtnXYZPause));
            idBtnXYZStop = AddElement<Button>(root, nameof(idBtnXYZStop));
            idBtnXYZHome = AddElement<Button>(root, nameof(idBtnXYZHome));
            idBtnTest = AddElement<Button>(root, nameof(idBtnTest));
            idBtnTestTips = AddElement<Button>(root, nameof(idBtnTestTips));
            gridgripperView = AddElement<Grid>(root, nameof(gridgripperView));
            tbGrabYCurPos = AddElement<TextBox>(root, nameof(tbGrabYCurPos));
            tbGrabZCurPos = AddElement<TextBox>(root, nameof(tbGrabZCurPos));
            tbGrabRCurPos = AddElement<TextBox>(root, nameof(tbGrabRCurPos));
            tbGrabCurPos = AddElement<TextBox>(root, nameof(tbGrabCurPos));
            tbGrabYMoveStatus = AddElement<TextBlock>(root, nameof(tbGrabYMoveStatus));
            tbGrabZMoveStatus = AddElement<TextBlock>(root, nameof(tbGrabZMoveStatus));
            tbGrabRMoveStatus = AddElement<TextBlock>(root, nameof(tbGrabRMoveStatus));
            tbGrabMoveStatus = AddElement<TextBlock>(root, nameof(tbGrabMoveStatus));
            tbGrabYJogMoveStep = AddElement<TextBox>(root, nameof(tbGrabYJogMoveStep));
            tbGrabZJogMoveStep = AddElement<TextBox>(root, nameof(tbGrabZJogMoveStep));
            tbGrabRJogMoveStep = AddElement<TextBox>(root, nameof(tbGrabRJogMoveStep));
            tbGrabJogMoveStep = AddElement<TextBox>(root, nameof(tbGrabJogMoveStep));
            tbGrabYDestPos = AddElement<TextBox>(root, nameof(tbGrabYDestPos));
            tbGrabZDestPos = AddElement<TextBox>(root, nameof(tbGrabZDestPos));
            tbGrabRDestPos = AddElement<TextBox>(root, nameof(tbGrabRDestPos));
            tbGrabDestPos = AddElement<TextBox>(root, nameof(tbGrabDestPos));
            tbGrabForce = AddElement<TextBox>(root, nameof(tbGrabForce));
            chkIsLoosenFirst = AddElement<CheckBox>(root, nameof(chkIsLoosenFirst));
            gridgripperOperate = AddElement<Grid>(root, nameof(gridgripperOperate));
            idBtnGrabUp = AddElement<Button>(root, nameof(idBtnGrabUp));
            idBtnGrabUp.Tag = "YU_1940";
            idBtnGrabBack = AddElement<Button>(root, nameof(idBtnGrabBack));
            idBtnGrabBack.Tag = "YD_1970";
            idBtnGrabClose = AddElement<Button>(root, nameof(idBtnGrabClose));
            idBtnGrabClose.Tag = "YU_2068";
            idBtnGrabOpen = AddElement<Button>(root, nameof(idBtnGrabOpen));
            idBtnGrabOpen.Tag = "YU_2036";
            idBtnGrabCWRotate = AddElement<Button>(root, nameof(idBtnGrabCWRotate));
            idBtnGrabCWRotate.Tag = "YU_2136";
            idBtnGrabCCWRotate = AddElement<Button>(root, nameof(idBtnGrabCCWRotate));
            idBtnGrabCCWRotate.Tag = "YU_2098";
            idBtnGrabForward = AddElement<Button>(root, nameof(idBtnGrabForward));
            idBtnGrabForward.Tag = "YU_2006";
            idBtnGrabDown = AddElement<Button>(root, nameof(idBtnGrabDown));
            idBtnGrabDown.Tag = "YU_1914";
            idBtnGrabMove = AddElement<Button>(root, nameof(idBtnGrabMove));
            idBtnGrabPause = AddElement<Button>(root, nameof(idBtnGrabPause));
            idBtnGrabStop = AddElement<Button>(root, nameof(idBtnGrabStop));
            idBtnTest_Home = AddElement<Button>(root, nameof(idBtnTest_Home));
            idBtnTest_SetSpeed = AddElement<Button>(root, nameof(idBtnTest_SetSpeed));
            idBtnTest_Move = AddElement<Button>(root, nameof(idBtnTest_Move));
            idBtnTest_Stop = AddElement<Button>(root, nameof(idBtnTest_Stop));
            idBtnTestGripper = AddElement<Button>(root, nameof(idBtnTestGripper));
            idBtnRepeatMove = AddElement<Button>(root, nameof(idBtnRepeatMove));
            idBtnTestChoice = AddElement<Button>(root, nameof(idBtnTestChoice));
            idBtnTestLiqDet = AddElement<Button>(root, nameof(idBtnTestLiqDet));
            idBtnTestTip = AddElement<Button>(root, nameof(idBtnTestTip));
            idBtnTestGrabRotateHome = AddElement<Button>(root, nameof(idBtnTestGrabRotateHome));
            idBtnTestGrabRotateMove = AddElement<Button>(root, nameof(idBtnTestGrabRotateMove));
            idBtnTestGrabGripMove = AddElement<Button>(root, nameof(idBtnTestGrabGripMove));
            tbGripperCount = AddElement<TextBox>(root, nameof(tbGripperCount));

            tbGrabLDestPos = AddElement<TextBox>(root, nameof(tbGrabLDestPos));

            // The steps and the grip force start with a value, so that a jog or a grip reads a number.
            foreach (TextBox step in new[] { tbXJogMoveStep, tbYJogMoveStep, tbZJogMoveStep, tbSJogMoveStep, tbGrabYJogMoveStep, tbGrabZJogMoveStep, tbGrabRJogMoveStep, tbGrabJogMoveStep })
            {
                step.Text = "1";
            }
            tbGrabForce.Text = "50";

            // The pause button's caption is the one its handler compares with to pause.
            idBtnXYZPause.Content = DGBqYYs6S5e230bjijZ(2540);

            // Continuous jogs: held buttons of their own, the tags their handlers switch on.
            foreach (string tag in new[] { "XLeft", "XRight", "YFront", "YBack" })
            {
                Button jog = AddElement<Button>(root, "btnLocation" + tag);
                jog.Tag = tag;
                jog.PreviewMouseLeftButtonDown += LocationUp_MouseDown;
                jog.PreviewMouseLeftButtonUp += LocationUp_MouseUp;
            }
            Button xForward = AddElement<Button>(root, "btnXAxisForward");
            xForward.Tag = "X轴正向";
            xForward.PreviewMouseLeftButtonDown += Grid_MouseLeftButtonDown;
            xForward.PreviewMouseLeftButtonUp += Grid_MouseLeftButtonUp;
            Button lift = AddElement<Button>(root, "btnLiftUp");
            lift.Tag = "抬升上升";
            lift.PreviewMouseLeftButtonDown += Grid_MouseLeftButtonDown;
            lift.PreviewMouseLeftButtonUp += Grid_MouseLeftButtonUp;

            // The wiring (.ControlsAndWiring) gives these gripper buttons only a press and a release; they step
            // on a click as the other gripper jog buttons do.
            idBtnGrabClose.Click += GrabJogButton_Click;
            idBtnGrabOpen.Click += GrabJogButton_Click;
            idBtnGrabCWRotate.Click += GrabJogButton_Click;
            idBtnGrabCCWRotate.Click += GrabJogButton_Click;

            // The marks of the right and the left teaching area that the device data shows.
            signalList.Add(AddElement<TextBlock>(root, "tbSignalRight"));
            signalList.Add(AddElement<TextBlock>(root, "tbSignalLeft"));

            var tools = new WrapPanel();
            root.Children.Add(tools);
            AddElement<Button>(tools, "btnStopAll").Click += StopAllAxes;
            AddElement<Button>(tools, "btnNucleicLoss2Position").Click += btnNucleicLoss2Position_Click;
            AddElement<Button>(tools, "btnReset").Click += Resset_Click;
            AddElement<Button>(tools, "btnSave").Click += btnSave_Click;
            AddElement<Button>(tools, "btnStopXZ").Click += ParseActionScript_Click;
            AddElement<Button>(tools, "btnAlarmSearchOff").Click += btnAlarmSearchOff_Click;
            AddElement<Button>(tools, "btnAlarmSearchOn").Click += btnAlarmSearchOn_Click;
            AddElement<Button>(tools, "btnRunTipsAxis").Click += btnRunTipsAxis_Click;
            AddElement<Button>(tools, "btnGrabHome").Click += GrabHome_Click;
            AddElement<Button>(tools, "btnRefreshView").Click += ForwardToHandler;
            AddElement<Button>(tools, "btnClampCollapse").Click += btnClampCollapse_Click;
            AddElement<Button>(tools, "btnEnterGrabTipPosition").Click += Button_Click_EnterGrabTipPosition;
            AddElement<Button>(tools, "btnGripTipTest").Click += Button_Click_GripTipTest;
            AddElement<Button>(tools, "btnEnterGrabTipDropPosition").Click += Button_Click_EnterGrabTipDropPosition;
            AddElement<Button>(tools, "btnGripTipDropTest").Click += Button_Click_GripTipDropTest;
            AddElement<Button>(tools, "btnStartExit").Click += Button_Click_Start_Exit;
            AddElement<Button>(tools, "btnLoadTip").Click += Button_Click_LoadTip;
            AddElement<Button>(tools, "btnSetSystemCapacity").Click += Button_Click_SetSystemCapacity;
            AddElement<Button>(tools, "btnUnloadTip").Click += Button_Click_UnloadTip;
            AddElement<Button>(tools, "btnGetDeviceData").Click += btnGetDeviceData_Click;
            AddElement<Button>(tools, "btnLoadTipsMH").Click += OnBtnLoadTipsMHClickFcn;
            AddElement<Button>(tools, "btnnuclearKeyEdg_1").Click += Button_Click_nuclearKeyEdg_1;
            AddElement<Button>(tools, "btnnuclearKeyEdg_2").Click += Button_Click_nuclearKeyEdg_2;
            AddElement<Button>(tools, "btnnuclearKeyEdg_3").Click += Button_Click_nuclearKeyEdg_3;
            AddElement<Button>(tools, "btnnciSrec_1").Click += Button_Click_nciSrec_1;
            AddElement<Button>(tools, "btnnciSrec_2").Click += Button_Click_nciSrec_2;
            AddElement<Button>(tools, "btnnciSrec_3").Click += Button_Click_nciSrec_3;
            AddElement<Button>(tools, "btnnciSzoz_1").Click += Button_Click_nciSzoz_1;
            AddElement<Button>(tools, "btnnciSzoz_2").Click += Button_Click_nciSzoz_2;
            AddElement<Button>(tools, "btnnciSzoz_3").Click += Button_Click_nciSzoz_3;
            AddElement<Button>(tools, "btnNKSJNA1_P_Scz_save").Click += btnNKSJNA1_P_Scz_save_Click;
            AddElement<Button>(tools, "btnNKSJNA1_Tip_Save").Click += btnNKSJNA1_Tip_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA1_P_MFjz_save").Click += btnNKSJNA1_P_MFjz_save_Click;
            AddElement<Button>(tools, "btnNKSJNA1_Po_Azbd_Save").Click += btnNKSJNA1_Po_Azbd_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA1_Tip_zlw_Save").Click += btnNKSJNA1_Tip_zlw_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA2_JzGD_save").Click += btnNKSJNA2_JzGD_save_Click;
            AddElement<Button>(tools, "btnNKSJNA2_Tip_Save").Click += btnNKSJNA2_Tip_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA2_MFJZ_save").Click += btnNKSJNA2_MFJZ_save_Click;
            AddElement<Button>(tools, "btnNKSJNA2_AzBD_Save").Click += btnNKSJNA2_AzBD_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA2_ZLW_Save").Click += btnNKSJNA2_ZLW_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA3_JzGD_save").Click += btnNKSJNA3_JzGD_save_Click;
            AddElement<Button>(tools, "btnNKSJNA3_Tip_Save").Click += btnNKSJNA3_Tip_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA3_MFjz_save").Click += btnNKSJNA3_MFjz_save_Click;
            AddElement<Button>(tools, "btnNKSJNA3_Po_Azbd_Save").Click += btnNKSJNA3_Po_Azbd_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA3_Tip_zlw_Save").Click += btnNKSJNA3_Tip_zlw_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA4_Jz_GD_save").Click += btnNKSJNA4_Jz_GD_save_Click;
            AddElement<Button>(tools, "btnNKSJNA4_Tip_Save").Click += btnNKSJNA4_Tip_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA4_MFjz_save").Click += btnNKSJNA4_MFjz_save_Click;
            AddElement<Button>(tools, "btnNKSJNA4_Po_Azbd_Save").Click += btnNKSJNA4_Po_Azbd_Save_Click;
            AddElement<Button>(tools, "btnNKSJNA4_Tip_zlw_Save").Click += btnNKSJNA4_Tip_zlw_Save_Click;

            BuildStoragePage(root);

            var unloadTipEditor = new WrapPanel();
            root.Children.Add(unloadTipEditor);
            cbPlatformType = AddElement<ComboBox>(unloadTipEditor, nameof(cbPlatformType));
            cbStartMode = AddElement<ComboBox>(unloadTipEditor, nameof(cbStartMode));
            cbEndMode = AddElement<ComboBox>(unloadTipEditor, nameof(cbEndMode));
            cbPlateMode = AddElement<ComboBox>(unloadTipEditor, nameof(cbPlateMode));
            pltSourceList = AddElement<ListBox>(unloadTipEditor, nameof(pltSourceList));
            pltSourceList.DisplayMemberPath = "Name";
            pltSourceList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsControl.ItemsSource)) { Source = cbPlatformType });
            pltSourceList.SelectionChanged += ListBox_SelectionChanged;
            placeZAxis = AddElement<TextBox>(unloadTipEditor, nameof(placeZAxis));
            basezAxis = AddElement<TextBox>(unloadTipEditor, nameof(basezAxis));
            for (int i = 1; i <= 8; i++)
            {
                CheckBox channelBox = AddElement<CheckBox>(unloadTipEditor, "A" + i);
                RegisterName(channelBox.Name, channelBox);
            }
            UnloadParamWHDataGrid = AddElement<DataGrid>(unloadTipEditor, nameof(UnloadParamWHDataGrid));

            var loadTipsMH = new WrapPanel();
            root.Children.Add(loadTipsMH);
            cBoxArmIDMH = AddElement<ComboBox>(loadTipsMH, nameof(cBoxArmIDMH));
            cBoxArmIDMH.ItemsSource = DriverLib.Engine.MethodAction.Instance.ArmIds;
            cBoxArmIDMH.SelectedIndex = 0;
            TbLoadTipsMHParam = AddElement<TextBox>(loadTipsMH, nameof(TbLoadTipsMHParam));
            TbLoadXMH = AddElement<TextBox>(loadTipsMH, nameof(TbLoadXMH));
            TbLoadYMH = AddElement<TextBox>(loadTipsMH, nameof(TbLoadYMH));
            TbLoadPickHeighMH = AddElement<TextBox>(loadTipsMH, nameof(TbLoadPickHeighMH));
            txtLoadModel = AddElement<TextBox>(loadTipsMH, nameof(txtLoadModel));
            picWaste = AddElement<TextBox>(loadTipsMH, nameof(picWaste));
            remainWater = AddElement<TextBox>(loadTipsMH, nameof(remainWater));
            // The tip list (height; channel; a third value; a nonzero fourth, for each channel) and
            // the numbers start with values, so that the load reads numbers.
            TbLoadTipsMHParam.Text = "97.45;1;0;1;";
            TbLoadXMH.Text = "0";
            TbLoadYMH.Text = "0";
            TbLoadPickHeighMH.Text = "0";
            txtLoadModel.Text = "1";
            picWaste.Text = "30";
            remainWater.Text = "20";
        }
    }
}

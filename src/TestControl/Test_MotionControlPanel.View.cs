/*
 * Builds a WPF motion-control test panel entirely in code and sends its clicks to the shared
 * MethodAction instance, always addressing the first entry of its ArmIds list. InitializeComponent
 * creates the named buttons and hands them to CreateRow, which builds one labelled row per axis.
 * It then uses ViewBuilder to add a wrapping strip of test buttons and a parameter text box, and
 * finally attaches click handlers. Within InitializeComponent only the clear-alarm and home
 * buttons of the axis rows get handlers. Most handlers call MethodAction directly on the
 * dispatcher thread. The ADP X home and the gripper Z, rotate and grab alarm resets instead move
 * the call onto the thread pool with Task.Run.
 */
using DriverLib.Engine;
using PropertyChanged;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionControlPanel : UserControl
    {
        /// <summary>
        /// Field names encode arm, action and axis: ADP or Gripper, then the action, then X, Y, Z,
        /// S, Grab or Rotate.
        /// </summary>
        internal GroupBox mainGroupBox;
        /// <summary>
        /// Each button field below is null until InitializeComponent assigns it, so no handler or
        /// layout code may touch these fields before that method has run.
        /// </summary>
        internal Button BtnADPClearAlarmX;
        internal Button BtnADPHomeX;
        internal Button BtnADPMoveLeftX;
        internal Button BtnADPMoveRightX;
        internal Button BtnADPClearAlarmY;
        internal Button BtnADPHomeY;
        internal Button BtnADPMoveForwardY;
        internal Button BtnADPMoveBackwardY;
        internal Button BtnADPClearAlarmZ;
        internal Button BtnADPHomeZ;
        internal Button BtnADPMoveUpZ;
        internal Button BtnADPMoveDownZ;
        internal Button BtnADPClearAlarmS;
        internal Button BtnADPHomeS;
        internal Button BtnADPAspirateS;
        internal Button BtnADPDispenseS;
        internal Button BtnGripperClearAlarmX;
        internal Button BtnGripperHomeX;
        internal Button BtnGripperMoveLeftX;
        internal Button BtnGripperMoveRightX;
        internal Button BtnGripperClearAlarmY;
        internal Button BtnGripperHomeY;
        internal Button BtnGripperMoveForwardY;
        internal Button BtnGripperMoveBackwardY;
        internal Button BtnGripperClearAlarmZ;
        internal Button BtnGripperHomeZ;
        internal Button BtnGripperMoveUpZ;
        internal Button BtnGripperMoveDownZ;
        internal Button BtnGripperClearAlarmGrab;
        internal Button BtnGripperHomeGrab;
        internal Button BtnGripperMoveOpenGrab;
        internal Button BtnGripperMoveCloseGrab;
        internal Button BtnGripperClearAlarmRotate;
        internal Button BtnGripperHomeRotate;
        internal Button BtnGripperMoveForwardRotate;
        internal Button BtnGripperMoveBackwardRotate;
        /// <summary>
        /// Unlike the buttons, this box is created by ViewBuilder inside the test strip, then given
        /// an 80-unit minimum width and the starting text 0.
        /// </summary>
        internal TextBox Textbox_AxisPara;

        /// <summary>
        /// Builds the panel in code: creates every button, lays them out as one row per axis, then
        /// attaches click handlers. Layout comes before handler wiring only by convention; the
        /// buttons exist once created, so the order of these two blocks does not matter.
        /// </summary>
        public void InitializeComponent()
        {
            Unloaded += UserControl_Unloaded;
            Loaded += UserControl_Loaded;

            mainGroupBox = new GroupBox { Header = "Motion Control" };

            BtnADPClearAlarmX = new Button { Content = "Clear Alarm" };
            BtnADPHomeX = new Button { Content = "Home" };
            BtnADPMoveLeftX = new Button { Content = "Left" };
            BtnADPMoveRightX = new Button { Content = "Right" };
            BtnADPClearAlarmY = new Button { Content = "Clear Alarm" };
            BtnADPHomeY = new Button { Content = "Home" };
            BtnADPMoveForwardY = new Button { Content = "Forward" };
            BtnADPMoveBackwardY = new Button { Content = "Backward" };
            BtnADPClearAlarmZ = new Button { Content = "Clear Alarm" };
            BtnADPHomeZ = new Button { Content = "Home" };
            BtnADPMoveUpZ = new Button { Content = "Up" };
            BtnADPMoveDownZ = new Button { Content = "Down" };
            BtnADPClearAlarmS = new Button { Content = "Clear Alarm" };
            BtnADPHomeS = new Button { Content = "Home" };
            BtnADPAspirateS = new Button { Content = "Aspirate" };
            BtnADPDispenseS = new Button { Content = "Dispense" };
            BtnGripperClearAlarmX = new Button { Content = "Clear Alarm" };
            BtnGripperHomeX = new Button { Content = "Home" };
            BtnGripperMoveLeftX = new Button { Content = "Left" };
            BtnGripperMoveRightX = new Button { Content = "Right" };
            BtnGripperClearAlarmY = new Button { Content = "Clear Alarm" };
            BtnGripperHomeY = new Button { Content = "Home" };
            BtnGripperMoveForwardY = new Button { Content = "Forward" };
            BtnGripperMoveBackwardY = new Button { Content = "Backward" };
            BtnGripperClearAlarmZ = new Button { Content = "Clear Alarm" };
            BtnGripperHomeZ = new Button { Content = "Home" };
            BtnGripperMoveUpZ = new Button { Content = "Up" };
            BtnGripperMoveDownZ = new Button { Content = "Down" };
            BtnGripperClearAlarmGrab = new Button { Content = "Clear Alarm" };
            BtnGripperHomeGrab = new Button { Content = "Home" };
            BtnGripperMoveOpenGrab = new Button { Content = "Open" };
            BtnGripperMoveCloseGrab = new Button { Content = "Close" };
            BtnGripperClearAlarmRotate = new Button { Content = "Clear Alarm" };
            BtnGripperHomeRotate = new Button { Content = "Home" };
            BtnGripperMoveForwardRotate = new Button { Content = "Forward" };
            BtnGripperMoveBackwardRotate = new Button { Content = "Backward" };

            StackPanel rows = new StackPanel();
            rows.Children.Add(CreateRow("ADP X", BtnADPClearAlarmX, BtnADPHomeX, BtnADPMoveLeftX, BtnADPMoveRightX));
            rows.Children.Add(CreateRow("ADP Y", BtnADPClearAlarmY, BtnADPHomeY, BtnADPMoveForwardY, BtnADPMoveBackwardY));
            rows.Children.Add(CreateRow("ADP Z", BtnADPClearAlarmZ, BtnADPHomeZ, BtnADPMoveUpZ, BtnADPMoveDownZ));
            rows.Children.Add(CreateRow("ADP S", BtnADPClearAlarmS, BtnADPHomeS, BtnADPAspirateS, BtnADPDispenseS));
            rows.Children.Add(CreateRow("Gripper X", BtnGripperClearAlarmX, BtnGripperHomeX, BtnGripperMoveLeftX, BtnGripperMoveRightX));
            rows.Children.Add(CreateRow("Gripper Y", BtnGripperClearAlarmY, BtnGripperHomeY, BtnGripperMoveForwardY, BtnGripperMoveBackwardY));
            rows.Children.Add(CreateRow("Gripper Z", BtnGripperClearAlarmZ, BtnGripperHomeZ, BtnGripperMoveUpZ, BtnGripperMoveDownZ));
            rows.Children.Add(CreateRow("Gripper Grab", BtnGripperClearAlarmGrab, BtnGripperHomeGrab, BtnGripperMoveOpenGrab, BtnGripperMoveCloseGrab));
            rows.Children.Add(CreateRow("Gripper Rotate", BtnGripperClearAlarmRotate, BtnGripperHomeRotate, BtnGripperMoveForwardRotate, BtnGripperMoveBackwardRotate));
            mainGroupBox.Content = rows;

            WrapPanel tests = new WrapPanel();
            ViewBuilder.AddElement<Button>(tests, "BtnArmBclampReleaseHoming").Click += Button_ArmBclampReleaseHoming;
            ViewBuilder.AddElement<Button>(tests, "BtnADPZReset").Click += Button_ADPZReset;
            ViewBuilder.AddElement<Button>(tests, "BtnADPZ8DownReset").Click += Button_ADPZ8DownReset;
            ViewBuilder.AddElement<Button>(tests, "BtnADPZReset9_16").Click += Button_ADPZReset9_16;
            ViewBuilder.AddElement<Button>(tests, "BtnADPSReset").Click += Button_ADPSReset;
            ViewBuilder.AddElement<Button>(tests, "BtnGripperXAlarmReset").Click += Button_GripperXAlarmReset;
            ViewBuilder.AddElement<Button>(tests, "BtnGripperYAlarmReset").Click += Button_GripperYAlarmReset;
            ViewBuilder.AddElement<Button>(tests, "BtnSimpleMoveAbsolute").Click += BtnSimpleMoveAbsolute_OnClick;
            ViewBuilder.AddElement<Button>(tests, "BtnSimpleMove99999999").Click += Btn_99999999_OnClick;
            ViewBuilder.AddElement<Button>(tests, "BtnSimpleMoveRelative").Click += BtnSimpleMoveRelative_OnClick;
            ViewBuilder.AddElement<Button>(tests, "BtnHoming").Click += Homing_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnAbsMove").Click += AbsMove_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnAutoTension").Click += AutoTension_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnMainMotorPesTestQuery").Click += MainMotor_PesTestQuery_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnMainMotorPesTestStart").Click += MainMotor_PesTestStart_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnMainMotorPesTestEnd").Click += MainMotor_PesTestEnd_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnMainMotorPesTestSet").Click += MainMotor_PesTestSet_Click;
            Textbox_AxisPara = ViewBuilder.AddElement<TextBox>(tests, "Textbox_AxisPara");
            Textbox_AxisPara.MinWidth = 80;
            Textbox_AxisPara.Text = "0";
            ViewBuilder.AddElement<Button>(tests, "BtnInitAxis").Click += Button_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnCleanAxis").Click += Button_Click_1;
            ViewBuilder.AddElement<Button>(tests, "BtnInitAxisWithSpeed").Click += Button_Click_2;
            ViewBuilder.AddElement<Button>(tests, "BtnMovePos").Click += Button_Click_3;
            ViewBuilder.AddElement<Button>(tests, "BtnZero").Click += Button_ZERO_Click;
            ViewBuilder.AddElement<Button>(tests, "BtnReturnHome").Click += Btn_Return_Home;
            ViewBuilder.AddElement<Button>(tests, "BtnReturnStandard").Click += Btn_Return_Standard;
            foreach (FrameworkElement element in tests.Children)
            {
                element.Margin = new Thickness(2);
            }

            StackPanel panels = new StackPanel();
            panels.Children.Add(mainGroupBox);
            panels.Children.Add(new GroupBox { Header = "Tests", Content = tests });
            Content = panels;

            BtnADPClearAlarmX.Click += BtnADPClearAlarmX_Click;
            BtnADPHomeX.Click += BtnADPHomeX_Click;
            BtnADPClearAlarmY.Click += BtnADPClearAlarmY_Click;
            BtnADPHomeY.Click += BtnADPHomeY_Click;
            BtnADPClearAlarmZ.Click += BtnADPClearAlarmZ_Click;
            BtnADPHomeZ.Click += BtnADPHomeZ_Click;
            BtnADPClearAlarmS.Click += BtnADPClearAlarmS_Click;
            BtnADPHomeS.Click += BtnADPHomeS_Click;
            BtnGripperClearAlarmX.Click += BtnGripperClearAlarmX_Click;
            BtnGripperHomeX.Click += BtnGripperHomeX_Click;
            BtnGripperClearAlarmY.Click += BtnGripperClearAlarmY_Click;
            BtnGripperHomeY.Click += BtnGripperHomeY_Click;
            BtnGripperClearAlarmZ.Click += BtnGripperClearAlarmZ_Click;
            BtnGripperHomeZ.Click += BtnGripperHomeZ_Click;
            BtnGripperClearAlarmGrab.Click += BtnGripperClearAlarmGrab_Click;
            BtnGripperHomeGrab.Click += BtnGripperHomeGrab_Click;
            BtnGripperClearAlarmRotate.Click += BtnGripperClearAlarmRotate_Click;
            BtnGripperHomeRotate.Click += BtnGripperHomeRotate_Click;
        }

        /// <summary>
        /// Builds one labelled row per axis. The button order passed in becomes the column order:
        /// clear alarm, home, then the two motion buttons.
        /// </summary>
        private static StackPanel CreateRow(string title, params Button[] buttons)
        {
            // Each axis gets its own horizontal panel, and the caller stacks these panels
            // vertically inside the main group box.
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            // The fixed 100-unit label width keeps the button columns aligned across all rows,
            // since each row is a separate horizontal panel.
            row.Children.Add(new TextBlock { Text = title, Width = 100, VerticalAlignment = VerticalAlignment.Center });
            // Because buttons is a params array, a call with no buttons yields a row holding only
            // the label; every call in InitializeComponent passes four.
            foreach (Button button in buttons)
            {
                // Margin and MinWidth are written onto the caller's buttons, so each button must
                // be placed in only one row.
                button.Margin = new Thickness(2);
                // The 80-unit floor widens short captions such as Up or Home, so the columns line
                // up as long as no caption needs more room than that.
                button.MinWidth = 80;
                row.Children.Add(button);
            }
            return row;
        }

        /// <summary>
        /// Nothing is awaited here, so ADPYHome runs on the dispatcher thread and the panel takes
        /// no input until the call returns.
        /// </summary>
        private async void BtnADPHomeY_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            // ArmIds[0] always picks the first arm; an empty list throws before any command is
            // sent.
            HxResult hxResult = (HxResult)instance.ADPYHome(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// The Z axis uses the same direct pattern, so this call completes before the dispatcher
        /// handles the next click.
        /// </summary>
        private async void BtnADPHomeZ_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPZHome(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// The S axis uses the same direct call; its Aspirate and Dispense buttons receive no
        /// handler in InitializeComponent.
        /// </summary>
        private async void BtnADPHomeS_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPSHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPHomeX_Click(object sender, RoutedEventArgs e)
        {
            // The variable is declared before the lambda so the closure can assign it; the
            // compiler accepts it unassigned because nothing reads it after the await.
            HxResult hxResult;
            // The home command runs on a thread-pool thread, so the dispatcher stays free to
            // repaint while the axis travels. The result is assigned inside the lambda and is not
            // read after the await.
            await Task.Run(() =>
            {
                // ArmIds[0] always addresses the first arm; an empty ArmIds list throws here, and
                // the exception surfaces through the awaited task into this async void handler.
                hxResult = (HxResult)MethodAction.Instance.ADPXHome(MethodAction.Instance.ArmIds[0]);
            });
        }

        /// <summary>
        /// The gripper home handlers for Y, Z, Rotate and X call MethodAction synchronously, so an
        /// exception from an empty ArmIds list reaches the dispatcher without passing through any
        /// awaited task.
        /// </summary>
        private async void BtnGripperHomeY_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperYHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnGripperHomeZ_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperZHome(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// Rotate home follows the same direct call and holds the dispatcher until
        /// GripperRotateHome returns.
        /// </summary>
        private async void BtnGripperHomeRotate_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperRotateHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnGripperHomeGrab_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
        }

        private async void BtnGripperHomeX_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperXHome(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// The ADP alarm resets follow the home-handler pattern: a direct call on the dispatcher
        /// thread with the first arm's id.
        /// </summary>
        private async void BtnADPClearAlarmY_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPYAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPClearAlarmZ_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPZAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPClearAlarmS_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPSAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// The X reset targets the same first arm as every other handler, so on a system with
        /// several arms the other arms cannot be reached through these handlers.
        /// </summary>
        private async void BtnADPClearAlarmX_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPXAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

        /// <summary>
        /// The gripper Y and X resets run synchronously, while the Z, rotate and grab resets use
        /// Task.Run.
        /// </summary>
        private async void BtnGripperClearAlarmY_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperYAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnGripperClearAlarmZ_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult;
            // The reset runs off the UI thread like the X home command, so a slow controller reply
            // does not freeze the panel.
            await Task.Run(() =>
            {
                // Any exception from the reset is rethrown at the await and, because the handler
                // is async void, goes to the dispatcher's unhandled-exception path.
                hxResult = (HxResult)MethodAction.Instance.GripperZAlarmReset(MethodAction.Instance.ArmIds[0]);
            });
        }

        private async void BtnGripperClearAlarmRotate_Click(object sender, RoutedEventArgs e)
        {
            // This follows the same off-thread pattern as the Z reset. Because the dispatcher
            // stays free while the task runs, a second click can start a second reset before the
            // first finishes.
            HxResult hxResult;
            await Task.Run(() =>
            {
                hxResult = (HxResult)MethodAction.Instance.GripperRotateAlarmReset(MethodAction.Instance.ArmIds[0]);
            });
        }

        private async void BtnGripperClearAlarmGrab_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult;
            // The grab reset also awaits a thread-pool task, so the completion order of resets
            // started from different rows is not fixed.
            await Task.Run(() =>
            {
                hxResult = (HxResult)MethodAction.Instance.GripperGrabAlarmReset(MethodAction.Instance.ArmIds[0]);
            });
        }

        private async void BtnGripperClearAlarmX_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.GripperXAlarmReset(MethodAction.Instance.ArmIds[0]);
        }
    }
}

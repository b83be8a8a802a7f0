using DriverLib.Engine;
using DriverManager;
using DriverTest.Base;
using PropertyChanged;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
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
            Content = mainGroupBox;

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
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            // The fixed 100-unit label width keeps the button columns aligned across all rows,
            // since each row is a separate horizontal panel.
            row.Children.Add(new TextBlock { Text = title, Width = 100, VerticalAlignment = VerticalAlignment.Center });
            foreach (Button button in buttons)
            {
                // Margin and MinWidth are written onto the caller's buttons, so each button must
                // be placed in only one row.
                button.Margin = new Thickness(2);
                button.MinWidth = 80;
                row.Children.Add(button);
            }
            return row;
        }

        private async void BtnADPHomeY_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            // ArmIds[0] always picks the first arm; an empty list throws before any command is
            // sent.
            HxResult hxResult = (HxResult)instance.ADPYHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPHomeZ_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPZHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPHomeS_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPSHome(MethodAction.Instance.ArmIds[0]);
        }

        private async void BtnADPHomeX_Click(object sender, RoutedEventArgs e)
        {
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

        private async void BtnADPClearAlarmX_Click(object sender, RoutedEventArgs e)
        {
            MethodAction instance = MethodAction.Instance;
            HxResult hxResult = (HxResult)instance.ADPXAlarmReset(MethodAction.Instance.ArmIds[0]);
        }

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
            HxResult hxResult;
            await Task.Run(() =>
            {
                hxResult = (HxResult)MethodAction.Instance.GripperRotateAlarmReset(MethodAction.Instance.ArmIds[0]);
            });
        }

        private async void BtnGripperClearAlarmGrab_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult;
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

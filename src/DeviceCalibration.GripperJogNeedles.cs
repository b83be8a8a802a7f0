/*
 * Handles events of a device calibration control by turning the sender's Tag into axis commands.
 * Grip_Open_MouseDown starts motion for a Tag, and Grip_Close_MouseDown maps the same Tag values
 * to a stop call on the axis each one started, so the two switches must be edited together. The
 * needle click handlers run long back-and-forth loops on one named axis. Selecting a plate sets
 * which action buttons are enabled and then refreshes the shown positions.
 */
#pragma warning disable 1591

namespace DriverTest.UIView
{
    using DriverLib.Engine;
    using DriverLibrary;
    using DriverManager;
    using Microsoft.Win32;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Runtime.CompilerServices;
    using PropertyChanged;
    using System.Collections.Concurrent;

    public partial class DeviceCalibration : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grip_Open_MouseDown(object e, MouseButtonEventArgs o)
        {
            // The casts throw InvalidCastException if the sender is not a FrameworkElement or its
            // Tag is not a string. A null Tag gives a null value, which matches no case, so
            // nothing moves.
            string value = (string)((FrameworkElement)e).Tag;

            switch (value)
            {
                // The second argument to StartMoving is a direction sign: -1 for this Tag and +1
                // for "Gripper", both on U2.
                case "UnnamedTagA":
                    MjVWdabiCj.StartMoving(AxisType.U2.ToString(), -1);
                    break;

                case "Gripper":
                    MjVWdabiCj.StartMoving(AxisType.U2.ToString(), 1);
                    break;

                case "SlopGripperAsync":
                    {
                        // In DataTest or Simulate model types this control drives Z1 instead of
                        // U3. Grip_Close_MouseDown makes the same check so that the stop goes to
                        // the matching axis.
                        bool on = MethodAction.Instance.ModelType == ModelType.DataTest || MethodAction.Instance.ModelType == ModelType.Simulate;
                        if (on)
                        {
                            MjVWdabiCj.StartMoving(AxisType.Z1.ToString(), 1);
                        }
                        else
                        {
                            MjVWdabiCj.StartMoving(AxisType.U3.ToString(), 1);
                        }
                    }
                    break;

                case "HotelGripperAsync":
                    {
                        bool on = MethodAction.Instance.ModelType == ModelType.DataTest || MethodAction.Instance.ModelType == ModelType.Simulate;
                        if (on)
                        {
                            MjVWdabiCj.StartMoving(AxisType.Z1.ToString(), -1);
                        }
                        else
                        {
                            MjVWdabiCj.StartMoving(AxisType.U3.ToString(), -1);
                        }
                    }
                    break;

                case "UnnamedTagB":
                    // These four Tags start a jog routine on a new task and return without waiting
                    // for it, so the UI thread stays free while the task runs.
                    Task.Factory.StartNew<bool>(JogGripperBack);
                    break;

                case "SlopGripper":
                    Task.Factory.StartNew<bool>(JogGripperForward);
                    break;

                case "HotelGripperAsync2":
                    Task.Factory.StartNew<bool>(JogGripperCCW);
                    break;

                case "HotelGripper":
                    Task.Factory.StartNew<bool>(JogGripperCW);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grip_Close_MouseDown(object e, MouseButtonEventArgs o)
        {
            string value = (string)((FrameworkElement)e).Tag;

            // Each pair of cases stops the axis its Tags used in Grip_Open_MouseDown. A Tag added
            // there needs a matching case here, or its motion is never stopped.
            switch (value)
            {
                case "UnnamedTagA":
                case "Gripper":
                    MjVWdabiCj.StopMoving(AxisType.U2.ToString());
                    break;

                case "SlopGripperAsync":
                case "HotelGripperAsync":
                    {
                        // Repeats the model-type check from the start handler, so Z1 or U3 is
                        // chosen the same way for both directions.
                        bool on = MethodAction.Instance.ModelType == ModelType.DataTest || MethodAction.Instance.ModelType == ModelType.Simulate;
                        if (on)
                        {
                            MjVWdabiCj.StopMoving(AxisType.Z1.ToString());
                        }
                        else
                        {
                            MjVWdabiCj.StopMoving(AxisType.U3.ToString());
                        }
                    }
                    break;

                case "UnnamedTagB":
                case "SlopGripper":
                    // The back and forward jog Tags are stopped on X3 through kvCWc13kJU.StopMove,
                    // which takes an array of axis names.
                    kvCWc13kJU.StopMove((new string[] { AxisType.X3.ToString() }));
                    break;

                case "HotelGripperAsync2":
                case "HotelGripper":
                    // The counter-clockwise and clockwise jog Tags are stopped on X4.
                    kvCWc13kJU.StopMove((new string[] { AxisType.X4.ToString() }));
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cartridge_MouseDown(object e, RoutedEventArgs o)
        {
            // A new MethodWindow is created on every press, and Show does not block, so repeated
            // presses open several windows.
            MethodWindow win = new MethodWindow();
            win.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NeedleMoveAS_Click(object e, RoutedEventArgs o)
        {
            // Even passes move to 0 and wait 1 s, and odd passes move to 60 and wait 3 s. Over 200
            // passes that is 100 moves each way and 400 s of sleep, all on the calling thread, so
            // the handler does not return until the loop ends.
            for (int i = 0; i < 200; i++)
            {
                bool evenFlag = false;

                if (i % 2 == 0)
                { evenFlag = true; }

                if (evenFlag)
                {
                    MjVWdabiCj.MoveTo("NeedleAxisA", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    MjVWdabiCj.MoveTo("NeedleAxisA", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NeedleMoveBS_Click(object e, RoutedEventArgs o)
        {
            // Same 200-pass cycle as NeedleMoveAS_Click, applied to NeedleAxisB.
            for (int i = 0; i < 200; i++)
            {
                bool evenFlag = false;

                if (i % 2 == 0)
                { evenFlag = true; }

                if (evenFlag)
                {
                    MjVWdabiCj.MoveTo("NeedleAxisB", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    // Each needle axis alternates between two targets, 0 and 60.
                    MjVWdabiCj.MoveTo("NeedleAxisB", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NeedleMoveCS_Click(object e, RoutedEventArgs o)
        {
            // Same 200-pass cycle as NeedleMoveAS_Click, applied to NeedleAxisC.
            for (int i = 0; i < 200; i++)
            {
                bool evenFlag = false;

                if (i % 2 == 0)
                { evenFlag = true; }

                if (evenFlag)
                {
                    MjVWdabiCj.MoveTo("NeedleAxisC", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    MjVWdabiCj.MoveTo("NeedleAxisC", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object e, RoutedEventArgs o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_TextChanged(object e, TextChangedEventArgs o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListViewPlate_SelectionChanged(object e, SelectionChangedEventArgs o)
        {
            // A SelectedIndex of -1 means nothing is selected, for example after the list is
            // cleared. The handler returns early so SelectedItem is never read while it is null.
            bool isSelected = listviewPlate.SelectedIndex >= 0;
            bool plateMax;
            if (!isSelected)
            {
                return;
            }

            // The "None" entry allows only Check and Apply, because there is no plate position to
            // move to or calculate.
            bool evenFlag = this.listviewPlate.SelectedItem.ToString() == "None";
            if (evenFlag)
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // The list holds PCRPlateMax × PCRPlateNumber plate entries followed by extra
                // entries that allow only Move To. For example, with 4 and 2 the limit is 8, so
                // index 8 gives 9 > 8 and only Move To is enabled, while index 7 gives 8 > 8,
                // which is false, so all three buttons are enabled.
                plateMax = this.listviewPlate.SelectedIndex + 1 > MethodAction.Instance.PCRPlateMax * MethodAction.Instance.PCRPlateNumber;
                if (plateMax)
                {
                    this.idBtnMoveTo.IsEnabled = true;
                    this.idBtnCalculate.IsEnabled = false;
                    this.idBtnCheckAndApply.IsEnabled = false;
                }
                else
                {
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = true;
                    idBtnCheckAndApply.IsEnabled = true;
                }
            }

            // Both branches reach this point, so the text box and position display always follow
            // the current selection, "None" included.
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            ShowPositions();
        }
    }
}

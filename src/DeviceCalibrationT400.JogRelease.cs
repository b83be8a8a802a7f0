/*
 * Handles mouse release on jog controls: when continuous jogging is checked and the head text is
 * "L_PH_Head1", the sender's Tag picks an action, and either X fine-adjust tag sends the X axis
 * name to BackToZero.
 */
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;
using System.Runtime.CompilerServices;
using System.Windows.Media.Effects;
using DriverManager;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        private void Jog_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var x = chkIsContinuouslyJog.IsChecked;
            // A null (indeterminate) checkbox state counts as unchecked, so nothing is sent.
            if (x == null || x.Value == false)
            {
                return;
            }
            var isLeftHead = head.Text.ToString() == "L_PH_Head1";
            if (!isLeftHead)
            {
                return;
            }
            // The cast throws if the sender is not a FrameworkElement; Tags other than the two X
            // cases make no call.
            var actionName = (string)((FrameworkElement)sender).Tag;
            switch (actionName)
            {
                case "X_Fined_Up":
                    dkurBmwqcS.BackToZero(AxisType.X.ToString());
                    break;
                case "X_Fined_Down":
                    dkurBmwqcS.BackToZero(AxisType.X.ToString());
                    break;
            }
        }
    }
}

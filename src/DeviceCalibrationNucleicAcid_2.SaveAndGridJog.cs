/*
 * Saves correction data to a JSON file, resets an axes component, and drives press-and-hold
 * jogging of the X axis from the UI. Pressing the mouse on a grid starts an X jog and releasing it
 * stops one. Both handlers act only when the continuous-jog checkbox is checked and the head
 * selection reads "多环境". Each picks its case from the sender's Tag string. ParseActionScript_Click
 * stops both X and Z under the same head check.
 */
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Serializes cok97VL9Xn as indented JSON and overwrites the whole file at _configFilePath.
        /// Any exception from serializing or writing is swallowed and becomes false, so callers get
        /// no error detail.
        /// </summary>
        private bool Save()
        {
            try
            {
                var data = JsonConvert.SerializeObject(cok97VL9Xn, Formatting.Indented);//矫正数据
                File.WriteAllText(_configFilePath, data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        private void Resset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the field into a local so the null check and the Reset call both use the
                // same reference.
                var tmpAxesComp = YFD9Q36vou;
                if (tmpAxesComp == null)
                    return;
                tmpAxesComp.Reset();
                // The flag is cleared only after Reset returns; if Reset throws, the flag keeps
                // its value and the message box shows the error.
                isOffsetMoved = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
           // Runs on a worker thread to keep the UI responsive; a false result is reported to the user.
           bool saved = await Task.Run(() => Save());
           if (!saved)
               MessageBox.Show("保存失败");
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool? isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            // An indeterminate checkbox (null) counts as unchecked, so no jog starts.
            if (isContinuouslyJog == null || !(bool)isContinuouslyJog)
                return;
            bool isEnableMultiInstances = head.SelectedItem.ToString().Equals("多环境");
            if (isEnableMultiInstances)
            {
                // The Tag must be a string or this cast throws. A Tag matching neither case starts
                // no movement.
                var strTag = (string)((FrameworkElement)sender).Tag;
                switch (strTag)
                {
                    case "X轴正向":
                        // Jog direction depends on MethodAction.Instance.IsReverse: +1 when it is true, -1
                        // otherwise; the "抬升上升" case below uses the opposite sign on the same X
                        // axis.
                        YFD9Q36vou.JogMove(AxisType.X.ToString(), MethodAction.Instance ? 1 : -1);
                        break;
                    case "抬升上升":
                        YFD9Q36vou.JogMove(AxisType.X.ToString(), MethodAction.Instance ? -1 : 1);
                        break;
                }
            }
            isJogging = false;
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            bool? isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            if (isContinuouslyJog == null || !(bool)isContinuouslyJog)
                return;
            bool isEnableMultiInstances = head.SelectedItem.ToString().Equals("多环境");
            if (isEnableMultiInstances)
            {
                var tagValue = (string)((FrameworkElement)sender).Tag;
                switch (tagValue)
                {
                    case "X轴正向":
                        // Both tags stop only the X axis, matching the mouse-down handler, which
                        // jogs X for both.
                        YFD9Q36vou.StopMove([AxisType.X.ToString()]);
                        break;
                    case "抬升上升":
                        YFD9Q36vou.StopMove([AxisType.X.ToString()]);
                        break;
                    default:
                        break;
                }
            }
            isJogging = false;
        }

        private void ParseActionScript_Click(object sender, RoutedEventArgs e)
        {
            bool isEnableMultiInstances = head.SelectedItem.ToString().Equals("多环境");
            if (!isEnableMultiInstances)
                return;
            // Stops X and Z together; unlike the jog handlers, this ignores the continuous-jog
            // checkbox.
            YFD9Q36vou.StopMove([AxisType.X.ToString(), AxisType.Z.ToString()]);
        }
    }
}

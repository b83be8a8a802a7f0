/*
 * Lets the user move a pipetting head by hand and read back the head's coordinates. MoveToPos
 * checks four target text boxes, the head's axis set and the channel, and asks the user to
 * confirm. It then runs MoveHeadToPosition on a background task and reports the outcome.
 * InitMrnaHeadCoordinates runs ReadMrnaHeadCoordinates the same way while the home button is
 * disabled. MoveToPos uses the isMovingToPos flag to block overlapping moves.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Every message in this file comes through this helper, which casts the lookup result for
        /// an integer id to string.
        /// </summary>
        private static string GetString(int id) =>
            (string)fTahqbfnEpcqR5MF9Fv.RIJ1bBfGeXUKCV7WJh6.HtEZPM1ZFsK(id);

        /// <summary>
        /// 手动移动按键内容确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MoveToPos(object sender, RoutedEventArgs e)
        {
            // isMovingToPos is set while a move runs; a second click during that time is rejected so
            // two moves never overlap on the same head.
            if (isMovingToPos)
            {
                MessageBox.Show(GetString(14386));
                return;
            }

            // success is set inside the background task and read only after the await, so the
            // final message sees the task's result.
            bool success = false;
            float xPos = 0f;
            float yPos = 0f;
            float zPos = 0f;
            float dPos = 0f;

            // 校验
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                // Checks run X, Y, Z, then D, and each stops before any hardware call, so only the
                // first empty field is reported.
                MessageBox.Show(GetString(14410));
                return;
            }
            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show(GetString(14432));
                return;
            }
            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show(GetString(14454));
                return;
            }
            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show(GetString(15124));
                return;
            }

            // Text that does not parse as a float is rejected with the same prompt as an empty
            // field.
            if (!float.TryParse(tbXDestPos.Text, out xPos))
            {
                MessageBox.Show(GetString(14410));
                return;
            }
            if (!float.TryParse(tbYDestPos.Text, out yPos))
            {
                MessageBox.Show(GetString(14432));
                return;
            }
            if (!float.TryParse(tbZDestPos.Text, out zPos))
            {
                MessageBox.Show(GetString(14454));
                return;
            }
            if (!float.TryParse(tbDDestPos.Text, out dPos))
            {
                MessageBox.Show(GetString(15124));
                return;
            }

            // The combo index starts at 0 while axis sets are asked for from 1, so index 0
            // requests set 1 and no selection (-1) requests 0.
            AxisSet axisSet = aYti701ZTf.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show(GetString(2746));
                return;
            }
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show(GetString(15304));
                return;
            }
            if (MessageBox.Show(GetString(14526), GetString(14588), MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The channel index goes through ChannelTransForm as text and comes back as text;
            // int.Parse throws if that text is not an integer.
            int channelNo = int.Parse(DriverLib.Engine.Machine.X5.CombinedFunction.ChannelTranslation.ChannelTransForm(channel.SelectedIndex.ToString()));

            // 执行
            isMovingToPos = true;
            // The move runs off the UI thread so the window stays responsive, and the flag stays
            // set until the await returns.
            await Task.Factory.StartNew(() =>
            {
                success = MoveHeadToPosition(axisSet, xPos, yPos, zPos, dPos, channelNo);
            });
            isMovingToPos = false;

            // The closing message is a fixed prefix plus one of two suffixes chosen by success.
            MessageBox.Show(GetString(14596) + (success ? GetString(14614) : GetString(2902)));
        }

        /// <summary>
        /// 初始化MRNA移液头执行硬件的坐标数据
        /// </summary>
        private async void InitMrnaHeadCoordinates()
        {
            // Without a selected head the method returns before the button is touched, so it stays
            // enabled.
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show(GetString(2230));
                return;
            }

            // The home button stays disabled while the read runs, so it cannot be clicked
            // mid-read.
            idBtnXYZHome.IsEnabled = false;

            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = ReadMrnaHeadCoordinates();
            });

            // Result codes 2, 5 and 1 each get their own dialog, and code 1 also appends
            // result.AlarmInfo; any other code shows nothing.
            if (result.Result == (ResultType)2)
            {
                MessageBox_HX.ShowDialog(GetString(2820), GetString(2738), EMessageBoxButton_HX.OK);
            }
            else if (result.Result == (ResultType)5)
            {
                MessageBox_HX.ShowDialog(GetString(2834), GetString(2738), EMessageBoxButton_HX.OK);
            }
            else if (result.Result == (ResultType)1)
            {
                MessageBox_HX.ShowDialog(GetString(2858) + result.AlarmInfo, GetString(2738), EMessageBoxButton_HX.OK);
            }

            // The button is enabled again after every outcome, including codes that showed no
            // dialog.
            idBtnXYZHome.IsEnabled = true;
        }
    }
}

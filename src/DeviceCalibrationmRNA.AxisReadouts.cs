/*
 * Refreshes the calibration panel's readouts from cached axis fields on the UI thread. It shows
 * connection info, then takes S1's position and the S1/S2 move flags from the tip matching the
 * selected channel. It then writes X and the selected head's Y/Z/S positions and move states, plus
 * the gripper positions.
 */
using DataRWDalDrive;
using DriverLibrary;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using PropertyChanged;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverManager;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {

        private void UpdateUI()
        {
            // Invoke is synchronous, so the caller waits until the UI thread has updated the
            // controls, which may only be touched on that thread.
            dispatcher.Invoke(() =>
            {
                tbConnectStatus.Text = MethodAction.Instance.GetConnectInfo();

                // SelectedIndex is -1 when no channel is chosen, so the tip lookup is skipped and
                // the cached S values stay.
                if (tipsComp != null && tipsComp.TipsAll != null && channel.SelectedIndex >= 0)
                {
                    // For example, channel value 2 looks for "TCOMB2"; with no match cur is null,
                    // and with duplicates the first wins.
                    HXTip cur = tipsComp.TipsAll.FirstOrDefault(e => e.Name == "TCOMB" + channel.SelectedValue);
                    if (cur != null)
                    {
                        // Only S1's position comes from the tip; both move flags take the same
                        // IsMove.
                        AxisPosS1 = cur.TipState.VolumePos;
                        AxisIsMoveS1 = AxisIsMoveS2 = cur.TipState.IsMove;
                    }
                }

                // The first head (index 0) shows its Y1/Z1/S1; any other selection the second set.
                bool isTipSeq = head.SelectedIndex == 0;
                if (isTipSeq)
                {
                    // "0.000" rounds to three decimals, e.g. 12.3456 shows as "12.346".
                    tbXCurPos.Text = AxisPosX.ToString("0.000");
                    tbYCurPos.Text = AxisPosY1.ToString("0.000");
                    tbZCurPos.Text = AxisPosZ1.ToString("0.000");
                    tbDCurPos.Text = AxisPosS1.ToString("0.000");
                    tbXMoveStatus.Text = AxisIsMoveX ? "used" : "unUsed";
                    tbYMoveStatus.Text = AxisIsMoveY1 ? "used" : "unUsed";
                    tbZMoveStatus.Text = AxisIsMoveZ1 ? "used" : "unUsed";
                    tbDMoveStatus.Text = AxisIsMoveS1 ? "used" : "unUsed";
                }
                else
                {
                    tbXCurPos.Text = AxisPosX.ToString("0.000");
                    tbYCurPos.Text = AxisPosY2.ToString("0.000");
                    tbZCurPos.Text = AxisPosZ2.ToString("0.000");
                    tbDCurPos.Text = AxisPosS2.ToString("0.000");
                    tbXMoveStatus.Text = AxisIsMoveX ? "used" : "unUsed";
                    tbYMoveStatus.Text = AxisIsMoveY2 ? "used" : "unUsed";
                    tbZMoveStatus.Text = AxisIsMoveZ2 ? "used" : "unUsed";
                    tbDMoveStatus.Text = AxisIsMoveS2 ? "used" : "unUsed";
                }

                // The gripper readouts do not depend on the selected head.
                tbGrabCurPos.Text = AxisPosGrab.ToString("0.000");
                tbGrabYCurPos.Text = AxisPosGrabFB.ToString("0.000");
                tbGrabZCurPos.Text = AxisPosGrabUD.ToString("0.000");
                tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("0.000");
            });
        }
    }
}

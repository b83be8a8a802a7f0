/*
 * Button handlers for a calibration panel's manual operations: toggling groups of axes, stopping Z
 * axes, aspirating, dispensing, picking and checking tips, and gripper and pump test moves. Most
 * handlers first read the selected head's AxisSet from aoGpYJuEsY.DeviceEnable. The liquid and tip
 * handlers then use the selected channel to choose a Z axis from ChannelZAxes. They call
 * OqcpK8h2XZ and show one of two messages through Adr0wbYs70bh9ICiDgX, depending on success. The
 * toggle handlers keep their state in a button's caption, and the test handlers act on fixed
 * entries of motorBus.AxisCollect.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

#nullable disable
namespace DriverTest.UIView;

/// <summary>
/// DeviceCalibrationSH.xaml 的交互逻辑
/// </summary>
public partial class DeviceCalibrationSH : UserControl
{
    /// <summary>
    /// 电机XYZ使能
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnXYZPause_Click(object sender, RoutedEventArgs e)
    {
        bool flag = true;
        // DeviceEnable is read one slot past the head combo's selection, so head index 0 reads
        // entry 1; the entry is cast to AxisSet.
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        // The button caption is the toggle state. Caption 2540 becomes 2548 and sends four axes to
        // EQ4q9oYZaKJfoebkE4K, and caption 2548 becomes 2540 and sends them to
        // nSZBHjYaqZsXQXauHen. Any other caption does nothing.
        if (this.idBtnXYZPause.Content.ToString() == vQ9VRRNsZ0psg8E1snv(2540))
        {
            // The caption changes before the axis calls, so it flips even when those calls return
            // false.
            this.idBtnXYZPause.Content = vQ9VRRNsZ0psg8E1snv(2548);
            // The bool &= operator does not short-circuit, so all four calls run even after one
            // returns false.
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, gSKr9IYklL8GktInjvV(axisSet));
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, lYb5NSYH6sos7P7ytfj(axisSet));
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, KiidmuYO4G7gqwOglx6(axisSet));
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, JAYD5VYcjfen512Z6g6(axisSet));
        }
        else if (this.idBtnXYZPause.Content.ToString() == vQ9VRRNsZ0psg8E1snv(2548))
        {
            this.idBtnXYZPause.Content = vQ9VRRNsZ0psg8E1snv(2540);
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, gSKr9IYklL8GktInjvV(axisSet));
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, lYb5NSYH6sos7P7ytfj(axisSet));
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, KiidmuYO4G7gqwOglx6(axisSet));
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, JAYD5VYcjfen512Z6g6(axisSet));
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PBcUyyRdmh()
    {
    }

    /// <summary>
    /// This handler uses the same caption-toggle scheme on idBtnXYZPause, but passes only the two
    /// axes taken from CZ8kZ4Yl9AkhDUCSAUu and YGCXZGYdcEH9fxR5fQK.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnEnableGrabAxes_Click(object sender, RoutedEventArgs e)
    {
        bool flag = true;
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        if (this.idBtnXYZPause.Content.ToString() == vQ9VRRNsZ0psg8E1snv(2540))
        {
            this.idBtnXYZPause.Content = vQ9VRRNsZ0psg8E1snv(2548);
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, CZ8kZ4Yl9AkhDUCSAUu(axisSet));
            flag &= EQ4q9oYZaKJfoebkE4K(this.aoGpYJuEsY, YGCXZGYdcEH9fxR5fQK(axisSet));
        }
        else if (this.idBtnXYZPause.Content.ToString() == vQ9VRRNsZ0psg8E1snv(2548))
        {
            this.idBtnXYZPause.Content = vQ9VRRNsZ0psg8E1snv(2540);
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, CZ8kZ4Yl9AkhDUCSAUu(axisSet));
            flag &= nSZBHjYaqZsXQXauHen(this.aoGpYJuEsY, YGCXZGYdcEH9fxR5fQK(axisSet));
        }
    }

    /// <summary>
    /// XYZ暂停
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnXYZStop_Click(object sender, RoutedEventArgs e)
    {
        // Axes are named by their AxisType string: Z4 and Z3 stop on aoGpYJuEsY, and Z6 and Z5
        // stop on qWip3wMEKt.
        this.aoGpYJuEsY.StopMove(new string[2]
        {
            AxisType.Z4.ToString(),
            AxisType.Z3.ToString()
        });
        this.qWip3wMEKt.StopMove(new string[2]
        {
            AxisType.Z6.ToString(),
            AxisType.Z5.ToString()
        });
    }

    /// <summary>
    /// Ptp吸头
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnAspirate_Click(object sender, RoutedEventArgs e)
    {
        // The handler runs only when the volume checkbox is checked; an unchecked or indeterminate
        // (null) state returns with no message.
        if (!(this.chkLiquidVolume.IsChecked.HasValue && this.chkLiquidVolume.IsChecked.Value))
            return;
        // Empty volume text shows message 2556 and returns before any parsing.
        if (IsEmptyText(this.txtLiquidVolume.Text))
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2556));
            return;
        }
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        float num = ParseFloat(this.txtLiquidVolume.Text);
        // A negative SelectedIndex means no channel is selected, so message 3714 is shown and
        // nothing moves.
        if (this.channel.SelectedIndex < 0)
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(3714));
            return;
        }
        AlarmCodeType alarmCodeType = default;
        // ChannelZAxes gives the Z axes of the head, and the channel index picks one; channel
        // index 2, for example, takes the third entry. The alarm code starts at default and is
        // passed by ref.
        bool flag = this.OqcpK8h2XZ.Aspirate(ref alarmCodeType, ChannelZAxes(axisSet)[this.channel.SelectedIndex], num, false, true);
        if (flag)
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2578));
        else
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2592));
    }

    /// <summary>
    /// Idispense吸头
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnDispense_Click(object sender, RoutedEventArgs e)
    {
        if (!(this.chkLiquidVolume.IsChecked.HasValue && this.chkLiquidVolume.IsChecked.Value))
            return;
        if (IsEmptyText(this.txtLiquidVolume.Text))
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2556));
            return;
        }
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        float num = ParseFloat(this.txtLiquidVolume.Text);
        if (this.channel.SelectedIndex < 0)
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(3714));
            return;
        }
        AlarmCodeType alarmCodeType = default;
        // Dispense mirrors the aspirate path, with 0.0f and false as its last two arguments, and
        // shows message 2606 or 2620.
        bool flag = this.OqcpK8h2XZ.Dispense(ref alarmCodeType, ChannelZAxes(axisSet)[this.channel.SelectedIndex], num, 0.0f, false);
        if (flag)
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2606));
        else
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2620));
    }

    /// <summary>
    /// Pick吸头
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnPickTip_Click(object sender, RoutedEventArgs e)
    {
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        bool flag1 = false;
        if (this.channel.SelectedIndex < 0)
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(3714));
            return;
        }
        // Success needs three things: PickTip returns true, CheckTipMound returns true, and
        // CheckTipMound leaves flag1 true. Because flag1 starts false, the failure message shows
        // unless the check sets it.
        bool flag = PickTip(this.OqcpK8h2XZ, ChannelZAxes(axisSet)[this.channel.SelectedIndex]);
        flag &= this.OqcpK8h2XZ.CheckTipMound(ChannelZAxes(axisSet)[this.channel.SelectedIndex], false, ref flag1);
        flag &= flag1;
        if (flag)
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2634));
        else
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2650));
    }

    /// <summary>
    /// Pickup_CK吸头
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnCheckTip_Click(object sender, RoutedEventArgs e)
    {
        AxisSet axisSet = (AxisSet)this.aoGpYJuEsY.DeviceEnable[this.head.SelectedIndex + 1];
        bool flag1 = false;
        if (this.channel.SelectedIndex < 0)
        {
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(3714));
            return;
        }
        // This uses the CheckTipMound overload without the bool argument, and both results must be
        // true for message 2666.
        bool flag = this.OqcpK8h2XZ.CheckTipMound(ChannelZAxes(axisSet)[this.channel.SelectedIndex], ref flag1);
        if (flag & flag1)
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2666));
        else
            Adr0wbYs70bh9ICiDgX(vQ9VRRNsZ0psg8E1snv(2682));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnTestGrabRotateHome_Click(object sender, RoutedEventArgs e)
    {
        // The grab test handlers all act on AxisCollect entry 1 of motorBus; here RestoreZ
        // receives 60.
        HXAxis haxis = this.motorBus.AxisCollect[1];
        RestoreZ(this.motorBus, haxis, 60);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnTestGrabRotateMove_Click(object sender, RoutedEventArgs e)
    {
        // The rotate test always uses a fixed 90f angle rather than user input.
        float angle = 90f;
        HXAxis haxis = this.motorBus.AxisCollect[1];
        RotateFull(this.motorBus, haxis, angle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnTestGrabGripMove_Click(object sender, RoutedEventArgs e)
    {
        // RotateTo receives fixed values of 10f and 100.
        float speed = 10f;
        HXAxis haxis = this.motorBus.AxisCollect[1];
        RotateTo(this.motorBus, haxis, speed, 100);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BtnPumpZReturnZero_Click(object sender, RoutedEventArgs e)
    {
        // The pump Z handler uses AxisCollect entry 0, unlike the grab tests, which use entry 1.
        HXAxis haxis = this.motorBus.AxisCollect[0];
        PumpZReturnZero(this.motorBus, haxis);
    }
}

/*
 * Handles a click on one of the jog buttons of a calibration view, choosing the action from the
 * button's tag. Six branches build an axis jog job, set its target to the axis's current position
 * shifted by the step typed for that axis and clamped to the axis limits, then run it on a
 * background task. Two branches aspirate or dispense the typed volume through the selected tip
 * synchronously and report the outcome in a message. The channel selection maps to tip and axis
 * names counted from the end of their arrays.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;

namespace DriverTest.UIView;

public partial class DeviceCalibrationX9 : UserControl
{
	private void JogButton_Click(object sender, RoutedEventArgs e)
	{
		// Single-step jogging is ignored while continuous jog is checked; IsChecked is nullable,
		// so an unset box counts as unchecked.
		if (chkIsContinuouslyJog.IsChecked.HasValue && chkIsContinuouslyJog.IsChecked.Value)
			return;

		if (GetSelectedItem(head).ToString() != DecodeString(792))
			return;

		string buttonTag = (string)GetTag((FrameworkElement)sender);

		if (buttonTag == DecodeString(1702))
		{
			var job = new ZAxisMinusJog();
			job.Owner = this;
			job.AxisSet = GetAxisSet(axesComp, 1);
			// The channel index counts from the end of the axis name list: with 4 names and
			// channel 0, axisIndex is 4 - 0 - 1 = 3, the last name.
			int axisIndex = GetAxisNames(job.AxisSet).Length - GetSelectedIndex(channel) - 1;
			HXAxis axis = GetTipAxis(tipsComp, GetAxisNames(job.AxisSet)[axisIndex]);
			// With the axis at 10 and a step of 2.5 the target is 7.5; anything below the axis
			// minimum is raised to the minimum.
			job.Target = GetCurrentPosition(axis) - ToSingle(tbZJogMoveStep.Text);
			if (job.Target < GetMinPosition(axis))
				job.Target = GetMinPosition(axis);
			job.TipIndex = GetTipNames(job.AxisSet).Length - GetSelectedIndex(channel) - 1;
			// The job runs on a pool thread, so the handler returns at once without waiting for
			// the move or reading its result.
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1722))
		{
			var job = new ZAxisPlusJog();
			job.Owner = this;
			job.AxisSet = GetAxisSet(axesComp, 1);
			int axisIndex = GetAxisNames(job.AxisSet).Length - GetSelectedIndex(channel) - 1;
			HXAxis axis = GetTipAxis(tipsComp, GetAxisNames(job.AxisSet)[axisIndex]);
			job.Target = GetCurrentPosition(axis) + ToSingle(tbZJogMoveStep.Text);
			if (job.Target > GetMaxPosition(axis))
				job.Target = GetMaxPosition(axis);
			job.TipIndex = GetTipNames(job.AxisSet).Length - GetSelectedIndex(channel) - 1;
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1746))
		{
			var job = new YAxisMinusJog();
			job.Owner = this;
			job.Target = 0f;
			HXAxis axis = GetTipAxis(tipsComp, AxisType.Y.ToString());
			// When the Y direction is reversed, this minus button moves toward larger positions,
			// so the clamp switches to the maximum.
			if (IsYDirectionReversed(MethodAction.Instance))
			{
				job.Target = GetCurrentPosition(axis) + ToSingle(tbYJogMoveStep.Text);
				if (job.Target > GetMaxPosition(axis))
					job.Target = GetMaxPosition(axis);
			}
			else
			{
				job.Target = GetCurrentPosition(axis) - ToSingle(tbYJogMoveStep.Text);
				if (job.Target < GetMinPosition(axis))
					job.Target = GetMinPosition(axis);
			}
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1774))
		{
			var job = new YAxisPlusJog();
			job.Owner = this;
			job.Target = 0f;
			HXAxis axis = GetTipAxis(tipsComp, AxisType.Y.ToString());
			if (IsYDirectionReversed(MethodAction.Instance))
			{
				job.Target = GetCurrentPosition(axis) - ToSingle(tbYJogMoveStep.Text);
				if (job.Target < GetMinPosition(axis))
					job.Target = GetMinPosition(axis);
			}
			else
			{
				job.Target = GetCurrentPosition(axis) + ToSingle(tbYJogMoveStep.Text);
				if (job.Target > GetMaxPosition(axis))
					job.Target = GetMaxPosition(axis);
			}
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1804))
		{
			var job = new XAxisMinusJog();
			job.Owner = this;
			job.Target = 0f;
			// The X axis is looked up on the axes component, whereas Y is looked up on the tips
			// component.
			HXAxis axis = GetAxis(axesComp, AxisType.X.ToString());
			if (IsXDirectionReversed(MethodAction.Instance))
			{
				job.Target = GetCurrentPosition(axis) + ToSingle(tbXJogMoveStep.Text);
				if (job.Target > GetMaxPosition(axis))
					job.Target = GetMaxPosition(axis);
			}
			else
			{
				job.Target = GetCurrentPosition(axis) - ToSingle(tbXJogMoveStep.Text);
				if (job.Target < GetMinPosition(axis))
					job.Target = GetMinPosition(axis);
			}
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1828))
		{
			var job = new XAxisPlusJog();
			job.Owner = this;
			job.Target = 0f;
			HXAxis axis = GetAxis(axesComp, AxisType.X.ToString());
			if (IsXDirectionReversed(MethodAction.Instance))
			{
				job.Target = GetCurrentPosition(axis) - ToSingle(tbXJogMoveStep.Text);
				if (job.Target < GetMinPosition(axis))
					job.Target = GetMinPosition(axis);
			}
			else
			{
				job.Target = GetCurrentPosition(axis) + ToSingle(tbXJogMoveStep.Text);
				if (job.Target > GetMaxPosition(axis))
					job.Target = GetMaxPosition(axis);
			}
			Task.Factory.StartNew<bool>(job.Run);
		}
		else if (buttonTag == DecodeString(1854))
		{
			// The empty check comes before parsing, so an empty step stops here with a message
			// instead of reaching ParseSingle.
			if (IsEmpty(tbSJogMoveStep.Text))
			{
				ShowMessage(DecodeString(2556));
				return;
			}

			// Unlike the Z jogs, which always use axis set 1, the liquid actions use the selected
			// head, shifted by one so that head 0 maps to set 1.
			AxisSet axisSet = GetAxisSet(axesComp, GetSelectedIndex(head) + 1);
			float volume = ParseSingle(tbSJogMoveStep.Text);
			if (GetSelectedIndex(channel) < 0)
			{
				ShowMessage(DecodeString(3714));
				return;
			}

			int tipIndex = GetTipNames(axisSet).Length - GetSelectedIndex(channel) - 1;
			HXTip tip = GetTip(tipsComp, GetTipNames(axisSet)[tipIndex]);
			// The aspirate is refused if it would overfill the tip: with 150 held, 60 requested
			// and a 200 maximum, 210 exceeds the limit.
			if (GetVolume(GetLiquid(tip)) + volume > GetMaxVolume(tip))
			{
				ShowMessage(DecodeString(3740));
				return;
			}

			AlarmCodeType alarmCode = default(AlarmCodeType);
			// The alarm code is filled in by reference, but only the returned flag is used, to
			// choose the message.
			bool success = tipsComp.Aspirate(ref alarmCode, GetTipNames(axisSet)[tipIndex], volume, false, true);
			if (success)
				ShowMessage(DecodeString(2578));
			else
				ShowMessage(DecodeString(2592));
		}
		else if (buttonTag == DecodeString(1884))
		{
			if (IsEmpty(tbSJogMoveStep.Text))
			{
				ShowMessage(DecodeString(2556));
				return;
			}

			AxisSet axisSet = GetAxisSet(axesComp, GetSelectedIndex(head) + 1);
			float volume = ParseSingle(tbSJogMoveStep.Text);
			if (GetSelectedIndex(channel) < 0)
			{
				ShowMessage(DecodeString(3714));
				return;
			}

			int tipIndex = GetTipNames(axisSet).Length - GetSelectedIndex(channel) - 1;
			HXTip tip = GetTip(tipsComp, GetTipNames(axisSet)[tipIndex]);
			// The dispense is refused if it would take more than the tip holds: 30 held minus 50
			// requested gives -20.
			if (GetVolume(GetLiquid(tip)) - volume < 0f)
			{
				ShowMessage(DecodeString(3740));
				return;
			}

			AlarmCodeType alarmCode = default(AlarmCodeType);
			bool success = tipsComp.Dispense(ref alarmCode, GetTipNames(axisSet)[tipIndex], volume, 0f, false);
			if (success)
				ShowMessage(DecodeString(2606));
			else
				ShowMessage(DecodeString(2620));
		}
	}
}

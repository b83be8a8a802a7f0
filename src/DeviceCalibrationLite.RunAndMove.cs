/*
 * Two button handlers on a calibration control, each running device work on a thread-pool task and
 * reporting the outcome in a dialog. The run handler builds a RunContext, awaits its Run, then
 * picks a message by the result type. The move handler checks the five target text boxes, asks for
 * confirmation, finds the axis set for the selected head and awaits MoveContext.Move. The
 * control's isMoving flag keeps a second move from starting while one is in progress.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverManager;
using DriverLibrary;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView
{
	public partial class DeviceCalibrationLite : UserControl
	{
		private async void btnRun_Click(object sender, RoutedEventArgs e)
		{
			RunContext runContext = new RunContext();
			runContext.hxResult = new HxResult();
			// Awaiting the task keeps the UI responsive, and execution resumes on the UI thread
			// before hxResult is read; a result type other than the three checked below shows no
			// dialog.
			await Task.Factory.StartNew(new Action(runContext.Run));
			if (runContext.hxResult.Result == ResultType.Success)
			{
				MessageBox_HX.ShowDialog("NIMA执行完成！", "提示", EMessageBoxButton_HX.OK);
			}
			else if (runContext.hxResult.Result == ResultType.Canceled)
			{
				MessageBox_HX.ShowDialog("撤销NIMA操作！", "提示", EMessageBoxButton_HX.OK);
			}
			else if (runContext.hxResult.Result == ResultType.Failed)
			{
				MessageBox_HX.ShowDialog(string.Format("{0}", runContext.hxResult.AlarmInfo), "提示", EMessageBoxButton_HX.OK);
			}
		}

		private async void btnMove_Click(object sender, RoutedEventArgs e)
		{
			MoveContext moveContext = new MoveContext();
			moveContext.owner = this;
			// This check comes before validation, and the flag is set only once the move is about
			// to start.
			if (this.isMoving)
			{
				MessageBox.Show("正在移动中，请稍候！");
				return;
			}
			moveContext.isSuccess = false;
			moveContext.grabPos = 0f;
			moveContext.xPos = 0f;
			moveContext.grabZPos = 0f;
			moveContext.grabYPos = 0f;
			moveContext.grabRPos = 0f;
			if (string.IsNullOrEmpty(this.tbXDestPos.Text))
			{
				MessageBox.Show("X位置没有输入数值！");
				return;
			}
			if (string.IsNullOrEmpty(this.tbGrabYDestPos.Text))
			{
				MessageBox.Show("Y位置没有输入数值！");
				return;
			}
			if (string.IsNullOrEmpty(this.tbGrabZDestPos.Text))
			{
				MessageBox.Show("Z位置没有输入数值！");
				return;
			}
			if (string.IsNullOrEmpty(this.tbGrabRDestPos.Text))
			{
				MessageBox.Show("R位置没有输入数值！");
				return;
			}
			if (string.IsNullOrEmpty(this.tbGrabDestPos.Text))
			{
				MessageBox.Show("夹爪位置没有输入数值！");
				return;
			}
			// Text that is not a number is refused and the move does not run.
			if (!float.TryParse(this.tbGrabDestPos.Text, out moveContext.grabPos)
				|| !float.TryParse(this.tbXDestPos.Text, out moveContext.xPos)
				|| !float.TryParse(this.tbGrabYDestPos.Text, out moveContext.grabYPos)
				|| !float.TryParse(this.tbGrabZDestPos.Text, out moveContext.grabZPos)
				|| !float.TryParse(this.tbGrabRDestPos.Text, out moveContext.grabRPos))
			{
				MessageBox.Show("位置输入不是有效数值！");
				return;
			}
			if (MessageBox.Show("请确保操作轴无干涉危险，是否开始移动？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
			{
				return;
			}
			// The combo index is zero-based and axis sets are numbered from one: the first head
			// (index 0) requests set 1, and with no selection (index -1) set 0 is requested.
			moveContext.axisSet = this.axesComp.GetAxisSet(this.head.SelectedIndex + 1);
			if (moveContext.axisSet == null)
			{
				MessageBox.Show("轴组不存在！");
				return;
			}
			// IsChecked is a nullable bool, so an indeterminate check box counts as unchecked.
			moveContext.isLoosenFirst = this.chkIsLoosenFirst.IsChecked == true;
			this.isMoving = true;
			try
			{
				// Move runs off the UI thread and sets isSuccess, which is read after the await.
				await Task.Factory.StartNew(new Action(moveContext.Move));
			}
			catch (Exception)
			{
				moveContext.isSuccess = false;
			}
			// isMoving is cleared whether Move returns or throws; a throw counts as a failed move.
			this.isMoving = false;
			MessageBox.Show("移动结果：" + (moveContext.isSuccess ? "成功" : "失败"));
		}
	}
}

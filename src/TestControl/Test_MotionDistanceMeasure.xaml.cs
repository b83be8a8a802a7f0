/*
 * Runs distance measurement through MethodAction.Instance, once or repeatedly, and shows the
 * latest value and the peak-to-peak spread. The combo box index picks the path: index 0 calls the
 * parameterless DistanceMeasure, and index 1 passes UltrasonicMParam. The constructor fills
 * UltrasonicMParam with defaults chosen by ADPStructure, and it can be replaced from JSON or
 * edited in the property grid. A single run executes on a worker task and reports after the await.
 * The repeat loop runs on its own task, checks IsStop on each pass and updates the text boxes
 * through Dispatcher.Invoke.
 */
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DriverTest.UIView.TestControl
{
	[AddINotifyPropertyChangedInterface]
	public partial class Test_MotionDistanceMeasure : UserControl
	{
		/// <summary>
		/// Shared by the UI thread and the repeat task: the stop button sets it, but the loop only
		/// checks it between measurements, so a call already in progress finishes first.
		/// </summary>
		public bool IsStop { get; set; } = false;

		/// <summary>
		/// Running extremes for the repeat loop, where 0 means no reading yet.
		/// </summary>
		private float maxValue = 0f;
		private float minValue = 0f;
		private float ppValue = 0f;
		private Task repeatTask;

		/// <summary>
		/// Order matters: index 0 is the parameterless measurement and index 1 uses
		/// UltrasonicMParam.
		/// </summary>
		public List<string> measureType = new List<string>
		{
			"3-双目测距",
			"4-激光点测距"
		};

		public UltrasonicMParam UltrasonicMParam { get; set; } = new UltrasonicMParam();

		public Test_MotionDistanceMeasure()
		{
			InitializeComponent();
			// The object centre coordinates depend on the vision structure, and any other
			// structure type leaves these three fields unset here.
			if (MethodAction.Instance.ADPStructure == ADPStructureType.双目视觉)
			{
				UltrasonicMParam.latticeName = "567230096_BL_FC";
				UltrasonicMParam.objectCenterXVal = 402.2f;
				UltrasonicMParam.objectCenterYVal = 451.5f;
			}
			else if (MethodAction.Instance.ADPStructure == ADPStructureType.单目视觉 ||
				MethodAction.Instance.ADPStructure == ADPStructureType.激光雷达)
			{
				UltrasonicMParam.latticeName = "567230096_BL_FC";
				UltrasonicMParam.objectCenterXVal = 637.5f;
				UltrasonicMParam.objectCenterYVal = 358.5f;
			}
			UltrasonicMParam.ultrasonicObjectType = 0;
			UltrasonicMParam.objectDivideRowCount = 2;
			UltrasonicMParam.objectDivideColumnCount = 6;
			UltrasonicMParam.objectDividePointA1ToA2Val = 17.6f;
			UltrasonicMParam.objectDividePointA1ToB1Val = 45f;
			UltrasonicMParam.objectDividePointA1ToLongVal = 20;
			UltrasonicMParam.objectDividePointA1ToWideVal = 20;
			UltrasonicMParam.objectDividePointXVal = new float[] { -20, 0, 20 };
			UltrasonicMParam.objectDividePointYVal = new float[] { -20, 0, 20 };
			cmbMeasureType.ItemsSource = measureType;
			cmbMeasureType.SelectedIndex = 1;
		}

		private async void StartDistanceMeasure(object sender, RoutedEventArgs e)
		{
			// Read on the UI thread before the task starts, because WPF controls can't be accessed
			// from the worker thread.
			int measureIndex = cmbMeasureType.SelectedIndex;
			HxResult hxResult = new HxResult();
			await Task.Factory.StartNew(new Action(() =>
			{
				if (measureIndex == 0)
				{
					hxResult = MethodAction.Instance.DistanceMeasure();
				}
				else
				{
					hxResult = MethodAction.Instance.DistanceMeasure(UltrasonicMParam);
				}
			}));
			if (hxResult.Result == ResultType.OK)
			{
				if (hxResult.Details != null)
				{
					txtCurrentValue.Text = string.Join(";", hxResult.Details);
					// Spread of all returned values, e.g. details "2.5;1.5;2.0" give 2.5 - 1.5 =
					// 1.
					float[] ddd = hxResult.Details.Select(s => float.Parse(s)).ToArray();
					txtPPValue.Text = (ddd.Max() - ddd.Min()).ToString();
				}
				// Shown on OK even when Details is null, in which case it shows whatever text the
				// box already held.
				MessageBox_HX.ShowDialog("测量返回值为" + txtCurrentValue.Text, "异常", EMessageBoxButton_HX.OK);
			}
			else if (hxResult.Result == ResultType.Error)
			{
				MessageBox_HX.ShowDialog("测距算法执行异常", "异常", EMessageBoxButton_HX.OK);
			}
			else if (hxResult.Result == ResultType.NG)
			{
				MessageBox_HX.ShowDialog("测距算法结果为NG,返回详情" + hxResult.AlarmInfo, "异常", EMessageBoxButton_HX.OK);
			}
		}

		private void RepeatDistanceMeasure(object sender, RoutedEventArgs e)
		{
			if (cmbMeasureType.SelectedIndex != 0)
			{
				MessageBox_HX.ShowDialog("重复测距仅支持双目测距", "异常", EMessageBoxButton_HX.OK);
				return;
			}
			// A second click while a loop is running is ignored, so only one task writes the
			// fields.
			if (repeatTask != null && !repeatTask.IsCompleted)
			{
				return;
			}
			IsStop = false;
			HxResult hxResult = new HxResult();
			// Reset so that each run's extremes start fresh.
			maxValue = 0f;
			minValue = 0f;
			ppValue = 0f;
			repeatTask = Task.Factory.StartNew(new Action(() =>
			{
				while (!IsStop)
				{
					hxResult = MethodAction.Instance.DistanceMeasure();
					if (hxResult.Result == ResultType.OK)
					{
						if (hxResult.Details == null)
						{
							IsStop = true;
							MessageBox_HX.ShowDialog("测量返回值为空", "异常", EMessageBoxButton_HX.OK);
							return;
						}
						// Only the first detail entry is tracked.
						float currentValue = float.Parse(hxResult.Details[0]);
						// A stored 0 counts as unset, so the first reading sets both bounds; e.g.
						// 5.1 then 4.9 give max 5.1, min 4.9 and a spread of about 0.2.
						if (maxValue == 0f || maxValue < currentValue)
						{
							maxValue = currentValue;
						}
						if (minValue == 0f || minValue > currentValue)
						{
							minValue = currentValue;
						}
						ppValue = maxValue - minValue;
						Dispatcher.Invoke(new Action(() =>
						{
							txtCurrentValue.Text = currentValue.ToString();
							txtPPValue.Text = ppValue.ToString();
						}));
					}
					else
					{
						Dispatcher.Invoke(new Action(() =>
						{
							MessageBox_HX.ShowDialog("测距失败,返回详情" + hxResult.AlarmInfo, "异常", EMessageBoxButton_HX.OK);
						}));
						// Any result other than OK ends the loop once the dialog is closed, since
						// Invoke waits for it.
						IsStop = true;
					}
				}
			}));
		}

		private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
		{
			IsStop = true;
		}

		private void ModeCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (cmbMeasureType.SelectedIndex == 0)
			{
				PropertyGrdid_DistanceMeasureParam.SelectedObject = null;
			}
			else
			{
				// Cleared first so the grid receives a new value even when the same instance is
				// assigned again.
				PropertyGrdid_DistanceMeasureParam.SelectedObject = null;
				PropertyGrdid_DistanceMeasureParam.SelectedObject = UltrasonicMParam;
			}
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{

		}

		private void btnLoadDistanceParam_Click(object sender, RoutedEventArgs e)
		{
			// JSON parameters apply only to the index 1 path, so index 0 returns without a
			// message.
			bool is3D = cmbMeasureType.SelectedIndex == 0;
			if (is3D)
			{
				return;
			}
			var range = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
			UltrasonicMParam md = UtilityHelper.GetParamByJsonStr<UltrasonicMParam>(range.Text);
			if (md == null)
			{
				MessageBox_HX.ShowDialog("解析文件失败，请检查文件", "异常", EMessageBoxButton_HX.OK);
				return;
			}
			// Replaces the instance that later single measurements pass and that the grid edits.
			UltrasonicMParam = md;
			PropertyGrdid_DistanceMeasureParam.SelectedObject = null;
			PropertyGrdid_DistanceMeasureParam.SelectedObject = UltrasonicMParam;
			MessageBox_HX.ShowDialog("加载参数成功", "异常", EMessageBoxButton_HX.OK);
		}
	}
}

/*
 * Provides a test panel for a pull-and-press motion, keeping one parameter set for single-head
 * machines and a per-channel set for MultiHead and Union structures.
 * MethodAction.Instance.ADPStructure decides which set the property grid edits, which set JSON
 * parsing replaces and which set Run sends to PullAndPress. For TsingPitching, every one of these
 * paths returns without doing anything. Run executes the motion off the UI thread, so Pause and
 * Stop stay usable meanwhile. Those two buttons call Interrupt and keep the pause button's label
 * in step with the paused state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverLib.Engine;
using PropertyChanged;
using static DriverLib.Engine.MethodAction;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using System.Windows.Media.Media3D;


namespace DriverTest.UIView.TestControl
{
	[AddINotifyPropertyChangedInterface]
	public partial class Test_MotionPullAndPress : UserControl
    {
	  

		/// <summary>
		/// Looked up by key and cast with as, so a missing entry or one of another type gives null.
		/// The constructor reads card.TipNum from it, so the entry must exist and be an AxesComp.
		/// </summary>
		private AxesComp m_ComponentComb = ComponentsManager.Instance.ComponentDic["Gantry1_FanucCRX_CY5"] as AxesComp;
		public PullAndPressMParam PullAndPressParam { get; set; } = new PullAndPressMParam();
		public PullAndPressMParamSH PullAndPressParamSH { get; set; } = new PullAndPressMParamSH();

        /// <summary>
        /// 位置对象
        /// </summary>
        public PosChoice posChoice { get; set; } = new PosChoice();
        public bool IsStop { get; set; } = false;

        public Test_MotionPullAndPress()
        {
            InitializeComponent();

            // Needs at least one arm id. The numbers below are the defaults shown in the grid.
            PullAndPressParam.armId = MethodAction.Instance.ArmIds[0];
            PullAndPressParam.xAxisVal = 479.951f;
            PullAndPressParam.yAxisVal = 211.235f;
            PullAndPressParam.zAxisVal = 138.27f;
            PullAndPressParam.basezAxisVal = 0f;
            PullAndPressParam.pull_offset_x = 5f;
            PullAndPressParam.pull_offset_y = 5f;
            PullAndPressParam.press_offset_z = 5f;

            // The tip count sizes every per-channel array. For example, TipNum 8 gives eight z
            // values of 155, channel ids 1 to 8 and seven gaps of 9, one gap for each neighbouring
            // pair of channels.
            int tipNum = m_ComponentComb.card.TipNum;
            PullAndPressParamSH.armId = MethodAction.Instance.ArmIds[0];
            PullAndPressParamSH.channelCount = tipNum;
            PullAndPressParamSH.xAxisVal = 251f;
            PullAndPressParamSH.yAxisVal = 317f;
            PullAndPressParamSH.zAxisVal = Enumerable.Repeat(155f, PullAndPressParamSH.channelCount).ToArray();
            PullAndPressParamSH.channelId = Enumerable.Range(1, PullAndPressParamSH.channelCount).ToArray();
            PullAndPressParamSH.basezAxisVal = 0f;
            PullAndPressParamSH.yChannelGapVal = 9f;
            // Repeat throws for a negative count, so TipNum must be at least 1 here. The grid
            // handler guards the same length with Math.Max.
            PullAndPressParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, m_ComponentComb.card.TipNum - 1).ToArray();
            PullAndPressParamSH.pull_offset_x = 5f;
            PullAndPressParamSH.pull_offset_y = 5f;
            PullAndPressParamSH.press_offset_z = 5f;

            // Returning here leaves the grid with no selected object for this structure.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.TsingPitching)
            {
                return;
            }
            if (MethodAction.Instance.ADPStructure == ADPStructureType.MultiHead || MethodAction.Instance.ADPStructure == ADPStructureType.Union)
            {
                PropertyGrdid_PullAndPress.SelectedObject = PullAndPressParamSH;
            }
            else
            {
                PropertyGrdid_PullAndPress.SelectedObject = PullAndPressParam;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 运行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Btn_Run_Click(object sender, RoutedEventArgs e)
		{
			// If the task returns early, this freshly built instance is what gets checked below.
			HxResult hxResult = new HxResult();

			// Running on the thread pool keeps the UI responsive during motion. The await resumes
			// on the UI thread, so the dialogs below are shown from there.
			await Task.Factory.StartNew(() =>
			{
				if (MethodAction.Instance.ADPStructure == ADPStructureType.TsingPitching)
				{
					return;
				}
				if (MethodAction.Instance.ADPStructure == ADPStructureType.MultiHead || MethodAction.Instance.ADPStructure == ADPStructureType.Union)
				{
					hxResult = MethodAction.Instance.PullAndPress(PullAndPressParamSH);
				}
				else
				{
                    hxResult = MethodAction.Instance.PullAndPress(PullAndPressParam);
                }    
			});
            // Results other than OK, Stop and Failed show no message.
            if (hxResult.Result == ResultType.OK)
            {
                MessageBox_HX.ShowDialog("运行成功！", "运行", EMessageBoxButton_HX.OK);
            }
			else if (hxResult.Result == ResultType.Stop)
			{
				MessageBox_HX.ShowDialog("运行停止！", "运行", EMessageBoxButton_HX.OK);
			}
            else if (hxResult.Result == ResultType.Failed)
			{
				MessageBox_HX.ShowDialog("运行失败！" + "\r\n" + hxResult.AlarmInfo, "运行", EMessageBoxButton_HX.OK);
			}
		}

		/// <summary>
		/// 暂停
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Btn_Pause_Click(object sender, RoutedEventArgs e)
		{ 
			bool _IsPause ;
            // IsChecked is null for an indeterminate checkbox, and that case is treated like
            // unchecked.
            bool? chkIsImmediatelyPauseChecked = chkIsImmediatelyPause.IsChecked;
            if (chkIsImmediatelyPauseChecked.HasValue)
            {
                _IsPause = chkIsImmediatelyPauseChecked.Value;
            }
            else
            {
                _IsPause = false;
            }
            // The button's label carries the pause state. "暂停" means not paused, so this click
            // pauses with code 1 and the immediate-pause flag. Otherwise the click resumes with
            // code 2.
            if (PauseBtn.Content.ToString() == "暂停")
            {
                MethodAction.Instance.Interrupt(1, _IsPause);
                PauseBtn.Content = "继续";
            }
            else
            {
                MethodAction.Instance.Interrupt(2, false);
                PauseBtn.Content = "暂停";
            }
        }
        /// <summary>
        /// 停止重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_StopRepead_Click(object sender, RoutedEventArgs e)
		{
			// Only clears the repeat flag. This handler touches nothing else.
			IsStop = true;
		}

        /// <summary>
        /// 重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_StartRepead_Click(object sender, RoutedEventArgs e)
        {
            IsStop = false;
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_StopRepead_Click_1(object sender, RoutedEventArgs e)
        {
            // The label is reset as well, so that after a stop the next click on the button pauses
            // instead of resuming.
            MethodAction.Instance.Interrupt(3, false);
            if (PauseBtn.Content.ToString() == "继续")
            {
                PauseBtn.Content = "暂停";
            }
        }

        

        private void PropertyGrdid_LoadTipParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
		{
			bool refresh;
			// Only edits to the property shown as "模组数量" resize the per-channel arrays. The match
			// is on exact display text.
			refresh = e.Property.DisplayName == "模组数量";

			if (refresh)
			{
				if (MethodAction.Instance.ADPStructure == ADPStructureType.TsingPitching)
				{
					return;
				}
				if (MethodAction.Instance.ADPStructure == ADPStructureType.MultiHead
                    || MethodAction.Instance.ADPStructure == ADPStructureType.Union)
                {
					// Each array is rebuilt to the new count, filled with its old first value. For
					// example, z values starting at 150 and a count changed to 4 give four values
					// of 150. An empty array falls back to 0 for z and to yChannelGapVal for the
					// gaps.
					PullAndPressParamSH.channelId = Enumerable.Range(1, PullAndPressParamSH.channelCount).ToArray();
					float zAxisFirst = PullAndPressParamSH.zAxisVal.Length != 0 ? PullAndPressParamSH.zAxisVal[0] : 0f;
					PullAndPressParamSH.zAxisVal = Enumerable.Repeat(zAxisFirst, PullAndPressParamSH.channelCount).ToArray();
					float gapFirst = PullAndPressParamSH.yChannelUnequalGapVal.Length != 0 ? PullAndPressParamSH.yChannelUnequalGapVal[0] : PullAndPressParamSH.yChannelGapVal;
					// A count of 0 would give -1 gaps, so Math.Max clamps it to an empty array.
					PullAndPressParamSH.yChannelUnequalGapVal = Enumerable.Repeat(gapFirst, Math.Max(0, PullAndPressParamSH.channelCount - 1)).ToArray();
					// Clearing the selection first forces the grid to rebuild its rows, so the
					// resized channelId, zAxisVal and gap arrays show with their new lengths.
					// Assigning the same object again would not refresh it.
					PropertyGrdid_PullAndPress.SelectedObject = null;
					PropertyGrdid_PullAndPress.SelectedObject = PullAndPressParamSH;
				}
			}
		}

		private void Btn_ParseData_Click(object sender, RoutedEventArgs e)
		{
            // Covers the whole rich text document, so the text passed on includes any trailing
            // paragraph break.
            var stringRange = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
			if (MethodAction.Instance.ADPStructure == ADPStructureType.TsingPitching)
			{
				return;
			}
			if (MethodAction.Instance.ADPStructure == ADPStructureType.MultiHead || MethodAction.Instance.ADPStructure == ADPStructureType.Union)
			{
				// A null result is treated as malformed input, and the current parameters are left
				// unchanged.
				var param =UtilityHelper.GetParamByJsonStr<PullAndPressMParamSH>(stringRange.Text); 
                if (param == null)
				{
					MessageBox_HX.ShowDialog("装载及压头参数格式有误，请检查！", "错误提示", EMessageBoxButton_HX.OK);
                }
				else
				{
					// The parsed object replaces the old one as it stands. Its arrays are not
					// resized to its channelCount until that count is edited in the grid.
					PullAndPressParamSH = param;
					PropertyGrdid_PullAndPress.SelectedObject = null;
					PropertyGrdid_PullAndPress.SelectedObject = PullAndPressParamSH;
					MessageBox_HX.ShowDialog("装载及压头参数解析成功！", "错误提示", EMessageBoxButton_HX.OK);
				}
			}
			else
			{
				// Same flow for the single-head parameter type.
				var param =  UtilityHelper.GetParamByJsonStr<PullAndPressMParam>(stringRange.Text);
				if (param == null)
				{
					MessageBox_HX.ShowDialog("装载及压头参数格式有误，请检查！", "错误提示", EMessageBoxButton_HX.OK);
                }
				else
				{
					PullAndPressParam = param;
					PropertyGrdid_PullAndPress.SelectedObject = null;
					PropertyGrdid_PullAndPress.SelectedObject = PullAndPressParam;
					MessageBox_HX.ShowDialog("装载及压头参数解析成功！", "错误提示", EMessageBoxButton_HX.OK);
                }
            }
        }
	}
}

/*
 * A WPF test panel that drives one liquid-adding motion through the shared MethodAction.Instance
 * and lets the operator pause, resume or end it. The add, channel-resize and JSON-load paths only
 * act when ADPStructure is 组合式. Both the property grid and the JSON loader edit the single
 * AddLiquidParam object that the add button sends. After each edit, the grid is refreshed by
 * clearing SelectedObject and then setting it again.
 */
using PropertyChanged;
using System;
using System.Diagnostics.SymbolStore;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionAddLiquid : UserControl
    {
        private AxesComp _axesCmp;

        public Test_MotionAddLiquid()
        {
            InitializeComponent();
        }
        public AddLiquidMParamSH AddLiquidParam { get; set; }
        public PosChoice posChoice { get; set; }

        public bool IsStop { get; set; }

        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {

        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            var alarmRes = new HxResult();
            // Awaiting the worker task keeps the UI responsive during the motion, and the dialogs
            // below then run back on the UI thread.
            await Task.Factory.StartNew(() =>
            {
                // On any other structure AddLiquid is not called, so alarmRes stays the freshly
                // constructed HxResult.
                if (MethodAction.Instance.ADPStructure == ADPStructureType.组合式)
                    alarmRes = MethodAction.Instance.AddLiquid(AddLiquidParam);
            });

            // Only STOP, 走针卡盘失败 and FAIL raise a dialog, and only the FAIL message appends
            // AlarmInfo; any other result ends silently.
            if (alarmRes.Result == ResultType.STOP)
            {
                MessageBox_HX.ShowDialog("移动停止", "提示", EMessageBoxButton_HX.OK);
            }
            else if (alarmRes.Result == ResultType.走针卡盘失败)
            {
                MessageBox_HX.ShowDialog("走针卡盘失败，加液中止！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (alarmRes.Result == ResultType.FAIL)
            {
                MessageBox_HX.ShowDialog("加液失败<位置：高液面位（采样加排头）>" + alarmRes.AlarmInfo, "提示",
                    EMessageBoxButton_HX.OK);
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            IsStop = false;
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an indeterminate checkbox counts as not immediate.
            bool isImmediatelyPause = chkIsImmediatelyPause.IsChecked == true;
            // The button's own caption holds the pause state: "暂停" sends Interrupt code 1 with the
            // checkbox choice and flips the caption to "继续", while "继续" sends code 2 and flips it
            // back.
            if (PauseBtn.Content.ToString() == "暂停")
            {
                MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
                PauseBtn.Content = "继续";
            }
            else
            {
                MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "暂停";
            }
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            // Code 3 also resets a "继续" caption, so the next pause press sends code 1 again.
            MethodAction.Instance.Interrupt(3, false, 30);
            if (PauseBtn.Content.ToString() == "继续")
            {
                PauseBtn.Content = "暂停";
            }
        }

        private void PropertyGrdid_AspirateParam_PropertyValueChanged(object sender,
            PropertyValueChangedEventArgs e)
        {
            // Only an edit to the property displayed as "通道数量" resizes the per-channel arrays.
            if (e.Property.DisplayName == "通道数量" && MethodAction.Instance.ADPStructure == ADPStructureType.组合式)
            {
                // For example, with channelCount 3, channelId becomes [1,2,3] and an xAxisVal of
                // [5,7] becomes [5,5,5], and an empty array becomes zeros. A count of 0 gives
                // empty arrays, and a negative count makes Range and Repeat throw.
                AddLiquidParam.channelId = Enumerable.Range(1, AddLiquidParam.channelCount).ToArray();
                AddLiquidParam.xAxisVal = Enumerable.Repeat(AddLiquidParam.xAxisVal.Length != 0 ? AddLiquidParam.xAxisVal[0] : 0, AddLiquidParam.channelCount).ToArray();
                AddLiquidParam.yAxisVal = Enumerable.Repeat(AddLiquidParam.yAxisVal.Length != 0 ? AddLiquidParam.yAxisVal[0] : 0, AddLiquidParam.channelCount).ToArray();
                AddLiquidParam.volume = Enumerable.Repeat(AddLiquidParam.volume.Length != 0 ?  AddLiquidParam.volume[0] : 0, AddLiquidParam.channelCount).ToArray();

                // Clearing and then re-assigning makes the grid rebuild its rows for the new array
                // lengths.
                PropertyGrdid_AddLiquidParam.SelectedObject = null;
                PropertyGrdid_AddLiquidParam.SelectedObject = AddLiquidParam;
            }

        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            // The range spans the whole RichTextBox document, so str.Text is all of its plain
            // text.
            var str = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
            bool isOK = MethodAction.Instance.ADPStructure == ADPStructureType.组合式;
            if (isOK)
            {
                AddLiquidMParamSH caJsonParam;
                caJsonParam = DriverLibrary.UtilityHelper.GetParamByJsonStr<AddLiquidMParamSH>(str.Text);
                // A null parse result counts as a failure, and the previous AddLiquidParam is left
                // untouched.
                if (caJsonParam == null)
                {
                    MessageBox_HX.ShowDialog("配置文本格式使用的不正确,解析失败!", "提示", EMessageBoxButton_HX.OK);
                    return;
                }

                AddLiquidParam = caJsonParam;
                PropertyGrdid_AddLiquidParam.SelectedObject = null;
                PropertyGrdid_AddLiquidParam.SelectedObject = AddLiquidParam;
                MessageBox_HX.ShowDialog("解析成功,参数已更新!", "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}

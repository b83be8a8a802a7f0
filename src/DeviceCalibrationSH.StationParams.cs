/*
 * Handles the calibration page's buttons for the tip-loading, tip-picking, tip-unloading and
 * ultrasonic station parameters, plus a combo box that switches between two panels. Each handler
 * builds a new parameter object, copies values from the matching page member (m_...) and passes it
 * to DriverManager.SingletonHandle. "Set" handlers call a ManulSet... method and show a
 * confirmation dialog only when it returns true. "Add" handlers first ask the manager for existing
 * parameters and call Add... only when that returns null; otherwise they tell the user to modify
 * instead. Most handlers then replace the page member with the object just sent.
 */
using DriverLib;
using DriverLib.Engine;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// 配枪工位参数
        /// </summary>
        private async void btnLoadTipsMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // The copy and the driver call run on a thread-pool task, and the handler awaits it,
            // so the UI thread is not held during ManulSetLoadTipsMParams.
            await Task.Factory.StartNew(() =>
            {
                LoadTipsMParamWH config = new LoadTipsMParamWH();
                // The load mode is fixed at 1 and not read from the page member; every other field
                // comes from m_loadTipsMParamWH.
                config.loadModel = 1;
                config.xAxisVal = this.m_loadTipsMParamWH.xAxisVal;
                config.yAxisVal = this.m_loadTipsMParamWH.yAxisVal;
                config.zAxisVal = this.m_loadTipsMParamWH.zAxisVal;
                config.basezAxisVal = this.m_loadTipsMParamWH.basezAxisVal;
                config.channelCount = this.m_loadTipsMParamWH.channelCount;
                config.channelId = this.m_loadTipsMParamWH.channelId;
                config.armId = this.m_loadTipsMParamWH.armId;
                // The confirmation dialog appears only when the driver returns true. A false
                // result shows nothing. Unlike the other set handlers, m_loadTipsMParamWH is not
                // replaced here.
                if (DriverManager.SingletonHandle.ManulSetLoadTipsMParams(config))
                    MessageBox_HX.ShowDialog("设置配枪工位参数成功", "提示", EMessageBoxButton_HX.OK);
            });
        }
        /// <summary>
        /// 配枪工位点击切换
        /// </summary>
        private async void cboLoadTipsChoiceConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 shows stapan1 and hides stapan2. Any other index, including -1 when nothing
            // is selected, shows stapan2 instead.
            if (this.cboLoadTipsChoiceConfig.SelectedIndex == 0)
            {
                this.stapan1.Visibility = Visibility.Visible;
                this.stapan2.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.stapan1.Visibility = Visibility.Collapsed;
                this.stapan2.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 添加配枪工位参数
        /// </summary>
        private async void btnAddLoadTipsMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // As with the load-tips set handler, the existence check, the add and the message box
            // all run inside one thread-pool task.
            await Task.Factory.StartNew(() =>
            {
                // A null result means no load-tips parameters exist yet, so a new set may be
                // added. An existing set must be changed through the set handler instead.
                if (DriverManager.SingletonHandle.GetLoadTipsMParams() == null)
                {
                    LoadTipsMParamWH config = new LoadTipsMParamWH();
                    config.loadModel = 1;
                    config.xAxisVal = this.m_loadTipsMParamWH.xAxisVal;
                    config.yAxisVal = this.m_loadTipsMParamWH.yAxisVal;
                    config.zAxisVal = this.m_loadTipsMParamWH.zAxisVal;
                    config.basezAxisVal = this.m_loadTipsMParamWH.basezAxisVal;
                    // The channel count is forced to 8 on add, whatever m_loadTipsMParamWH holds.
                    // The set handler, by contrast, copies the member's channelCount.
                    config.channelCount = 8;
                    config.channelId = this.m_loadTipsMParamWH.channelId;
                    config.armId = this.m_loadTipsMParamWH.armId;
                    DriverManager.SingletonHandle.AddLoadTipsMParams(config);
                    // The page member is swapped for the object just added, so later edits and set
                    // calls start from the values that were stored.
                    this.m_loadTipsMParamWH = config;
                    MessageBox.Show("添加配枪参数成功");
                }
                else
                {
                    MessageBox.Show("当前存在配枪参数，采用修改配枪参数！");
                }
            });
        }
        /// <summary>
        /// 装吸头位参数设置
        /// </summary>
        private async void btnChoiceMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // This handler runs entirely on the UI thread; there is no Task wrapper, so the driver
            // call happens inline.
            ChoiceMParamWH config = new ChoiceMParamWH();
            config.xAxisVal = this.m_choiceMParamWH.xAxisVal;
            config.yAxisVal = this.m_choiceMParamWH.yAxisVal;
            config.zAxisVal = this.m_choiceMParamWH.zAxisVal;
            config.basezAxisVal = this.m_choiceMParamWH.basezAxisVal;
            config.channelId = this.m_choiceMParamWH.channelId;
            config.armId = this.m_choiceMParamWH.armId;
            config.currentLengthOfTip = this.m_choiceMParamWH.currentLengthOfTip;
            config.xLengthOfGap = this.m_choiceMParamWH.xLengthOfGap;
            config.yLengthOfGap = this.m_choiceMParamWH.yLengthOfGap;
            config.latticeName = this.m_choiceMParamWH.latticeName;
            config.centerPointVal = this.m_choiceMParamWH.centerPointVal;
            config.enableSupersonic = this.m_choiceMParamWH.enableSupersonic;
            config.choiceAfterDelay = this.m_choiceMParamWH.choiceAfterDelay;
            // The mode comes from the first character of the combo box text, not from the page
            // member. For example, text starting with "2" yields 2. Only one digit is read, so
            // "12" would give 1. Substring throws on empty text, and int.Parse throws when that
            // character is not a digit.
            config.choiceMode = int.Parse(this.cboChoiceMode.Text.Substring(0, 1));
            config.maxDetectSpacingValue = this.m_choiceMParamWH.maxDetectSpacingValue;
            config.minDetectSpacingValue = this.m_choiceMParamWH.minDetectSpacingValue;
            // m_choiceMParamWH is replaced and the dialog shown only when the driver accepts the
            // parameters. On false the member keeps its old object.
            if (DriverManager.SingletonHandle.ManulSetChoiceMParams(config))
            {
                this.m_choiceMParamWH = config;
                MessageBox_HX.ShowDialog("设置装吸头工位参数成功", "提示", EMessageBoxButton_HX.OK);
            }
        }
        /// <summary>
        /// 添加装吸头工位参数
        /// </summary>
        private async void btnAddChoiceMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // The same guard as the load-tips add: the add happens only when the manager returns
            // null for the current picking parameters.
            if (DriverManager.SingletonHandle.GetChoiceMParams() == null)
            {
                ChoiceMParamWH config = new ChoiceMParamWH();
                config.xAxisVal = this.m_choiceMParamWH.xAxisVal;
                config.yAxisVal = this.m_choiceMParamWH.yAxisVal;
                config.zAxisVal = this.m_choiceMParamWH.zAxisVal;
                config.basezAxisVal = this.m_choiceMParamWH.basezAxisVal;
                config.channelId = this.m_choiceMParamWH.channelId;
                config.armId = this.m_choiceMParamWH.armId;
                config.currentLengthOfTip = this.m_choiceMParamWH.currentLengthOfTip;
                config.xLengthOfGap = this.m_choiceMParamWH.xLengthOfGap;
                config.yLengthOfGap = this.m_choiceMParamWH.yLengthOfGap;
                config.latticeName = this.m_choiceMParamWH.latticeName;
                config.centerPointVal = this.m_choiceMParamWH.centerPointVal;
                config.enableSupersonic = this.m_choiceMParamWH.enableSupersonic;
                config.choiceAfterDelay = this.m_choiceMParamWH.choiceAfterDelay;
                // This reads the leading digit of cboChoiceMode exactly as the set handler does,
                // with the same exceptions on empty or non-numeric text.
                config.choiceMode = int.Parse(this.cboChoiceMode.Text.Substring(0, 1));
                config.maxDetectSpacingValue = this.m_choiceMParamWH.maxDetectSpacingValue;
                config.minDetectSpacingValue = this.m_choiceMParamWH.minDetectSpacingValue;
                DriverManager.SingletonHandle.AddChoiceMParams(config);
                this.m_choiceMParamWH = config;
                MessageBox.Show("添加装吸头参数成功");
            }
            else
            {
                MessageBox.Show("当前存在装吸头参数，采用修改装吸头参数！");
            }
        }
        /// <summary>
        /// 卸枪工位参数设置
        /// </summary>
        private async void btnUnloadTipsMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // Every field is copied from m_unloadTipsMParamWH, including channelCount. Only the
            // add path forces that count to 8.
            UnloadTipsMParamWH config = new UnloadTipsMParamWH();
            config.xAxisVal = this.m_unloadTipsMParamWH.xAxisVal;
            config.yAxisVal = this.m_unloadTipsMParamWH.yAxisVal;
            config.zAxisVal = this.m_unloadTipsMParamWH.zAxisVal;
            config.basezAxisVal = this.m_unloadTipsMParamWH.basezAxisVal;
            config.channelCount = this.m_unloadTipsMParamWH.channelCount;
            config.channelId = this.m_unloadTipsMParamWH.channelId;
            config.armId = this.m_unloadTipsMParamWH.armId;
            // On success the member is replaced with the sent object before the dialog is shown,
            // matching the tip-picking set handler.
            if (DriverManager.SingletonHandle.ManulSetUnLoadTipsMParams(config))
            {
                this.m_unloadTipsMParamWH = config;
                MessageBox_HX.ShowDialog("设置卸枪工位参数成功", "提示", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 添加卸枪工位参数
        /// </summary>
        private async void btnAddUnloadTipsMParamWH_Click(object sender, RoutedEventArgs e)
        {
            // New unloading parameters are added only when the manager returns null. Otherwise the
            // user is told to use the set handler.
            if (DriverManager.SingletonHandle.GetUnloadTipsMParams() == null)
            {
                UnloadTipsMParamWH config = new UnloadTipsMParamWH();
                config.xAxisVal = this.m_unloadTipsMParamWH.xAxisVal;
                config.yAxisVal = this.m_unloadTipsMParamWH.yAxisVal;
                config.zAxisVal = this.m_unloadTipsMParamWH.zAxisVal;
                config.basezAxisVal = this.m_unloadTipsMParamWH.basezAxisVal;
                // As on the load-tips add path, the channel count is fixed at 8 instead of copied
                // from the page member.
                config.channelCount = 8;
                config.channelId = this.m_unloadTipsMParamWH.channelId;
                config.armId = this.m_unloadTipsMParamWH.armId;
                DriverManager.SingletonHandle.AddUnLoadTipsMParams(config);
                this.m_unloadTipsMParamWH = config;
                MessageBox.Show("添加卸枪参数成功");
            }
            else
            {
                MessageBox.Show("当前存在卸枪参数，采用修改卸枪参数！");
            }
        }

        /// <summary>
        /// 超声波工位参数设置
        /// </summary>
        private async void btnChoiceMParamWH_Click2(object sender, RoutedEventArgs e)
        {
            // Twelve values are copied from m_ultrasonicMParam into a fresh object: lattice name,
            // object centre, object type, division row and column counts, and the division point
            // distances and coordinates.
            UltrasonicMParam config = new UltrasonicMParam();
            config.latticeName = this.m_ultrasonicMParam.latticeName;
            config.objectCenterXVal = this.m_ultrasonicMParam.objectCenterXVal;
            config.objectCenterYVal = this.m_ultrasonicMParam.objectCenterYVal;
            config.ultrasonicObjectType = this.m_ultrasonicMParam.ultrasonicObjectType;
            config.objectDivideRowCount = this.m_ultrasonicMParam.objectDivideRowCount;
            config.objectDivideColumnCount = this.m_ultrasonicMParam.objectDivideColumnCount;
            config.objectDividePointA1ToA2Val = this.m_ultrasonicMParam.objectDividePointA1ToA2Val;
            config.objectDividePointA1ToB1Val = this.m_ultrasonicMParam.objectDividePointA1ToB1Val;
            config.objectDividePointA1ToLongVal = this.m_ultrasonicMParam.objectDividePointA1ToLongVal;
            config.objectDividePointA1ToWideVal = this.m_ultrasonicMParam.objectDividePointA1ToWideVal;
            config.objectDividePointXVal = this.m_ultrasonicMParam.objectDividePointXVal;
            config.objectDividePointYVal = this.m_ultrasonicMParam.objectDividePointYVal;
            // Only a true result produces the dialog. m_ultrasonicMParam is not replaced, so the
            // page keeps its own object.
            if (DriverManager.SingletonHandle.ManulSetUltrasonicMParams(config))
                MessageBox_HX.ShowDialog("设置超声波工位参数成功", "提示", EMessageBoxButton_HX.OK);
        }

    }
}

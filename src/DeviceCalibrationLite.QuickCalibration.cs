/*
 * Runs a single-channel quick calibration from a WPF panel. On load it fills the tip-search-type
 * list, the consumable and channel combo boxes, and one result row per calibration item, which is
 * bound to the data grid. Starting a run checks the selected search mode (hh, hz or hm) and its
 * inputs, builds the tip layout, and reads every control value on the UI thread. It then calls
 * FastCalibrate on a worker task and sends the results back through Dispatcher.Invoke: tip and
 * hole positions go into labels, and row and well raw entries go through appendResult callbacks.
 * The offset selector switches which of two grid columns is shown.
 */
using DriverLib.Engine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using DriverLibrary;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using PropertyChanged;
using System.Windows.Media.TextFormatting;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    /// <remarks>单通道快速校准</remarks>
    /// //绘制界面上横坐标 [ 加样针第一、二个吸头（不校准）、并排10个孔、倒挂10个吸头、吸头加载器第1个吸头（不校准）、1孔板]
    public partial class DeviceCalibrationLite : UserControl
    {
        /// <summary>
        /// Bound to dataGrid in OnLoad. A run replaces each item by index with a fresh one that
        /// keeps only Name, so the grid gets replace notifications and old values disappear.
        /// </summary>
        ObservableCollection<MethodServiceBase.CalibrationResultItem> CalibrationResults = new ObservableCollection<MethodServiceBase.CalibrationResultItem>();

        /// <summary>
        /// Set to 0 when rboHit is checked and to 1 otherwise, including when IsChecked is null.
        /// </summary>
        int hitTipsIndex = -1;

        /// <summary>
        /// 初始化
        /// </summary>
        async void OnLoad(object sender, RoutedEventArgs args)
        {
            //加载寻吸头类型
            var HitTipsType = Enum.GetNames(typeof(DriverLib.Engine.TipsCalibrateType));

            // Adds one description per enum name, in the order Enum.GetNames returns them. The
            // selected index is later used directly as calibrateType.
            foreach (var tem in HitTipsType)
            {
                ckbHitTipsType.Items.Add(GetDescription(Enum.Parse(typeof(DriverLib.Engine.TipsCalibrateType), tem)));
            }
            //加载耗材
            InitCbxTipsAndPlateName();
            //加载通道
            IEnumerable<App.CommChannelInfo> channels = from pump in App.Instance.m_CommInfoList
                                                        select pump;
            // channels is a deferred LINQ query over m_CommInfoList, so it is enumerated here and
            // again by Count().
            foreach (App.CommChannelInfo item in channels)
            {
                this.cbxChannelNo.Items.Add(item.Channel);
            }
            // With no channels the selection stays at -1, and OnStart rejects that through the
            // SelectedValue null check.
            if (channels.Count() > 0)
            {
                this.cbxChannelNo.SelectedIndex = 0;
            }
            //初始化结果
            var values = Enum.GetValues(typeof(MethodServiceBase.CalibrationItem));
            // One row per CalibrationItem value, named after the value; its other fields stay
            // default until a run fills them.
            foreach (var value in values)
            {
                CalibrationResults.Add(new MethodServiceBase.CalibrationResultItem { Name = value.ToString() });
            }
            dataGrid.ItemsSource = CalibrationResults;

            cbxOffsetX.SelectedIndex = 0;
            hitTipsIndex = rboHit.IsChecked == true ? 0 : 1;
        }

        /// <summary>
        /// Validates the inputs, builds the layout for the chosen mode, and runs the calibration
        /// off the UI thread.
        /// </summary>
        async void OnStart(object sender, RoutedEventArgs e)
        {
            await DebugMsg();
            //参数验证
            if (cbxHitTipsType.SelectedIndex == -1)
            {
                MessageBox.Show(R._PlaseSelectLoadTipsChannel);
                return;
            }

            // hh and hz each need a tip selection; an empty box gets the prompt text written into
            // it. hm needs both end and start positions, and end is checked first.
            switch (cbxHitTipsType.SelectedIndex)
            {
                //hh寻两次，hz寻1次，hm工位
                case 0: //hh
                    if (String.IsNullOrEmpty(txtTipsSelect_hh.Text))
                    {
                        txtTipsSelect_hh.Text = R._PlaseSelectHitTips;
                        return;
                    }
                    break;
                case 1: //hz
                    if (String.IsNullOrEmpty(txtTipsSelect_hz.Text))
                    {
                        txtTipsSelect_hz.Text = R._PlaseSelectHitTips;
                        return;
                    }
                    break;
                case 2: //hm
                    if (String.IsNullOrEmpty(txtEnd_hm.Text))
                    {
                        MessageBox.Show(R._PlaseSelectEndLocations);
                        return;
                    }
                    if (String.IsNullOrEmpty(txtStart_hm.Text))
                    {
                        MessageBox.Show(R._PlaseSelectOriginLocations);
                        return;
                    }
                    break;
            }

            // Both the source tray and a channel must be selected before any calibration object is
            // touched.
            if (cbxSourceEquipmentplateName.SelectedIndex == -1)
            {
                MessageBox.Show(R._PlaseSelectSourceEquipmentDeviceTray);
                return;
            }

            if (cbxChannelNo.SelectedValue == null)
            {
                MessageBox.Show(R._PlaseSelectLoadTipsChannel);
                return;
            }

            // Created on first use and kept on MethodAction.Instance, so later runs reuse the same
            // strategy.
            if (MethodAction.Instance.HitTipsCalibrate == null)
            {
                MethodAction.Instance.HitTipsCalibrate = new HitTipsCalibrateStrategy();
            }

            // 寻吸头
            TipsAndPlateConfig source = cbxSourceEquipmentplateName.SelectedItem as DriverLib.Engine.TipsAndPlateConfig;
            DeckLayoutConfig HitTipsLocate = null;

            HitTipsAlg hitType;

            // The validation switch has no default, so an index above 2 gets past it and only
            // stops at the default case here.
            switch (cbxHitTipsType.SelectedIndex)
            {
                case 0: //hh
                    HitTipsLocate = this.cbxHitTipsplateName_hh.SelectedItem as DriverLib.Engine.DeckLayoutConfig;
                    hitType = hitTypeSelect.hh;
                    break;
                case 1: //hz
                    HitTipsLocate = this.cbxHitTipsplateName_hz.SelectedItem as DriverLib.Engine.DeckLayoutConfig;
                    hitType = hitTypeSelect.hz;
                    break;
                case 2: //hm
                    // For hm the layout is built from text fields; non-numeric row or column text
                    // makes Convert.ToInt32 throw.
                    HitTipsLocate = new DeckLayoutConfig();
                    //第一位
                    HitTipsLocate.StartHoleRow = Convert.ToInt32(txtRowSelect_hm.Text);
                    HitTipsLocate.StartHoleCol = Convert.ToInt32(txtColSelect_hm.Text);

                    //0代表 横向 1代表竖向
                    HitTipsLocate.SamplingOrder = (ORDERTYPE)rbo.SelectedIndex - 1;
                    //设定区域
                    //start x0 y0 横向 y 0-7 x 0-12   竖向 y 0-11 x 0-8
                    //end(x+y)
                    HitTipsLocate.NumColumns = rbo.SelectedIndex == 0 ? 8 : 12;
                    HitTipsLocate.NumRows = rbo.SelectedIndex == 0 ? 12 : 8;
                    hitType = hitTypeSelect.hm;

                    break;
                default:
                    return;
            }
            // Clears the previous run's tip and hole labels before a new result is shown.
            txtLocation4x96_lh.ClearValue(ContentControl.ContentProperty);
            txtLocation4x96_ly.ClearValue(ContentControl.ContentProperty);

            MethodAction.Instance.HitTipsCalibrate.IsDebug = cbxIsDebug.IsChecked.Value;

            // hitConfigOffset is 0, so calibrateType equals the selected index. The Y offset of 36
            // is added to location 4, so an entry of 10 becomes 46.
            int hitConfigOffset = 0;
            int hitLocationOffset_X = 0;
            int hitLocationOffset_Y = 9 * 4;
            // The controls are read here on the UI thread; the calibration below runs on a worker.
            int calibrateType = ckbHitTipsType.SelectedIndex + hitConfigOffset;
            // The combo shows 1-based tip channels, so "1" becomes channel 0.
            int tipChannel = Convert.ToInt32(cbx96TipChannelNo.SelectedItem) - 1;
            // Convert.ToSingle throws on empty or non-numeric text. This happens before the worker
            // starts, so nothing has been reset yet.
            float location2X = Convert.ToSingle(txtLocation2c96_lh_x.Text), location4X = Convert.ToSingle(txtLocation4x96_lh_x.Text) + hitLocationOffset_X, location5X = Convert.ToSingle(txtLocation5x96_lh_x.Text);
            float location2Y = Convert.ToSingle(txtLocation2c96_ly_x.Text), location4Y = Convert.ToSingle(txtLocation4x96_ly_x.Text) + hitLocationOffset_Y, location5Y = Convert.ToSingle(txtLocation5x96_ly_x.Text);
            float dented = Convert.ToSingle(txtDented.Text), xoffset = Convert.ToSingle(txtXOffset.Text);
            int channelNo = Convert.ToInt32(cbxChannelNo.SelectedItem);
            // The indexes are captured so the worker never reads controls.
            int hitTipsTypeIndex = cbxHitTipsType.SelectedIndex, calibrateTypeIndex = ckbHitTipsType.SelectedIndex, orderIndex = rbo.SelectedIndex;

            await Task.Run(() =>
            {
                // The timer is restarted at the start of each run, and the calibration below only
                // proceeds while less than 60 seconds have passed since then.
                stopWatch.Restart();

                // The bound collection is changed through the dispatcher because the grid observes
                // it.
                this.Dispatcher.Invoke(() =>
                {
                    for (int i = 0; i < CalibrationResults.Count; i++)
                    {
                        CalibrationResults[i] = new MethodServiceBase.CalibrationResultItem { Name = CalibrationResults[i].Name };
                    }
                });


                if (stopWatch.Elapsed.TotalSeconds < 60)
                {
                    // The arm index is nIndex plus the first arm id. The tip and rack outputs are
                    // handled separately below.
                    var result = MethodAction.Instance.HitTipsCalibrate.FastCalibrate(source, HitTipsLocate, nIndex + MethodAction.Instance.ArmIds[0], out var TipA262, out var Rack262, calibrateType, tipChannel,
                        location2X, location4X, location5X,
                        location2Y, location4Y, location5Y, dented: dented, xoffset: xoffset, false, channelNo, hitType);

                    // If either position is missing, a message is shown and no raw results are
                    // processed.
                    if (result.TipA == null || result.HolesB == null)
                    {
                        Window.GetWindow(this).Dispatcher.Invoke(() =>
                        {
                            this.HandyMessageBox("setting error , try again !");
                        });
                        return;
                    }
                    CalculationRawResult(result.TipA, result.HolesB, result.Results, out R0RawResult rawResult);
                    this.Dispatcher.Invoke(() =>
                    {
                        txtLocation4x96_lh.Content = result.TipA;
                        txtLocation4x96_ly.Content = result.HolesB;
                    });

                    // Each appendResult may produce a UI-update action. It runs on the dispatcher
                    // only when it is not null, and ?. skips missing results.
                    Action txt262A = null;
                    TipA262?.appendResult(MethodAction.Instance.m_deviceControl, out txt262A);
                    if (txt262A != null) this.Dispatcher.Invoke(txt262A);
                    Action timeA = null;
                    Rack262?.appendResult(MethodAction.Instance.m_deviceControl, out timeA);
                    if (timeA != null) this.Dispatcher.Invoke(timeA);

                    Action trayStartRawA = null;
                    result.TrayStartRaw?.appendResult(MethodAction.Instance.m_deviceControl, out trayStartRawA);
                    if (trayStartRawA != null) this.Dispatcher.Invoke(trayStartRawA);

                    // For hh and hz, calibrate type index 2 or 3 gives 8 rows and anything else
                    // gives 12. For hm, order index 0 gives 8 rows and any other index gives 12.
                    int rowcount;
                    if (hitTipsTypeIndex != 2)
                    {
                        rowcount = (calibrateTypeIndex == 2 || calibrateTypeIndex == 3) ? 8 : 12;
                    }
                    else
                    {
                        rowcount = orderIndex == 0 ? 8 : 12;
                    }
                    int count = 0;
                    // count runs on across rows in steps of 13 per row, so row 1 starts at
                    // RawResults.Raw[13] and 12 rows read indices 0 to 155.
                    for (int row_i = 0; row_i < rowcount; row_i++)
                    {
                        Action rowStartRawA = null;
                        result.RowStartWell.Raw[row_i]?.appendResult(MethodAction.Instance.m_deviceControl, out rowStartRawA);
                        if (rowStartRawA != null) this.Dispatcher.Invoke(rowStartRawA);

                        for (int col_i = 0; col_i < 13; col_i++)
                        {
                            Action ss = null;
                            var raw = result.RawResults.Raw[count++]?.appendResult(MethodAction.Instance.m_deviceControl, out ss);
                            // A null entry, or a null return from appendResult, skips that well
                            // without invoking anything.
                            if (raw == null) continue;
                            this.Dispatcher.Invoke(ss);
                        }
                    }
                }
            });
        }

        void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void OnOffsetChecked(object sender, RoutedEventArgs e)
        {
            // Needs at least three columns. Index 0 hides column 1 and auto-sizes column 2; any
            // other index does the reverse.
            if(dataGrid.Columns.Count > 2)
            {
                if(cbxOffsetX.SelectedIndex == 0)
                {
                    dataGrid.Columns[1].Width = 0;
                    dataGrid.Columns[2].Width = DataGridLength.Auto;
                }
                else
                {
                    dataGrid.Columns[1].Width = DataGridLength.Auto;
                    dataGrid.Columns[2].Width = 0;
                }
            }
        }
    }
}

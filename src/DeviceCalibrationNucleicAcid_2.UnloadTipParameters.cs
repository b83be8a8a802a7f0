/*
 * Loads the unload-tip calibration parameters from a JSON file in the application's Config folder
 * into LocationNucleicAcid, shows them in a grid and in per-platform edit controls, and writes
 * edits back into that in-memory model. LoadUnloadTipParameters fills the combo boxes, reads the
 * file and binds the grid. Choosing a platform in pltSourceList records both its list position and
 * its Value, then calls controlInit. controlInit shows the eight Z heights and base Z heights as
 * semicolon-separated text and ticks the A1–A8 channel boxes. LocationDataSave parses that text
 * and those boxes back into the same entry and reports the outcome through its callback.
 */
using System;
using System.Windows.Controls;
using DriverLib.Engine;
using Newtonsoft.Json;
using System.IO;
using DriverTest.Manager;

namespace DriverTest.UIView
{
    /// <summary>
    /// 取枪道头
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Reads the unload-tip parameters and fills the platform lists; UserControl_Loaded calls
        /// it.
        /// </summary>
        private void LoadUnloadTipParameters()
        {
            {
                string parentId = TmpClass.GetMaterSecondKeyNameToParent(0, 1);
                // The path is built from the application's base directory, so the JSON file is
                // looked up next to the executable and not in the working directory.
                dataPath = System.AppDomain.CurrentDomain.BaseDirectory + "Config/UnloadTipDataWH_2.json";
                cbPlatformType.ItemsSource = null;
                // The platform combo and the three mode combos below all bind to the same Datas
                // list, and each starts at its first item.
                var platTypes = EntityConfigRun.GetC(888).Datas;
                cbPlatformType.ItemsSource = platTypes;
                cbPlatformType.SelectedIndex = 0;

                // OpenOrCreate creates an empty file on first run. DeserializeObject of empty text
                // returns null, in which case the list is not loaded.
                FileStream fs = new FileStream(dataPath, FileMode.OpenOrCreate, FileAccess.Read);
                // The text is decoded with Encoding.Default, so the file must be written in that
                // encoding for non-ASCII text to read back unchanged.
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                string configJson = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                LocationNucleicAcid = JsonConvert.DeserializeObject<LocationClassWH>(configJson);

                cbStartMode.ItemsSource = EntityConfigRun.GetC(888).Datas;
                cbStartMode.SelectedIndex = 0;

                cbEndMode.ItemsSource = EntityConfigRun.GetC(888).Datas;
                cbEndMode.SelectedIndex = 0;

                cbPlateMode.ItemsSource = EntityConfigRun.GetC(888).Datas;
                cbPlateMode.SelectedIndex = 0;

                // The grid is bound only when the file gave an object; on an empty or first-run
                // file it stays empty.
                if (LocationNucleicAcid != null)
                {
                    LocationDataLoad();
                }
            }
        }

        /// <summary>
        /// Copies the entry at sourcePlatformIndex into the edit controls and repairs its channelId
        /// in place before showing it.
        /// </summary>
        private void controlInit()
        {
            placeZAxis.Text = "";
            basezAxis.Text = "";
            for (int i = 0; i < 8; i++)
            {
                // Each value gets a trailing ';', so the heights {1.5, 2, …} become "1.5;2;…;"
                // with a ';' after the eighth value.
                placeZAxis.Text += LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].zAxisVal[i].ToString() + ";";
                basezAxis.Text += LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].basezAxisVal[i].ToString() + ";";
            }
             

            // A missing or wrong-length channelId is replaced by eight 1s, meaning all channels
            // on, so the loop below can index 0–7 safely.
            if (LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId == null)
            {
                LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };
            }
            if (LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId.Length != 8)
            {
                LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };
            }
            for (int i = 0; i < 8; i++)
            {
                // A check box that FindName cannot resolve is skipped, and the value for its
                // channel is left unshown.
                if (((CheckBox)FindName($"A{i + 1}")) == null)
                {
                    continue;
                }
                ((CheckBox)FindName($"A{i + 1}")).IsChecked = LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId[i] > 0 ? true : false;
            }
        }

        //配置文件数据地址
        string dataPath;
        /// <summary>
        /// 位置信息
        /// </summary>
        public LocationClassWH LocationNucleicAcid { get; set; }

        /// <summary>
        /// 与全局变动标准值计算插值得出的位置改动类;
        /// </summary>
        public LocationClassWH eigenLocationNucleicAcid { get; set; }
        /// <summary>
        /// selectedIndex is the selected item's position in pltSourceList and indexes
        /// unloadParamWHS in the property accessors below. sourcePlatformIndex is the item's Value
        /// and indexes it in controlInit and LocationDataSave. The two address the same entry only
        /// when the Value equals the position.
        /// </summary>
        int selectedIndex = 0;
        int sourcePlatformIndex = 0;//载盘索引

        string sourcePlatformName;//选中的平台
                                  /// <summary>
                                  /// 点击更改其他载台
                                  /// </summary>
                                  /// <param name="sender"></param>
                                  /// <param name="e"></param>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedIndex = pltSourceList.SelectedIndex;
            sourcePlatformName = (pltSourceList.SelectedItem as NameValueEntity<int>)?.Name;//返回类型名称加值             
            // Convert.ToInt32 of a null object returns 0, so a selection that is not a
            // NameValueEntity<int> falls back to entry 0.
            sourcePlatformIndex = Convert.ToInt32((pltSourceList.SelectedItem as NameValueEntity<int>)?.Value); //载台类型
            controlInit();
        }

        /// <summary>
        /// 平台中的坐标点位置信息
        /// </summary>
        public SampleLoadClassWH eigenSampleLoadNucleicAcid { get; set; }


        #region 加载设置数据保存数据操作
        /// <summary>
        /// 加载列表
        /// </summary>
        public void LocationDataLoad()
        {
            //加载配置文件列表
            UnloadParamWHDataGrid.ItemsSource = null;
            UnloadParamWHDataGrid.ItemsSource = LocationNucleicAcid.unloadParamWHS;
            UnloadParamWHDataGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="result"></param>
        public void LocationDataSave(Action<bool, bool> result)
        {
            UnloadParamWHClass unloadParam = LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex];//找出排枪类

            // The stored heights are rebuilt in the same "v;v;…;" form that controlInit wrote, so
            // unedited text can be recognised and left unparsed.
            string curenValStr = "";
            for (int i = 0; i < 8; i++)
            {
                curenValStr += LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].zAxisVal[i] + ";";
            }
            if (string.IsNullOrWhiteSpace(placeZAxis.Text) && string.IsNullOrWhiteSpace(curenValStr))//如果为空一起为空
            {
                LocationNucleicAcid.unloadParamWHS[Convert.ToInt32(sourcePlatformIndex)].zAxisVal = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
            }
            else
            {
                // A trailing ';' is trimmed on both sides, so "1;2;3;4;5;6;7;8;" and
                // "1;2;3;4;5;6;7;8" both match stored values 1 to 8. Only text that differs from
                // the stored values is parsed again.
                if (placeZAxis.Text.TrimEnd(';') != curenValStr.TrimEnd(';'))
                {
                    var arrays = placeZAxis.Text.TrimEnd(';').Split(';');
                    // The text must hold exactly eight parts. For example, "10;10;10;10;10;10;10"
                    // has seven parts and fails here.
                    if (arrays.Length != 8)
                    {
                        // The method reports failure and returns before the base heights and
                        // channels are touched.
                        result(false, false);
                        return;
                    }
                    // Convert.ToSingle parses with the current culture and throws on text that is
                    // not a number, so that case is not reported through result.
                    LocationNucleicAcid.unloadParamWHS[Convert.ToInt32(sourcePlatformIndex)].zAxisVal
                         = new float[] { Convert.ToSingle(arrays[0]), Convert.ToSingle(arrays[1]), Convert.ToSingle(arrays[2]), Convert.ToSingle(arrays[3]), Convert.ToSingle(arrays[4]), Convert.ToSingle(arrays[5]), Convert.ToSingle(arrays[6]), Convert.ToSingle(arrays[7]) };
                }

            }

            curenValStr = "";
            for (int i = 0; i < 8; i++)
            {
                curenValStr += LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].basezAxisVal[i] + ";";
            }
            if (string.IsNullOrWhiteSpace(basezAxis.Text) && string.IsNullOrWhiteSpace(curenValStr))//如果为空一起为空
            {
                LocationNucleicAcid.unloadParamWHS[Convert.ToInt32(sourcePlatformIndex)].basezAxisVal = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
            }
            else
            {
                
                // The base heights follow the same compare-then-parse rule as the Z heights above.
                if (basezAxis.Text.TrimEnd(';') != curenValStr.TrimEnd(';'))
                {
                    var arrays = basezAxis.Text.TrimEnd(';').Split(';');
                    if (arrays.Length != 8)
                    {
                        // By this point any changed Z heights are already written to the entry, so
                        // this failure leaves them saved while the channels remain unchanged.
                        result(false, false);
                        return;
                    }
                    LocationNucleicAcid.unloadParamWHS[Convert.ToInt32(sourcePlatformIndex)].basezAxisVal
                         = new float[] { Convert.ToSingle(arrays[0]), Convert.ToSingle(arrays[1]), Convert.ToSingle(arrays[2]), Convert.ToSingle(arrays[3]), Convert.ToSingle(arrays[4]), Convert.ToSingle(arrays[5]), Convert.ToSingle(arrays[6]), Convert.ToSingle(arrays[7]) };
                }

            }

            // Channels whose check box cannot be found stay 0, so they are saved as off.
            int[] channelArray = new int[8];
            for (int i = 0; i < 8; i++)
            {
                if (((CheckBox)FindName($"A{i + 1}")) == null)
                {
                    continue;
                }
                channelArray[i] = ((CheckBox)FindName($"A{i + 1}")).IsChecked == true ? 1 : 0;
            }
            // The whole array is replaced, so any earlier reference to the old channelId array no
            // longer reflects the saved state.
            LocationNucleicAcid.unloadParamWHS[sourcePlatformIndex].channelId = channelArray;
            // Success means only that LocationNucleicAcid was updated in memory; nothing in this
            // method writes to dataPath.
            result(true, true);
        }
        #endregion

        #region 点选更改
        /// <summary>
        /// 放下弹簧复位高度
        /// </summary>
        public float basezAxisVal
        {
            get
            {
                // Only element 0 is read, so the eight per-channel values show as one number.
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].basezAxisVal[0];
            }
            set
            {
                // Setting the value overwrites all eight channels with it and discards any
                // per-channel differences.
                LocationNucleicAcid.unloadParamWHS[selectedIndex].basezAxisVal = new float[]
                {
                         value,
                        value,
                        value,
                        value,
                        value,
                        value,
                        value,
                        value
                };
            }
        }

        /// <summary>
        /// 穿刺头放物料高度
        /// </summary>
        public float zAxisVal
        {
            get
            {
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].zAxisVal[0];
            }
            set
            {
                // Like basezAxisVal, this setter copies one value into all eight channels.
                LocationNucleicAcid.unloadParamWHS[selectedIndex].zAxisVal = new float[]
                {
                        value,
                        value,
                        value,
                        value,
                        value,
                        value,
                        value,
                        value
                };
            }
        }
        /// <summary>
        /// X 放Tip x偏差
        /// </summary>
        public float xAxisVal
        {
            get
            {
                // The X and Y offsets are single values per entry, unlike the eight-value Z
                // arrays.
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].xAxisVal;
            }
            set
            {
                LocationNucleicAcid.unloadParamWHS[selectedIndex].xAxisVal = value;
            }
        }
        /// <summary>
        /// Y放Tip y偏差
        /// </summary>
        public float yAxisVal
        {
            get
            {
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].yAxisVal;
            }
            set
            {
                LocationNucleicAcid.unloadParamWHS[selectedIndex].yAxisVal = value;
            }
        }

        /// <summary>
        /// 通道数(参数未使用)
        /// </summary>
        public int channelCount
        {
            get
            {
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].channelCount;
            }
            set { LocationNucleicAcid.unloadParamWHS[selectedIndex].channelCount = value; }
        }

        /// <summary>
        /// 通道顺序位id
        /// </summary>
        public int[] channelId
        {
            get
            {
                // The returned value is the entry's own array, so changing its elements changes
                // the model directly.
                return LocationNucleicAcid.unloadParamWHS[selectedIndex].channelId;
            }
            set { LocationNucleicAcid.unloadParamWHS[selectedIndex].channelId = value; }
        }

        #endregion

        #region 数据变化监测
        public static void OnObserveLocationWHCHange(DeviceCalibrationNucleicAcid_2 oldLocationClass)
        {

        }
        #endregion
    }
}

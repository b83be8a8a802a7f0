/*
 * When the control loads, it builds plate names from the plate count, then loads or creates the
 * per-site plate position file. It then looks up the axis, tip and gripper components, fills the
 * selector lists, and starts the background task and the signal subscription. The names built in
 * the load handler feed UpdatePositionConfig. That method reads the JSON file, adds zeroed entries
 * for plate names it lacks, and writes the list back through SavePositionConfig. plateCollection
 * and positionConfigPath must both be set before UpdatePositionConfig runs, because seeding
 * indexes the names by plate number and saving writes to that path. closeConnect_Click turns off
 * the servo of the axis component found at load time.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MethodAction = DriverLib.Engine.MethodAction;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //工作站类型
            this.positionConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "站类型：" + MethodAction.Instance.State.ToString() + ".json");

            this.tbGlobalSpeed.Text = (MethodAction.Instance).GlobalSpeed.ToString();

            for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
            {
                string _num = $"labware{i:D2}";
                // The last-plate check comes first, so the final plate is always "labwareLast"
                // even when its number is 1 to 5. For example, PlateCount 4 gives labwareA01,
                // labwareB02, labwareC03 and labwareLast. Plates 6 to 18 become labwareF06 and so
                // on, and plates past 18 keep the plain form, such as labware19.
                if (i == MethodAction.Instance.PlateCount)
                {
                    _num = "labwareLast";
                }
                else if (i == 1)
                {
                    _num = $"labwareA{i:D2}";
                }
                else if (i == 2)
                {
                    _num = $"labwareB{i:D2}";
                }
                else if (i == 3)
                {
                    _num = $"labwareC{i:D2}";
                }
                else if (i == 4)
                {
                    _num = $"labwareD{i:D2}";
                }
                else if (i == 5)
                {
                    _num = $"labwareE{i:D2}";
                }
                else if (i >= 6 && i <= 18)
                {
                    _num = $"labwareF{i:D2}";
                }
                // UpdatePositionConfig reads these names by position, taking plate number minus
                // one, so the order added here sets which name each plate number gets.
                plateCollection.Add(_num);
            }

            // The list is bound before the layout pass below, so that its rows exist as visual
            // children when they are searched.
            this.listviewPlate.ItemsSource = plateCollection;

            // 加载
            UpdatePositionConfig();

            // 添加机械臂选项
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("IGESAirHandle"))
            {
                // The as cast gives null when the entry is not an AxesComp; closeConnect_Click
                // checks idAxis for null before using it.
                idAxis = ComponentsManager.Instance.ComponentDic["IGESAirHandle"] as AxesComp;
            }
            // 吸头提示
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("IGESTips"))
            {
                tips1 = ComponentsManager.Instance.ComponentDic["IGESTips"] as TipsComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("IGESWorkTips"))
            {
                tips2 = ComponentsManager.Instance.ComponentDic["IGESWorkTips"] as TipsComp;
            }
            // 夹爪提示
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("IGESMan"))
            {
                grips1 = ComponentsManager.Instance.ComponentDic["IGESMan"] as GrippersComp;
            }
            // 夹爪
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("IGESPU"))
            {
                grips2 = ComponentsManager.Instance.ComponentDic["IGESPU"] as GrippersComp;
            }

            this.tbTeachLabwareName.Text = "labware" + MethodAction.Instance.TeachLabwareName;

            // The list is laid out first, so the rows just bound have their containers.
            listviewPlate.UpdateLayout();
            // This returns every ListViewItem found anywhere under the list in the visual tree,
            // nested ones included.
            var s = this.GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));

            headItems = new List<string>{
                "抓头1","抓头2","探针","吸头弹出X","一次混匀"
            };
            armItems = new List<string>{
                "X轴","Y轴","Z轴","C轴","W轴"
            };
            // This requires the "IGESTips" component to be present. If it is missing, tips1
            // stays unset and this line throws. With TipsAll = 8, the channel list is "1" through
            // "8".
            channelItems = Enumerable.Range(1, Convert.ToInt32(tips1.TipsAll)).Select(i => i.ToString()).ToList();

            // Only rows that exist at this moment get the double-click handler; rows created later
            // are not wired here.
            s.ForEach(ele =>
            {
                ele.MouseDoubleClick += S_AttachProperty;
            });

            if (headItems.Count > 0)
            {
                // headItems was just filled with five entries, so this branch is taken and the
                // first head option is selected.
                this.head.SelectedIndex = 0;
            }
            this.idArmComboBox.ItemsSource = armItems;
            if (armItems.Count > 0)
            {
                this.idArmComboBox.SelectedIndex = 0;
            }
            this.channel.ItemsSource = channelItems;
            if (channelItems.Count > 0)
            {
                this.channel.SelectedIndex = 0;
            }
            // Channels are numbered from 1, so selectedChannel is the selected index plus one. With an
            // empty channel list it becomes 0.
            this.selectedChannel = this.channel.SelectedIndex + 1;
            this.TipTestType.ItemsSource = tipTestTypeNames;
            // An index of -1 leaves no tip test type selected at start.
            this.TipTestType.SelectedIndex = -1;
            this.chkIsContinuouslyJog.IsChecked = false;

            // LongRunning hints to the scheduler that BackgroundWork should get its own thread
            // rather than a pool thread.
            Task.Factory.StartNew(BackgroundWork, TaskCreationOptions.LongRunning);
            // Removing the handler before adding it keeps exactly one subscription if Loaded fires
            // more than once, so each signal reaches the handler only once.
            MethodAction.Instance.SignalChange -= HandleDriverSignalByMethaction;
            MethodAction.Instance.SignalChange += HandleDriverSignalByMethaction;
        }

        // 搜索相同 type 的子对象
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();
            // This is a depth-first walk: each child is checked, then its own subtree, so a
            // matching parent comes before its matching descendants.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                // The runtime type must equal typename exactly, so subclasses of T are not
                // collected even though the is check alone would accept them.
                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }

        /// <summary>
        /// 将工位数配置更新到 NPP针吸参数文件中
        /// 更改更新现有文件
        /// </summary>
        private bool UpdatePositionConfig()
        {
            bool result;
            try
            {
                // When the file is missing, listPositionCoord keeps whatever value it already had; an
                // empty file gives an empty list. Any exception makes the method return false.
                if (File.Exists(positionConfigPath))
                {
                    string json = File.ReadAllText(positionConfigPath);
                    listPositionCoord = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
                }

                // An empty list seeds one entry per site and plate, each with four zeroed points
                // (Pos1 to Pos4). For example, 2 sites and 10 plates give 20 entries.
                if (listPositionCoord.Count == 0)
                {
                    for (int site = 1; site <= MethodAction.Instance.SiteCount; site++)
                    {
                        for (int plate = 1; plate <= MethodAction.Instance.PlateCount; plate++)
                        {
                            // plateCollection is indexed from zero while plates are numbered from
                            // one, so plate 1 takes the first name.
                            string name = plateCollection[plate - 1];
                            var tmpInfo = new PositionCoord();
                            tmpInfo.PlateIndex = plate;
                            tmpInfo.SiteIndex = site;
                            tmpInfo.PlateName = name;
                            tmpInfo.Remark = "labware";
                            tmpInfo.Points.Add("Pos1", new Point3D(0f, 0f, 0f, 0f));
                            tmpInfo.Points.Add("Pos2", new Point3D(0f, 0f, 0f, 0f));
                            tmpInfo.Points.Add("Pos3", new Point3D(0f, 0f, 0f, 0f));
                            tmpInfo.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
                            listPositionCoord.Add(tmpInfo);
                        }
                    }
                    result = SavePositionConfig();
                }
                else if (plateCollection.Any(name => !listPositionCoord.Any(c => c.PlateName == name)))
                {
                    // This branch is reached only when some plate name has no entry under any
                    // site. Missing site-and-name pairs are then filled in for every site.
                    for (int site = 1; site <= MethodAction.Instance.SiteCount; site++)
                    {
                        for (int plate = 1; plate <= MethodAction.Instance.PlateCount; plate++)
                        {
                            string name = plateCollection[plate - 1];
                            // Entries are matched by name and site, not by PlateIndex. An entry is
                            // found only if its name is the plate's name in the plate list.
                            var tmpInfo1 = listPositionCoord.FirstOrDefault(c => c.PlateName == name && c.SiteIndex == site);
                            // Existing entries are left as they are, so saved points are kept and
                            // only absent pairs get new zeroed points.
                            if (tmpInfo1 == null)
                            {
                                tmpInfo1 = new PositionCoord();
                                tmpInfo1.PlateIndex = plate;
                                tmpInfo1.SiteIndex = site;
                                tmpInfo1.PlateName = name;
                                tmpInfo1.Remark = "labware";
                                tmpInfo1.Points.Add("Pos1", new Point3D(0f, 0f, 0f, 0f));
                                tmpInfo1.Points.Add("Pos2", new Point3D(0f, 0f, 0f, 0f));
                                tmpInfo1.Points.Add("Pos3", new Point3D(0f, 0f, 0f, 0f));
                                tmpInfo1.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
                                listPositionCoord.Add(tmpInfo1);
                            }
                        }
                    }
                    // The method's result here is whether the rewritten file could be saved.
                    result = SavePositionConfig();
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 保存NPP文件
        /// </summary>
        /// <returns></returns>
        private bool SavePositionConfig()
        {
            try
            {
                // The whole list is written, overwriting the file, so entries added in memory and
                // entries read from disk are stored together. Any serialization or write error
                // makes the method return false.
                string str = JsonConvert.SerializeObject(listPositionCoord, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(this.positionConfigPath, str);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void closeConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AxesComp axisDevice = idAxis;
                if (axisDevice == null) return;
                // Any exception from ServiceOff is caught and discarded, so the click gives no
                // message either way.
                axisDevice.ServiceOff();
            }
            catch (Exception ex)
            {
            }
        }
    }
}

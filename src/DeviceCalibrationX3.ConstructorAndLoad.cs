/*
 * Sets up the X3 calibration screen and loads its teach-position data. The constructor fills the
 * field defaults and the combo-box item lists, builds the UI and hooks dispatcher shutdown.
 * Btn_Load then runs in a fixed order: it points coordFilePath at a model-specific file, loads or
 * builds the position grid through InitPlateCoords, and fills the plate list. It then looks up the
 * axes, tips and grippers components, binds the combo boxes, starts the axis-position loop and
 * attaches the signal handler. GetChildObjects walks the visual tree and returns every element of
 * one exact type.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Every field gets its default before InitializeComponent runs, so the combo-box lists are
        /// never null when the XAML is built. coordFilePath gets a default here that Btn_Load later
        /// replaces.
        /// </summary>
        public DeviceCalibrationX3()
        {
            rroRAMP4L3 = new List<string>() { "全部", "01" };
            resetItems = new List<string>() { "移载模组X轴复位", "升降版模组Z轴复位", "全部", "整板模组Z轴低速复位", "传输模组Y轴复位" };
            qNTd5U9qca = false;
            channelItems = new List<string>() { "全部", "01", "02", };
            RhbRjY3Km9 = 0f;
            C89RzgrFyd = 0f;
            qiZd1BNmul = 0f;
            Tg9RyJ7gyd = 0f;
            l1TRareVIR = 0f;
            qb6R7FS5Z5 = 0f;
            knKRlpoMeL = new List<string>() { "移载X轴", "整板模组Z轴", "升降旋转Z轴" };
            QbNR0wUjWe = 0f;
            tipTestTypeItems = new List<string>() { "装枪", "取枪", "扫描", "清洗", "负压检测", "正压检测" };
            eoYRneXLVk = 0f;
            zyTduPA4pm = false;
            n9MdhqBWrg = false;
            lBqdZrTfCo = 0f;
            PVddNiSXEj = 0f;
            cbSd2ra9wP = false;
            tbCdwOg34v = false;
            YZwddexfqi = false;
            dJ6dLl271w = false;
            cYTRKpw4MW = false;
            isMopBarCalcRunning = false;
            dDwd9bNpWp = false;
            selectedChannel = 1;
            plateCollection = new ObservableCollection<string>();
            jGgdUbViVe = false;
            xHkdp2U110 = false;
            TYQditaDjW = false;
            CKvdqq5cuR = false;
            ipxRgakgRo = 0f;
            e7ZRJCK0qg = null;
            jfpRfmfIu0 = null;
            e12RXTCCE3 = null;
            FXrRo5NhQH = new List<Common.PositionCoord>();

            // The file name sits next to the running assembly. Btn_Load swaps it for a name that
            // includes the selected model, before any file is read.
            coordFilePath = (string)CombinePath(GetDirectoryName(GetAssemblyLocation()), pmSvdsyeDyUkSQdIoyP(1410));
            InitializeComponent();
            InitializeAction(MethodAction.Instance);
            AddShutdownStarted(GetDispatcher(this), new EventHandler(Dispatcher_ShutdownStarted));
        }

        #region 私有方法

        /// <summary>
        /// coordFilePath must be reassigned before InitPlateCoords runs, because that method reads
        /// and writes whatever path the field holds. InitPlateCoords' result is ignored, so a
        /// failed load still fills the rest of the screen.
        /// </summary>
        private void Btn_Load(object e, RoutedEventArgs o)
        {
            coordFilePath = (string)CombinePath(GetDirectoryName(GetAssemblyLocation()), ConcatStrings(pmSvdsyeDyUkSQdIoyP(1464), MethodAction.Instance.SelectedModel.ToString(), "Coord.json"));
            InitPlateCoords();
            this.tbGlobalSpeed.Text = MethodAction.Instance.Global_JogSpeed.ToString();

            int count = 1;
            // The bound is re-read on each pass, and labels are numbered from 1. For example, with
            // three plates and HighPlates holding 2, the labels are Plate1, 开孔板02 and Plate3.
            while (count <= GetPlateCount(MethodAction.Instance))
            {
                string str = "Plate" + count;
                if (MethodAction.Instance.HighPlates.Contains(count))
                {
                    str = "开孔板" + "0" + count;
                }
                // Items are appended to the existing collection. Nothing here clears it first, so
                // each load adds to what is already there.
                this.plateCollection.Add(str);
                count++;
            }
            this.listviewPlate.ItemsSource = plateCollection;

            // Each component is looked up by key and cast with `as`. A missing key leaves the
            // field at its earlier value, and an entry of another type sets it to null.
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey((string)pmSvdsyeDyUkSQdIoyP(1566)))
            {
                e7ZRJCK0qg = Singleton<ComponentsManager>.Instance.ComponentDic[(string)pmSvdsyeDyUkSQdIoyP(1566)] as AxesComp;
            }
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey((string)pmSvdsyeDyUkSQdIoyP(1580)))
            {
                jfpRfmfIu0 = Singleton<ComponentsManager>.Instance.ComponentDic[(string)pmSvdsyeDyUkSQdIoyP(1580)] as TipsComp;
            }
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey((string)pmSvdsyeDyUkSQdIoyP(1596)))
            {
                e12RXTCCE3 = Singleton<ComponentsManager>.Instance.ComponentDic[(string)pmSvdsyeDyUkSQdIoyP(1596)] as GrippersComp;
            }
            this.tbTeachLabwareName.Text = (string)pmSvdsyeDyUkSQdIoyP(1622) + GetLabwareName(MethodAction.Instance);

            var s = this.GetChildObjects<ListViewItem>(this.listviewPlate, typeof(ListViewItem));
            // On load the head list shrinks to one item, and the arm list drops the middle entry
            // from the constructor's list.
            rroRAMP4L3 = new List<string>() { "全部" };
            this.knKRlpoMeL = new List<string>() { "移载X轴", "升降旋转Z轴" };
            if (jfpRfmfIu0 != null)
            {
                // With a tips component present, the channel list becomes "1" to N, where N is
                // that component's tip count. For example, eight tips give "1" through "8".
                // Without the component, the constructor's list stays.
                channelItems = Enumerable.Range(1, GetTipCount(jfpRfmfIu0.TipsAll)).Select(x => x.ToString()).ToList();
            }
            s.ForEach(x => this.listviewPlate.Items.Remove(x));

            this.head.ItemsSource = rroRAMP4L3;
            // Each Count check keeps SelectedIndex at its default when a list is empty, instead of
            // pointing at an item that does not exist.
            if (this.rroRAMP4L3.Count > 0)
            {
                this.head.SelectedIndex = 0;
            }
            this.idArmComboBox.ItemsSource = knKRlpoMeL;
            if (this.knKRlpoMeL.Count > 0)
            {
                this.idArmComboBox.SelectedIndex = 0;
            }
            this.channel.ItemsSource = channelItems;
            if (this.channelItems.Count > 0)
            {
                this.channel.SelectedIndex = 0;
            }
            // selectedChannel holds a 1-based channel number, so selected index 0 maps to channel 1.
            selectedChannel = channel.SelectedIndex + 1;
            this.TipTestType.ItemsSource = tipTestTypeItems;
            // A SelectedIndex of -1 leaves no test type chosen until the user picks one.
            this.TipTestType.SelectedIndex = -1;
            this.chkIsContinuouslyJog.IsChecked = false;

            // UpdateAxisPos runs as a long-running task, which hints the scheduler to give it its
            // own thread instead of holding a pool thread.
            Task.Factory.StartNew(new Action(UpdateAxisPos), TaskCreationOptions.LongRunning);
            // The handler is detached before it is attached, so loading again attaches it once.
            RemoveSignalChanged(MethodAction.Instance, new SignalChangedEventHandler(Instance_Error));
            AddSignalChanged(MethodAction.Instance, new SignalChangedEventHandler(Instance_Error));
        }

        #endregion

        /// <summary>
        /// Searches depth-first, visiting each child before that child's descendants. A child is
        /// kept only when its runtime type equals typename exactly, so subclasses of T are skipped.
        /// Matches nested inside matches are still collected.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            List<T> childList = new List<T>();
            int childCount = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is T element && element.GetType() == typename)
                {
                    childList.Add(element);
                }
                // The recursion also goes into matched children. The walk ends at elements with no
                // visual children.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }

        /// <summary>
        /// Loads the position list from the JSON file at coordFilePath and makes sure every plate has
        /// one "PosN" entry per arm. Returns TgsDIu1cP3's result when entries were added, true when
        /// nothing changed, and false on any exception.
        /// </summary>
        private bool InitPlateCoords()
        {
            try
            {
                // When the file is missing, FXrRo5NhQH keeps its current contents: an empty list
                // after construction, or the list from an earlier load.
                bool exists = FileExists(coordFilePath);
                if (exists)
                {
                    string list = (string)ReadFileText(coordFilePath);
                    // If the file holds the JSON literal null, deserialization returns null. The
                    // fallback turns that into an empty list, so the count checks below do not
                    // fail.
                    FXrRo5NhQH = JsonConvert.DeserializeObject<List<DriverTest.UIView.Common.PositionCoord>>(list) ?? new List<DriverTest.UIView.Common.PositionCoord>();
                }

                if (FXrRo5NhQH.Count == 0)
                {
                    int plate = 1;
                    // The grid has QF6t9WyZr0m8NWwfLhX columns times GetPlateCount names. For
                    // example, 2 and 3 give six entries: Pos1 to Pos3 in column 1, then Pos1 to
                    // Pos3 in column 2.
                    while (plate <= QF6t9WyZr0m8NWwfLhX(MethodAction.Instance))
                    {
                        int arm = 1;
                        while (arm <= GetPlateCount(MethodAction.Instance))
                        {
                            string name = "Pos" + arm.ToString();
                            DriverTest.UIView.Common.PositionCoord original = new DriverTest.UIView.Common.PositionCoord();
                            SetPositionIndex(original, arm);
                            SetPositionColumn(original, plate);
                            SetCoordName(original, name);
                            SetCoordType(original, pmSvdsyeDyUkSQdIoyP(1668));
                            // Every new entry starts with the same point keys, all at zero
                            // coordinates.
                            original.Points.Add("B11", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            original.Points.Add("B3", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            original.Points.Add((string)pmSvdsyeDyUkSQdIoyP(1690), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            original.Points.Add((string)pmSvdsyeDyUkSQdIoyP(1696), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            // The four teach points that the save buttons write and the screen shows.
                            foreach (PosEnum key in Enum.GetValues(typeof(PosEnum))) original.Points.Add(key.ToString(), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            FXrRo5NhQH.Add(original);
                            arm++;
                        }
                        plate++;
                    }
                    // The method returns TgsDIu1cP3's result only when it built or added entries.
                    // It does not return that result when the loaded list was already complete.
                    return TgsDIu1cP3();
                }

                // A stored list whose size differs from the full grid is topped up rather than
                // rebuilt. Existing entries and their points are kept, and only missing plate/name
                // pairs are created.
                if (FXrRo5NhQH.Count != QF6t9WyZr0m8NWwfLhX(MethodAction.Instance) * GetPlateCount(MethodAction.Instance))
                {
                    for (int plate = 1; plate <= QF6t9WyZr0m8NWwfLhX(MethodAction.Instance); plate++)
                    {
                        int arm = 1;
                        while (arm <= GetPlateCount(MethodAction.Instance))
                        {
                            string name = "Pos" + arm.ToString();
                            // Entries are matched on PositionColumn and Name only. Stored entries
                            // outside the grid are left in the list, so the count can still differ
                            // from the grid size after the top-up.
                            DriverTest.UIView.Common.PositionCoord original = FXrRo5NhQH.FirstOrDefault(p => p.PositionColumn == plate && p.Name == name);
                            if (original == null)
                            {
                                original = new DriverTest.UIView.Common.PositionCoord();
                                SetPositionIndex(original, arm);
                                SetPositionColumn(original, plate);
                                SetCoordName(original, name);
                                SetCoordType(original, pmSvdsyeDyUkSQdIoyP(1668));
                                original.Points.Add("B11", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                original.Points.Add("B3", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                original.Points.Add((string)pmSvdsyeDyUkSQdIoyP(1690), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                original.Points.Add((string)pmSvdsyeDyUkSQdIoyP(1696), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                // The four teach points that the save buttons write and the screen shows.
                                foreach (PosEnum key in Enum.GetValues(typeof(PosEnum))) original.Points.Add(key.ToString(), new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                FXrRo5NhQH.Add(original);
                            }
                            arm++;
                        }
                    }
                    return TgsDIu1cP3();
                }

                // The loaded list already has the expected size, so nothing is written back.
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}

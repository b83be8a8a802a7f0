/*
 * Sets up the calibration screen for the left and right arms. The constructor calls InitData,
 * initialises the shared MethodAction engine and routes dispatcher shutdown to the unload handler.
 * The Loaded handler then builds the position file path, loads or seeds the shared positionCoords
 * list, reads the config and fills the plate, head, arm, channel and test-type selectors. It also
 * picks up the optional Axes, Tips and Grippers components, starts the status monitor and
 * subscribes the alarm and window-closing handlers. LoadPositionCoords fills positionCoords to
 * PositionCount × PlateCount entries and saves the result through SaveData.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 左右臂对应的设备标定功能交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// InitializeComponent runs first so the named controls exist before InitData. Hooking
        /// ShutdownStarted means UserControl_Unloaded also runs when the application's dispatcher
        /// shuts down, not only when the control is unloaded.
        /// </summary>
        public DeviceCalibrationX5()
        {
            InitializeComponent();
            InitData();
            DriverLib.Engine.MethodAction.Instance.Init();
            this.Dispatcher.ShutdownStarted += UserControl_Unloaded;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DataRWDalDrive.Model.SoftwareInformation softwareInformation = GetSoftwareInformation();
            // The file sits next to the executable, and its name ends in "_" plus DeviceModel only
            // when a model is set. For example, a MachineType that prints as "A" with model "B"
            // gives PositionFileA_B.json, and with no model it gives PositionFileA.json. The path
            // must be set before LoadPositionCoords reads it.
            positionFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                string.Concat("PositionFile",
                    DriverLib.Engine.MethodAction.Instance.MachineType.ToString(),
                    string.IsNullOrEmpty(softwareInformation.DeviceModel) ? string.Empty : string.Concat("_", softwareInformation.DeviceModel),
                    ".json"));
            LoadPositionCoords();
            // The hardware settings the init button connects with come from their file.
            ReadConfig();
            this.tbGlobalSpeed.Text = DriverLib.Engine.MethodAction.Instance.GlobalSpeed.ToString();

            // The last plate is always called LastPlate, even when it is a high plate. The
            // HighPlate prefix is used only above index 5. For example, PlateCount 8 with
            // HighPlates {3, 6} gives Plate1…Plate5, HighPlate6, Plate7 and LastPlate.
            for (int plate = 1; plate <= DriverLib.Engine.MethodAction.Instance.PlateCount; plate++)
            {
                string plateName;
                if (plate == DriverLib.Engine.MethodAction.Instance.PlateCount)
                    plateName = "LastPlate";
                else if (DriverLib.Engine.MethodAction.Instance.HighPlates.Contains(plate) && plate > 5)
                    plateName = string.Format("HighPlate{0}", plate);
                else
                    plateName = string.Format("Plate{0}", plate);
                plateCollection.Add(plateName);
            }
            this.listviewPlate.ItemsSource = plateCollection;

            // Each component is looked up by key, and the "as" cast leaves the field null if the
            // registered object has another type. A missing key leaves the field as it was.
            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Axes"))
            {
                axesComp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Axes"] as DriverManager.AxesComp;
            }

            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Tips"))
            {
                tipsComp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Tips"] as DriverManager.TipsComp;
            }

            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Grippers"))
            {
                grippersComp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Grippers"] as DriverManager.GrippersComp;
            }

            this.tbTeachLabwareName.Text = string.Concat("Labware: ", DriverLib.Engine.MethodAction.Instance.LabwareName);

            // Collects the ListViewItem containers under the plate list so they can all be
            // deselected below.
            List<ListViewItem> plateItems = GetChildObjects<ListViewItem>(this.listviewPlate, typeof(ListViewItem));
            headItems = new List<string> { "Head1" };
            armItems = new List<string> { "Arm1", "Arm2" };
            // tipsComp stays null if no "Tips" component is registered or it is of another type,
            // and the channel list is then empty. TipsAll sets the channel count, so 8 gives the
            // channels "1" to "8".
            channelItems = tipsComp == null
                ? new List<string>()
                : Enumerable.Range(1, Convert.ToInt32(tipsComp.TipsAll)).Select(x => x.ToString()).ToList();

            plateItems.ForEach(item => item.IsSelected = false);
            this.head.ItemsSource = headItems;
            if (headItems.Count > 0)
                this.head.SelectedIndex = 0;

            this.idArmComboBox.ItemsSource = armItems;
            if (armItems.Count > 0)
                this.idArmComboBox.SelectedIndex = 0;
            // The calibration wizard's point list is filtered by the chosen arm, so it is loaded once
            // the arm combo box has its items.
            LoadCalibrationCoords();

            this.channel.ItemsSource = channelItems;
            if (channelItems.Count > 0)
                this.channel.SelectedIndex = 0;
            // The channel number is 1-based, so index 0 gives channel 1. If no channel is
            // selected, the index is -1 and the result is 0.
            currentChannel = Convert.ToInt32((this.channel.SelectedIndex + 1).ToString());

            this.TipTestType.ItemsSource = tipTestTypes;
            // No tip test type is preselected.
            this.TipTestType.SelectedIndex = -1;
            this.chkIsContinuouslyJog.IsChecked = false;

            // StatusMonitorLoop gets its own long-running task, so it does not block the UI
            // thread.
            Task.Factory.StartNew(StatusMonitorLoop, TaskCreationOptions.LongRunning);
            // Removing the handler before adding it means a repeated Loaded event still leaves
            // only one subscription. The same pattern is used for window Closing below.
            DriverLib.Engine.MethodAction.Instance.SignalChanged -= AlarmSignalTr;
            DriverLib.Engine.MethodAction.Instance.SignalChanged += AlarmSignalTr;
            // The device is closed with the window that shows this screen.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Closing -= DeviceCalibrationView_Closing;
                window.Closing += DeviceCalibrationView_Closing;
            }
        }

        /// <summary>
        /// Walks the visual tree depth-first from obj and recurses into every child, including
        /// matched ones. A child is kept only if its runtime type equals typename exactly, so
        /// subclasses of T are skipped. An element with no visual children gives an empty list.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();
            for (int i = 0; i <= System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }

        /// <summary>
        /// Returns SaveData's result when the list was seeded or completed, and true when the count
        /// already matched. Returns false if any step throws, including reading, parsing and
        /// saving.
        /// </summary>
        private bool LoadPositionCoords()
        {
            try
            {
                if (File.Exists(positionFilePath))
                {
                    string json = File.ReadAllText(positionFilePath);
                    positionCoords = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
                }

                // If the file is missing, positionCoords keeps whatever it held before this call.
                // If the file holds the JSON literal null, or nothing, the list is empty.
                if (positionCoords.Count == 0)
                {
                    // Seeding is position-major with one entry per plate. For PositionCount 2 and
                    // PlateCount 3 that gives (1,Plate1), (1,Plate2), (1,Plate3), (2,Plate1) and
                    // so on, six entries in all. Each entry holds four zeroed points.
                    for (int position = 1; position <= DriverLib.Engine.MethodAction.Instance.PositionCount; position++)
                    {
                        for (int plate = 1; plate <= DriverLib.Engine.MethodAction.Instance.PlateCount; plate++)
                        {
                            string plateName = string.Concat("Plate", plate.ToString());
                            PositionCoord coord = new PositionCoord
                            {
                                PlateIndex = plate,
                                PositionIndex = position,
                                Name = plateName,
                                Remark = "Default"
                            };
                            coord.Points.Add("1号孔", new Point3D(0f, 0f, 0f, 0f));
                            coord.Points.Add("2号孔", new Point3D(0f, 0f, 0f, 0f));
                            coord.Points.Add("3号孔", new Point3D(0f, 0f, 0f, 0f));
                            coord.Points.Add("4号孔", new Point3D(0f, 0f, 0f, 0f));
                            positionCoords.Add(coord);
                        }
                    }
                    return SaveData();
                }

                // Reached when the list is non-empty but its count differs from the expected
                // total, PositionCount × PlateCount. Entries already present are kept; only
                // missing Plate/position pairs are added.
                if (positionCoords.Count != DriverLib.Engine.MethodAction.Instance.PositionCount * DriverLib.Engine.MethodAction.Instance.PlateCount)
                {
                    for (int position = 1; position <= DriverLib.Engine.MethodAction.Instance.PositionCount; position++)
                    {
                        for (int plate = 1; plate <= DriverLib.Engine.MethodAction.Instance.PlateCount; plate++)
                        {
                            string plateName = string.Concat("Plate", plate.ToString());
                            // An existing entry is matched by Name and PositionIndex, not
                            // PlateIndex. For example, with 2 positions and 3 plates, a file
                            // holding Plate1 and Plate2 at both positions gets Plate3 at positions
                            // 1 and 2 appended to the end. Entries with other names are kept, so
                            // the count can still differ afterwards.
                            PositionCoord coord = positionCoords.FirstOrDefault(p => p.Name == plateName && p.PositionIndex == position);
                            if (coord == null)
                            {
                                coord = new PositionCoord
                                {
                                    PlateIndex = plate,
                                    PositionIndex = position,
                                    Name = plateName,
                                    Remark = "Default"
                                };
                                coord.Points.Add("1号孔", new Point3D(0f, 0f, 0f, 0f));
                                coord.Points.Add("2号孔", new Point3D(0f, 0f, 0f, 0f));
                                coord.Points.Add("3号孔", new Point3D(0f, 0f, 0f, 0f));
                                coord.Points.Add("4号孔", new Point3D(0f, 0f, 0f, 0f));
                                positionCoords.Add(coord);
                            }
                        }
                    }
                    // Any entries added are written back, so the next load finds them in the file.
                    return SaveData();
                }

                // A matching count is accepted without checking the entries' contents, and nothing
                // is saved.
                return true;
            }
            catch (Exception)
            {
                // The exception is dropped, and the caller sees only false.
                return false;
            }
        }
    }
}

/*
 * Sets up a calibration panel. When it loads, it picks a calibration JSON path that depends on the
 * system type and then loads, creates or tops up one position record per head item and channel. It
 * also fills the selector lists, looks up the axes, tips and grippers components, starts
 * TaskActionFb on a long-running task and subscribes to MethodAction signal changes.
 * LoadCalibrationData and SaveCalibrationData share the plate list and the ST path, so ST must be
 * set before either runs. The buttons close the panel by raising closeEvent, connect through
 * MethodAction, or initialise the axes component.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using PropertyChanged;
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
    public partial class DeviceCalibrationLite : UserControl
    {
        TipsComp tips = null;
        GrippersComp gripper = null;
        AxesComp Axes = null;

        /// <summary>
        /// OnLoaded replaces this default path before any load or save, so the constructor-time
        /// value is never read or written.
        /// </summary>
        string ST = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceCalibration.json");

        /// <summary>
        /// Holds one record per (Item, channel) pair, and each record starts with four named points
        /// set to zero.
        /// </summary>
        List<PositionCoord> plate = new List<PositionCoord>();
        /// <summary>
        /// One-based channel number taken from the channel selector's index.
        /// </summary>
        int channelNum = 1;
        public DeviceCalibrationLite()
        {
            InitializeComponent();
            var e = MethodAction.Instance.GetSystemINI();
            this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
        }


        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Must run before LoadCalibrationData, because the load and save both use ST. For
            // example, if GetSystemType returned 2, the file would be
            // HxCfgFiles/tipCorrectiveValue2.json.
            ST = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"HxCfgFiles/tipCorrectiveValue{MethodAction.Instance.GetSystemType()}.json");
            LoadCalibrationData();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();
            // Adds one entry per head channel, labelled "1" to "n". If GetSystemHead returns zero
            // or less, the list stays empty.
            for (int i = 1; i <= MethodAction.Instance.GetSystemHead(); i++)
            {
                var data = $"{i}";
                plateCollection.Add(data);
            }
            listviewPlate.ItemsSource = plateCollection;

            // A missing key, or a value of another type, leaves the field null, so handlers that
            // use these fields must allow for null.
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("AxesPositions"))
            {
                Axes = ComponentsManager.Instance.ComponentDic["AxesPositions"] as AxesComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("Tips"))
            {
                tips = ComponentsManager.Instance.ComponentDic["Tips"] as TipsComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("grippers"))
            {
                gripper = ComponentsManager.Instance.ComponentDic["grippers"] as GrippersComp;
            }

            // If the list view has not yet generated its item containers, s is empty and no check
            // box is changed.
            var s = GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));
            // Replaces the field initialisers, so the head selector offers only "A" and the arm
            // selector offers only "1".
            headlist = new List<string>() { "A" };
            idArmlist = new List<string>() { "1" };
            s.ForEach(x =>
            {
                StackPanel y1 = GetVisualChild<StackPanel>(x);
                CheckBox y = GetVisualChild<CheckBox>(y1);
                if (y != null)
                {
                    y.IsEnabled = true;
                }
            });
            head.ItemsSource = headlist;
            if (headlist.Count > 0)
            {
                head.SelectedIndex = 0;
            }
            idArmComboBox.ItemsSource = idArmlist;
            if (idArmlist.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }
            channel.ItemsSource = channellist;
            if (channellist.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // Index 0 ("A") gives channel 1. An empty channel list would leave SelectedIndex at -1
            // and give 0.
            channelNum = channel.SelectedIndex + 1;

            gridgripperView.IsEnabled = false;
            gridgripperOperate.IsEnabled = false;
            JogMoveStep.ItemsSource = jogSteplist;
            // Index 1 preselects the "1mm" step.
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = tipActionlist;
            // -1 starts with no tip action chosen.
            TipTestType.SelectedIndex = -1;

            Task.Factory.StartNew(new Action(TaskActionFb), TaskCreationOptions.LongRunning);

            // Removing the handler before adding it keeps a repeated Loaded event from subscribing
            // OnSignalChanged twice.
            MethodAction.Instance.SignalChanged -= new SignalChangedEventHandler(OnSignalChanged);
            MethodAction.Instance.SignalChanged += new SignalChangedEventHandler(OnSignalChanged);
        }
        ObservableCollection<string> plateCollection = new ObservableCollection<string>();
        List<string> headlist = new List<string>() { "A", "B" };
        List<string> idArmlist = new List<string>() { "1", "2", "All" };
        List<string> channellist = new List<string>() { "A", "B", "C" };
        List<string> jogSteplist = new List<string>() { "0.1mm", "1mm", "A", "5mm", "10mm" };
        List<string> tipActionlist = new List<string>() { "Move to position", "Press the tip", "Blow the air", "Discard the tip", "Discard the tip to box", "Move to one position first" };

        #region Methods

        /// <summary>
        /// Walks the visual tree depth first. A child is added only when its runtime type is
        /// exactly typename, so subclasses of T are skipped. The method recurses into every child,
        /// including ones that matched.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }
        #endregion
        /// <summary>
        /// Returns true when the stored records already have the expected count, or when a created
        /// or repaired list was saved. Returns false on any exception. For example, GlobalHead 2
        /// and 8 system channels expect 16 records: items 1 and 2, each with Channel1 to Channel8.
        /// </summary>
        private bool LoadCalibrationData()
        {
            bool flag = false;
            try
            {
                if (System.IO.File.Exists(this.ST))
                {
                    string json = System.IO.File.ReadAllText(this.ST);
                    // A null deserialisation result becomes an empty list, so the rebuild branch
                    // below recreates every record.
                    this.plate = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
                }
                // If the file does not exist, plate keeps its current contents, which start out
                // empty.
                if (this.plate.Count == 0)
                {
                    for (int item = 1; item <= MethodAction.Instance.GlobalHead; item++)
                    {
                        for (int i = 1; i <= MethodAction.Instance.GetSystemHead(); i++)
                        {
                            string name = string.Concat("Channel", i.ToString());
                            PositionCoord positionCoord = new PositionCoord();
                            positionCoord.ChannelNum = i;
                            positionCoord.Item = item;
                            positionCoord.DisplayName = name;
                            positionCoord.Comment = "tip";
                            positionCoord.Points.Add("StandardAspiratePOS", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("AspiratePOS", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("StandardDisPos", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("DisPos", new Point3D(0, 0, 0, 0));
                            this.plate.Add(positionCoord);
                        }
                    }
                    flag = SaveCalibrationData();
                }
                else if (this.plate.Count != MethodAction.Instance.GlobalHead * MethodAction.Instance.GetSystemHead())
                {
                    // Appends only the (Item, ChannelN) pairs that are missing, matching on
                    // DisplayName and Item rather than ChannelNum. Existing records are kept and
                    // extra ones are not removed, so the count can still differ after saving.
                    for (int item = 1; item <= MethodAction.Instance.GlobalHead; item++)
                    {
                        for (int num = 1; num <= MethodAction.Instance.GetSystemHead(); num++)
                        {
                            string str = string.Concat("Channel", num.ToString());
                            PositionCoord str1 = this.plate.FirstOrDefault((PositionCoord x) => x.DisplayName == str && x.Item == item);
                            if (str1 == null)
                            {
                                PositionCoord positionCoord2 = new PositionCoord();
                                positionCoord2.ChannelNum = num;
                                positionCoord2.Item = item;
                                positionCoord2.DisplayName = str;
                                positionCoord2.Comment = "tip";
                                positionCoord2.Points.Add("StandardAspiratePOS", new Point3D(0, 0, 0, 0));
                                positionCoord2.Points.Add("AspiratePOS", new Point3D(0, 0, 0, 0));
                                positionCoord2.Points.Add("StandardDisPos", new Point3D(0, 0, 0, 0));
                                positionCoord2.Points.Add("DisPos", new Point3D(0, 0, 0, 0));
                                this.plate.Add(positionCoord2);
                            }
                        }
                    }
                    flag = SaveCalibrationData();
                }
                else
                {
                    // When the count already matches, nothing is written, even if individual
                    // records hold unexpected names or items.
                    flag = true;
                }
            }
            catch (Exception)
            {
                // A read, parse or save failure lands here, and plate may be left partly filled.
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Serialises the whole plate list as indented JSON and overwrites ST. Returns false if
        /// serialising or writing throws.
        /// </summary>
        private bool SaveCalibrationData()
        {
            try
            {
                string _string = JsonConvert.SerializeObject(this.plate, Formatting.Indented);
                System.IO.File.WriteAllText(this.ST, _string);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no handler is attached.
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Initialize();
            // Shows whatever MethodAction's ToString returns as the connection status.
            tbConnectStatus.Text = MethodAction.Instance.ToString();
        }

        /// <summary>
        /// async void handler, so this try/catch is the only place where an initialisation failure
        /// reaches the user.
        /// </summary>
        private async void OnInitAxisClick(object e, RoutedEventArgs o)
        {
            try
            {
                // Does nothing when no axes component was found during load. The init is awaited,
                // so a failure inside it is shown too.
                await (Axes?.InitAxisAsync() ?? System.Threading.Tasks.Task.CompletedTask);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}

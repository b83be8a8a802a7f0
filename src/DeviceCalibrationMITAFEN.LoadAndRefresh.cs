using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationMITAFEN.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationMITAFEN : UserControl
    {
        /// <summary>The channel the Z1 readout follows, numbered from 1: the first, which Loaded selects.</summary>
        private int selectedChannel = 1;

        /// <summary>
        /// The taught points, one entry per arm and plate slot, kept in a file beside the program.
        /// </summary>
        List<PositionCoord> k7Nusd1kmd = new List<PositionCoord>();
        readonly string positionConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceCalibrationMITAFEN.json");

        AxesComp airHandleAxes;
        TipsComp tipsComp;
        GrippersComp gripper1;
        GrippersComp gripper2;

        /// <summary>
        /// Set when the screen is unloaded, to end the status loop.
        /// </summary>
        bool stopRefresh;

        public float AxisPosX { get; set; }
        public float AxisPosX2 { get; set; }
        public float AxisPosY1 { get; set; }
        public float AxisPosY2 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS1 { get; set; }
        public float AxisPosS2 { get; set; }
        public float AxisPosGrab { get; set; }
        public float AxisPosGrab2 { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabRotate { get; set; }
        public float AxisPosGrabRotate2 { get; set; }
        public bool AxisIsMoveX { get; set; }
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS1 { get; set; }
        public bool AxisIsMoveS2 { get; set; }
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrab2 { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }
        public bool AxisIsMoveGrabRotate2 { get; set; }

        public DeviceCalibrationMITAFEN()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var components = ComponentsManager.Instance.ComponentDic;
            airHandleAxes = components["IGESAirHandle"] as AxesComp;
            tipsComp = components["IGESTips"] as TipsComp;
            gripper1 = components["IGESMan"] as GrippersComp;
            gripper2 = components["IGESPU"] as GrippersComp;

            LoadPositionConfig();
            idArmComboBox.ItemsSource = MethodAction.Instance.ArmIds;
            listviewPlate.ItemsSource = Enumerable.Range(1, MethodAction.Instance.CurPowder.Count).Select(i => "HXS" + i).ToList();
            channel.ItemsSource = tipsComp.TipsAll.Select(t => t.HoldCode.Substring("TIP-".Length)).ToList();
            channel.SelectedIndex = 0;

            stopRefresh = false;
            Task.Factory.StartNew(RefreshLoop, TaskCreationOptions.LongRunning);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            stopRefresh = true;
        }

        /// <summary>
        /// Tracks the axes into the Axis* properties and shows them, about ten times a second,
        /// until the screen is unloaded.
        /// </summary>
        private void RefreshLoop()
        {
            while (!stopRefresh)
            {
                foreach (HXAxis axis in airHandleAxes.Axes)
                {
                    DriveManager_OnMotionAxisChanged(axis);
                }
                foreach (HXAxis axis in gripper1.Axes)
                {
                    UpdateGrabAxis(axis);
                }
                foreach (HXAxis axis in gripper2.Axes)
                {
                    UpdateGrab2Axis(axis);
                }
                Dispatcher.Invoke(setPos);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Marks the entry of the selected arm and plate as the one being taught, and shows its
        /// points in the four rows.
        /// </summary>
        private void Selection_Changed(object sender, SelectionChangedEventArgs e)
        {
            foreach (PositionCoord coord in k7Nusd1kmd)
            {
                coord.IsSelect = IsSelectedPlate(coord);
            }
            ShowPoints();
        }

        private void ShowPoints()
        {
            PositionCoord dto = k7Nusd1kmd.FirstOrDefault(c => c.IsSelect);
            string[] keys = { LocalizationConfig.Inside, LocalizationConfig.OutSide, LocalizationConfig.OutSideNotStain, LocalizationConfig.InsideNotStain };
            TextBox[][] rows =
            {
                new[] { tbXMovePos1, tbYMovePos1, tbZMovePos1, tbRMovePos1 },
                new[] { tbXMovePos2, tbYMovePos2, tbZMovePos2, tbRMovePos2 },
                new[] { tbXMovePos3, tbYMovePos3, tbZMovePos3, tbRMovePos3 },
                new[] { tbXMovePos4, tbYMovePos4, tbZMovePos4, tbRMovePos4 },
            };
            for (int i = 0; i < keys.Length; i++)
            {
                Point3D point = null;
                dto?.Points.TryGetValue(keys[i], out point);
                point = point ?? new Point3D(0f, 0f, 0f, 0f);
                rows[i][0].Text = point.X.ToString();
                rows[i][1].Text = point.Y.ToString();
                rows[i][2].Text = point.Z.ToString();
                rows[i][3].Text = point.R.ToString();
            }
        }

        /// <summary>
        /// Reads the taught points; a missing or empty file gives every arm and slot zero points,
        /// and is written.
        /// </summary>
        private bool LoadPositionConfig()
        {
            if (File.Exists(positionConfigPath))
            {
                k7Nusd1kmd = JsonConvert.DeserializeObject<List<PositionCoord>>(File.ReadAllText(positionConfigPath));
                if (k7Nusd1kmd != null)
                {
                    return true;
                }
            }

            k7Nusd1kmd = new List<PositionCoord>();
            foreach (int arm in MethodAction.Instance.ArmIds)
            {
                for (int slot = 1; slot <= MethodAction.Instance.CurPowder.Count; slot++)
                {
                    var coord = new PositionCoord { HoldarmId = arm, PlateCode = "HXS" + slot };
                    coord.Points.Add(LocalizationConfig.Inside, new Point3D(0f, 0f, 0f, 0f));
                    coord.Points.Add(LocalizationConfig.OutSide, new Point3D(0f, 0f, 0f, 0f));
                    coord.Points.Add(LocalizationConfig.OutSideNotStain, new Point3D(0f, 0f, 0f, 0f));
                    k7Nusd1kmd.Add(coord);
                }
            }
            return SavePositionConfig();
        }

        private bool SavePositionConfig()
        {
            try
            {
                File.WriteAllText(positionConfigPath, JsonConvert.SerializeObject(k7Nusd1kmd, Formatting.Indented));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the taught points and shows those of the selected entry again.
        /// </summary>
        private void Refresh()
        {
            SavePositionConfig();
            ShowPoints();
        }

        /// <summary>
        /// Gives one slot (from 1) of the taught entry's arm the taught points, moved along X by
        /// the engine's slot pitch (PitchX) for each slot between them, and saves.
        /// </summary>
        private bool ApplyPitchPosition(int slot)
        {
            PositionCoord taught = k7Nusd1kmd.SingleOrDefault(c => c.IsSelect);
            PositionCoord target = taught == null ? null : k7Nusd1kmd.FirstOrDefault(c => c.HoldarmId == taught.HoldarmId && c.PlateCode == "HXS" + slot);
            if (target == null)
            {
                return false;
            }

            float offset = (slot - Convert.ToInt32(taught.PlateCode.Substring("HXS".Length))) * MethodAction.Instance.PitchX;
            foreach (KeyValuePair<string, Point3D> point in taught.Points)
            {
                target.Points[point.Key] = new Point3D(point.Value.X + offset, point.Value.Y, point.Value.Z, point.Value.R);
            }
            return SavePositionConfig();
        }
    }
}

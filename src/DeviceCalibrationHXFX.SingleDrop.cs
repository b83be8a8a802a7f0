using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.def;
using MiP200UI.DeviceUnit;
using MiP200UI.RefClass;

namespace DriverTest.UIView
{
    /// <summary>
    /// The fields and helpers of the HXFX screen's single drop, tip cleaning and tip unloading
    /// (DeviceCalibrationHXFX.SingleDropButtons.cs).
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        /// <summary>The host's FX engine and main view.</summary>
        private EngineService EngineService => EngineService.Instance;

        private MainUC MainUC => MainUC.Instance;

        /// <summary>The signed-in operator; none on this tool.</summary>
        private string UserName = string.Empty;

        /// <summary>The seats of a tip puck, the channels that unload and the rack they come from.</summary>
        private int iPUMaxCount = 4;

        private List<int> IPUChannelArr = new List<int> { 1, 2 };

        private string PPIRackID = "1";

        /// <summary>The calibrated push height of each puck seat.</summary>
        private float[] Calib_Tip_Pop = new float[4];

        /// <summary>The rinse position of the arm (X, Y, Z).</summary>
        private float[] ARmPositions = new float[3];

        /// <summary>The single tip: its channels and its capacity.</summary>
        private int[] SinglerTip_ChannelId = { 1 };

        private double SinglerTip_Capacity = 200d;

        /// <summary>The reagent positions of the single drop, checked in the view.</summary>
        public ObservableCollection<UIDoubleParam> obDrogRear { get; } = new ObservableCollection<UIDoubleParam>(
            Enumerable.Range(1, 8).Select(i => new UIDoubleParam { IsChecked = false, Checkbox_Var = "Pos" + i }));

        /// <summary>The adapter the single drop draws from and the wells it drops into.</summary>
        private string adapterIden = string.Empty;

        private List<int> selIndexs = new List<int>();

        private HUAInfo hUAInfo = new HUAInfo();

        private readonly Dictionary<(int, int), IPUMainPuckViewModel> tipsMainPuckInfo = new Dictionary<(int, int), IPUMainPuckViewModel>();

        /// <summary>The puck seat of a channel (one-based) and seat (zero-based); its location code is
        /// the channel's hundreds plus the one-based seat.</summary>
        private IPUMainPuckViewModel GetTipsMainPuckInfoItem(int channel, int seat)
        {
            if (!tipsMainPuckInfo.TryGetValue((channel, seat), out IPUMainPuckViewModel item))
            {
                item = new IPUMainPuckViewModel { Puck_LocationCode = channel * 100 + seat + 1 };
                tipsMainPuckInfo[(channel, seat)] = item;
            }
            return item;
        }

        private Enum_PuckType GetTipLocationPuckType(int channel)
        {
            return GetTipsMainPuckInfoItem(channel, 0).PuckType;
        }

        /// <summary>Selects the adapter typed in tbFXAdapter and the wells listed in tbFXTargetIndexs
        /// (comma-separated).</summary>
        private void SelAdapter_BtnClick_Click(object sender, RoutedEventArgs e)
        {
            adapterIden = tbFXAdapter.Text.Trim();
            selIndexs = tbFXTargetIndexs.Text.Split(',')
                .Select(x => int.TryParse(x.Trim(), out int index) ? index : -1)
                .Where(x => x >= 0).ToList();
        }

        /// <summary>Shows an engine command the engine refused to start.</summary>
        private void UpUC_IsRealStart(ErrorCode errorCode)
        {
            if (errorCode.errorCode != 0)
            {
                MessageBox.Show("ErrorCode:" + errorCode.errorCode);
            }
        }

        private bool AsyLinqStopAll()
        {
            idAxis.StopAll();
            return true;
        }
    }

    /// <summary>The scan panel's tip choices.</summary>
    public class ScanTipPanel : WrapPanel
    {
        public ScanTipPanel()
        {
            Children.Add(NoTip_chkBox);
            Children.Add(Tip01_rdBtn);
        }

        public CheckBox NoTip_chkBox { get; } = new CheckBox { Content = "NoTip", IsChecked = false, Margin = new Thickness(3) };
        public RadioButton Tip01_rdBtn { get; } = new RadioButton { Content = "Tip01", IsChecked = false, Margin = new Thickness(3) };
    }

    /// <summary>The ultrasonic panel's no-tip choice.</summary>
    public class UltrasonicTipPanel : WrapPanel
    {
        public UltrasonicTipPanel()
        {
            Children.Add(NoTip01Util_chkBox);
        }

        public CheckBox NoTip01Util_chkBox { get; } = new CheckBox { Content = "NoTip01Util", IsChecked = false, Margin = new Thickness(3) };
    }

    /// <summary>A whole-number box; Value is null while its text is no number.</summary>
    public class IntValueBox : TextBox
    {
        public int? Value => int.TryParse(Text, out int value) ? value : (int?)null;
    }
}

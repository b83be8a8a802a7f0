/*
 * Prepares the device calibration view when it loads. It loads the plate configuration, shows the
 * global speed, and builds the list of plate position names for the current model type. It also
 * picks up the registered components and fills the arm, head, channel, jog step and tip test
 * selectors, enabling or disabling controls to suit the model. Finally it starts axis position
 * monitoring on a background task and subscribes to the signal event. A recursive helper collects
 * the list view's item containers from the visual tree so they can be disabled.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        #region 初始化
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UIView_Loaded(object sender, RoutedEventArgs e)
        {
            // The plate configuration is loaded before anything reads the MethodAction values used
            // below.
            LoadPlateConfig();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();

            // 读取可选压板，创建压板名称
            plateCollection.Clear();
            // Positions are numbered from 1 to PlateNum inclusive, so a PlateNum of 0 leaves the
            // collection empty.
            for (int i = 1; i <= MethodAction.Instance.PlateNum; i++)
            {
                // Every position starts with the generic static plate name plus its number, and
                // model types not handled in the switch keep this name.
                string platename = "静止板：" + (i);
                switch (MethodAction.Instance.ModelType)
                {
                    // The branches are tested in order, so a fixed tip box slot keeps the tip box
                    // name even when it is also one of the last two positions or a high
                    // temperature plate.
                    case ModelType.Pip3D:
                        if (i == 25 || i == 26 || i == 27 || i == 31 || i == 32 || i == 33)
                        {
                            platename = "枪头盒";
                        }
                        else if (i == MethodAction.Instance.PlateNum - 1)
                        {
                            // The second-to-last position is the auxiliary or tip return spot; for
                            // example, with a PlateNum of 40 this is position 39.
                            platename = "辅助/移液还枪头位";
                        }
                        else if (i == MethodAction.Instance.PlateNum)
                        {
                            platename = "枪头废弃位";
                        }
                        else if (MethodAction.Instance.HighPlates.Contains(i))
                        {
                            platename = "高温板：" + (i);
                        }
                        break;
                    case ModelType.EquipCali:
                        if (i == 31 || i == 32)
                        {
                            platename = "枪头盒";
                        }
                        else if (i == MethodAction.Instance.PlateNum - 1)
                        {
                            platename = "辅助/移液还枪头位";
                        }
                        else if (i == MethodAction.Instance.PlateNum)
                        {
                            platename = "枪头废弃位";
                        }
                        else if (MethodAction.Instance.HighPlates.Contains(i))
                        {
                            platename = "高温板：" + (i);
                        }
                        break;
                    case ModelType.TestModule:
                    case ModelType.UltraPure9600:
                        // These two model types have no auxiliary position and no high temperature
                        // naming, only the tip boxes at 16 and 17 and the waste spot at the last
                        // position.
                        if (i == 16 || i == 17)
                        {
                            platename = "枪头盒";
                        }
                        else if (i == MethodAction.Instance.PlateNum)
                        {
                            platename = "枪头废弃位";
                        }
                        break;
                }
                plateCollection.Add(platename);
            }

            listviewPlate.ItemsSource = plateCollection;
            // Each component is taken only if its key is registered, and `as` gives null when the
            // stored object is of another type; with the key absent the field keeps whatever it
            // held before.
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("AxesPositions"))
            {
                MjVWdabiCj = ComponentsManager.Instance.ComponentDic["AxesPositions"] as AxesComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("Tips"))
            {
                zNbWrYowfP = ComponentsManager.Instance.ComponentDic["Tips"] as TipsComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey("Gripper"))
            {
                kvCWc13kJU = ComponentsManager.Instance.ComponentDic["Gripper"] as GrippersComp;
            }

            // Only items already generated into the visual tree are found, so the list view is
            // laid out first to build the containers of the items just bound.
            listviewPlate.UpdateLayout();
            // The containers are searched by exact type ListViewItem so that the items can be
            // disabled per model below.
            List<ListViewItem> listViewItemCollection = GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));
            switch (MethodAction.Instance.ModelType)
            {
                // For these two models the head, arm and channel lists keep their prior contents
                // and the plate items stay enabled.
                case ModelType.NAIT:
                case ModelType.UltraPure1000D:
                    break;
                case ModelType.ASSAY:
                    headNames = new List<string> { "模拟器", "轴组" };
                    armItems = new List<string> { "模拟器", "实机", "dispTip1000+" };
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                case ModelType.Pip3D:
                    headNames = new List<string> { "模拟器" };
                    armItems = new List<string> { "模拟器", "实机" };
                    // Channel names run from 1 to the tip count; for example, a TipsAll of 8 gives
                    // "1" through "8".
                    channelNames = Enumerable.Range(1, zNbWrYowfP.TipsAll).Select(p => p.ToString()).ToList();
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                case ModelType.UltraPure9600:
                    headNames = new List<string> { "模拟器" };
                    armItems = new List<string> { "模拟器", "实机" };
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                case ModelType.TestModule:
                    headNames = new List<string> { "模拟器" };
                    armItems = new List<string> { "模拟器", "实机" };
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                case ModelType.NAAT:
                    headNames = new List<string> { "模拟器" };
                    armItems = new List<string> { "模拟器" };
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                case ModelType.EquipCali:
                    headNames = new List<string> { "模拟器" };
                    armItems = new List<string> { "模拟器", "实机" };
                    channelNames = Enumerable.Range(1, zNbWrYowfP.TipsAll).Select(p => p.ToString()).ToList();
                    listViewItemCollection.ForEach(itme => itme.IsEnabled = false);
                    break;
                default:
                    break;
            }

            // The first entry is selected only when the list is non-empty, so an empty list leaves
            // the combo box without a selection.
            idArmComboBox.ItemsSource = armItems;
            if (armItems.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }
            // The arm is chosen before the head: head_SelectionChanged copies the arm's index into
            // the head, and with no arm chosen yet it would leave the head unselected.
            head.ItemsSource = headNames;
            cbHead.ItemsSource = headNames;
            if (headNames.Count > 0)
            {
                head.SelectedIndex = 0;
                cbHead.SelectedIndex = 0;
            }
            // Only Pip3D and EquipCali rebuild the channel list here; the other models keep its
            // prior contents.
            channel.ItemsSource = channelNames;
            if (channelNames.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // The stored channel is 1-based, so index 0 gives channel 1, and an empty channel list
            // (index -1) gives 0.
            selectedChannel = channel.SelectedIndex + 1;

            // NAAT turns off the channel, gripper, relative move, jog step and tip test controls,
            // while TestModule and UltraPure9600 turn off the gripper rotation buttons instead.
            if (MethodAction.Instance.ModelType == ModelType.NAAT)
            {
                channel.IsEnabled = false;
                gridgripperView.IsEnabled = false;
                gridgripperOperate.IsEnabled = false;
                tbRMovePos1.IsEnabled = false;
                tbRMovePos2.IsEnabled = false;
                tbRMovePos3.IsEnabled = false;
                JogMoveStep.IsEnabled = false;
                TipTestType.IsEnabled = false;
            }
            else if (MethodAction.Instance.ModelType == ModelType.TestModule ||
                     MethodAction.Instance.ModelType == ModelType.UltraPure9600)
            {
                channel.IsEnabled = false;
                idBtnGrabCWRotate.IsEnabled = false;
                idBtnGrabCCWRotate.IsEnabled = false;
                idBtnTestGrabRotateHome.IsEnabled = false;
                idBtnTestGrabRotateMove.IsEnabled = false;
                JogMoveStep.IsEnabled = false;
                TipTestType.IsEnabled = false;
            }
            else if (MethodAction.Instance.ModelType == ModelType.Pip3D)
            {
                JogMoveStep.IsEnabled = false;
            }

            JogMoveStep.ItemsSource = jogMoveSteps;
            // Index 1 selects the second jog step entry by default.
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = tipTestTypes;
            // An index of -1 leaves the tip test type unselected until the user picks one.
            TipTestType.SelectedIndex = -1;

            // LongRunning asks the scheduler for a dedicated thread, so the monitoring loop does
            // not hold up a pool thread.
            Task.Factory.StartNew(new Action(MonitorAxisPos), TaskCreationOptions.LongRunning);
            /// 注册实时压板事件
            MethodAction.Instance.SignalChanged -= OnDataHandleAction;
            // Because the handler is removed just before it is added, repeated Loaded events leave
            // it subscribed no more than once.
            MethodAction.Instance.SignalChanged += OnDataHandleAction;
        }


        /// <summary>
        /// Walks the visual tree depth-first and returns every descendant whose runtime type equals
        /// typename exactly, in pre-order; a subclass of typename is not matched even when it is a
        /// T.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename)
             where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            // An element with no visual children skips the loop, so leaves return an empty list.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && child.GetType() == typename)
                {
                    childList.Add((T)child);
                }
                // The search recurses into every child, including those just matched, so matches
                // nested inside other matches are also found.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }

        #endregion
    }
}

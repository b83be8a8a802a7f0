/*
 * Builds a MahApps Metro window that offers a fixed set of test panels for motion actions. The
 * constructor fills an observable list of ControlItem wrappers, one per panel. It then makes the
 * window its own DataContext so the XAML can bind to that list. The title is built once from the
 * arm ids held by the MethodAction singleton. ShowMessage gives callers a blocking message box
 * owned by this window.
 */
using DriverLib.Engine;
using DriverTest.UIView.TestControl;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace DriverTest.UIView
{
    /// <summary>
    /// MethodWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MethodWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Filled only in the constructor; because the collection is observable, items added or
        /// removed later still reach bound views without rebinding.
        /// </summary>
        public ObservableCollection<ControlItem> FunctionList { get; set; }


        public MethodWindow()
        {

            // Created before InitializeComponent so the property is never null once the XAML and
            // its bindings are loaded.
            FunctionList = new ObservableCollection<ControlItem>();

            InitializeComponent();
            // Pointing DataContext at the window itself lets XAML bindings resolve FunctionList
            // and other members by name.
            this.DataContext = this;
            // Each arm id is converted to text and joined with commas; ids 1 and 2 give
            // "GetIds=[1,2]", and no ids give "GetIds=[]". The ids are read only here, so later
            // changes to ArmIds do not update the title.
            this.Title=$"GetIds=[{string.Join(",",DriverLib.Engine.MethodAction.Instance.ArmIds.Select(n=>n.ToString()).ToArray())}]";


            // Every entry shares the same Name string, and Describe is either empty or one of a
            // few shared labels. Each panel is instantiated immediately, so all of them exist as
            // soon as the window is built, and their collection order follows the order of these
            // Add calls.
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "鍏ㄥ眬甯歌", MyControl = new Test_MotionHome() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionHomeZ() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionLoadTip() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionUnLoadTip() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionAspirate() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionDispense() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionCoating() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionChoice() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "鍏ㄥ眬甯歌", MyControl = new Test_MotionPick() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionPlace() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "鍏ㄥ眬甯歌", MyControl = new Test_MotionMix() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionStatusLamp() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionFloodlight() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionSterilizingLamp() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionFFU() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionFFUSpeed() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionAnemograph() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionDistanceMeasure() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionMultiChoice() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionMove() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "浠堕」鍔ㄤ綔", MyControl = new Test_MotionMoveSafetyPosition() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "浠堕」鍔ㄤ綔", MyControl = new Test_MotionGripperRotate() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionShake() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionShakerMove() });

            // The "TUBE" label is shared by the cap open, cap close and existence-status panels.
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "TUBE", MyControl = new Test_MotionOpenTubeCap() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "TUBE", MyControl = new Test_MotionCloseTubeCap() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionAddLiquid() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionPullAndPress() });
            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "", MyControl = new Test_MotionControlPanel() });

            FunctionList.Add(new ControlItem() { Name = "閫氱敤鍔ㄤ綔", Describe = "TUBE", MyControl = new Test_MotionGetExistStatus() });

        }


        /// <summary>
        /// The affirmative style shows a single confirm button, and the call does not return until
        /// the dialog is dismissed.
        /// </summary>
        public MahApps.Metro.Controls.Dialogs.MessageDialogResult ShowMessage(string title, string mesg)
        {
            return MahApps.Metro.Controls.Dialogs.DialogManager.ShowModalMessageExternal(this, title, mesg, MessageDialogStyle.Affirmative);
        }

        
        /// <summary>
        /// Handler signature for the window's Closed event; the sender and event arguments are not
        /// read.
        /// </summary>
        private void Window_Closed(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


    }
}

/*
 * Builds the storage page in code and connects each of its buttons to a job. BuildStoragePage
 * creates the page's combo boxes, grids, lists and text boxes, and stores each one in the field
 * whose name it is given. It fills the labware lists from the device's rack lists and puts
 * starting values into some boxes. Every button click runs a job that returns bool and passes that
 * to ShowResult. The scan members send MachineBase.MethodMachine a MethodHardSyncMParam whose Arm
 * comes from the device configuration and whose Method array holds the member's own name. The
 * element fields stay null until BuildStoragePage has run, so the handlers that read them depend
 * on it having been called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using static DriverTest.UIView.ViewBuilder;

namespace DriverTest.UIView
{
    /// <summary>
    /// The storage page (.StorageGripper): its elements, the members its code calls, and the buttons that run
    /// its moves, scans, box settings and operation-log entries.
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// The page's elements; each one is assigned only in BuildStoragePage, and the click
        /// lambdas read them when a button is pressed.
        /// </summary>
        internal ComboBox armIdComboBox;
        internal ComboBox posSampleComboBox;
        internal ComboBox labwareOneComboBox;
        internal ComboBox labwareTwoComboBox;
        internal ComboBox grIdRotateBox;
        internal DataGrid posDataGrid;
        /// <summary>
        /// dataGrid2 is the grid the btnSetInBox button passes to SetInBox, and dataGrid22 is the
        /// one btnSetOutBox passes to SetOutBox.
        /// </summary>
        internal DataGrid dataGrid2;
        internal DataGrid dataGrid22;
        internal ListView listviewRgripperPlate;
        internal ListView listviewLgripperPlate;
        /// <summary>
        /// GripperRotateBox and Ls_GripperRotateBox each get a PreviewTextInput handler in
        /// BuildStoragePage, and GripperRotateBox starts at "0".
        /// </summary>
        internal TextBox GripperRotateBox;
        internal TextBox Ls_GripperRotateBox;
        internal TextBox idGripperGripBox;
        internal TextBox idGripperRotateBox;
        internal TextBox GripperGripBox;
        internal TextBox LS_GripperGripBox;
        internal TextBox LM_GripperGripBox;
        internal TextBox idZJothSpace;
        internal TextBox idZSampleSpace;
        internal TextBox grpsGripBox;
        internal TextBox grpsGripSpeedBox;
        internal TextBox grpsWGripBox;
        internal TextBox grperRotateBox;
        internal TextBox grperRotatePosBox;
        internal TextBox grperRotateNegBox;
        internal TextBox grIdRotatePosBox;
        internal TextBox grIdRotateNegBox;
        internal TextBox GStoreBox;
        internal TextBox idSStoreBox;
        internal TextBox spGripBox;
        internal TextBox spGripSpeedBox;
        internal TextBox spWGripBox;
        internal TextBox idGPlateBox;
        internal TextBox idWGripperGripBox;
        internal TextBox idWidGPlateBox;
        internal TextBox GripperLIPlateBox;
        internal TextBox SGripperStoreBox;
        /// <summary>
        /// leftX1, leftY1, rightX2 and rightY2 start at "0", as BuildStoragePage sets them.
        /// </summary>
        internal TextBox leftX1;
        internal TextBox leftY1;
        internal TextBox rightX2;
        internal TextBox rightY2;

        /// <summary>The settings sections the box positions are written to (the third and fourth).</summary>
        private List<AreaSetting> LsAreaList = Enumerable.Range(1, 4).Select(i => new AreaSetting { name = "StoreArea" + i, segname = "Box" }).ToList();

        /// <summary>The storage page shows no pictures of its layers: there is nothing to set up.</summary>
        private void InitializeImages(int layerCount)
        {
        }

        /// <summary>Scans the boxes of the store.</summary>
        private void Scan(object sender, RoutedEventArgs e)
        {
            // The arm is the device-configuration entry under the key 上料层, turned into a string;
            // the call's result is discarded, unlike in RAM_Scan and LAM_Scan.
            MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam { Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(), Method = new[] { nameof(Scan) } });
        }

        /// <summary>Scans the boxes with the right, then the left gripper; true when the scan ran.</summary>
        private bool RAM_Scan()
        {
            // The return of MethodHardSync is cast to HxResult, and only a Result of ResultType.OK
            // gives true. Any other result gives false, and a return that is not an HxResult makes
            // the cast throw.
            return ((HxResult)MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam { Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(), Method = new[] { nameof(RAM_Scan) } })).Result == ResultType.OK;
        }

        /// <summary>
        /// Works as RAM_Scan does, but names LAM_Scan as the method to run.
        /// </summary>
        private bool LAM_Scan()
        {
            return ((HxResult)MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam { Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(), Method = new[] { nameof(LAM_Scan) } })).Result == ResultType.OK;
        }

        /// <summary>Keeps the scanned boxes of a grid: their positions are written to the settings.</summary>
        private void SetStore(DataGrid dataGrid)
        {
            // Uses 0 and 0 for the first two arguments, as the btnSetInBox button does, and does
            // not use the bool that SetInBox returns.
            SetInBox(0, 0, dataGrid);
        }

        /// <summary>Shows whether a job of the page succeeded.</summary>
        private void ShowResult(bool ok) => thY0oxxt0Q8Tiaew63d(ok ? DGBqYYs6S5e230bjijZ(2910) : DGBqYYs6S5e230bjijZ(2902));

        /// <summary>Builds the storage page and wires its buttons.</summary>
        private void BuildStoragePage(Panel root)
        {
            // The page is a WrapPanel appended to root, so its elements flow after whatever root
            // already holds.
            var page = new WrapPanel();
            root.Children.Add(page);

            // The arm and sample-position combo boxes get no items here.
            armIdComboBox = AddElement<ComboBox>(page, nameof(armIdComboBox));
            posSampleComboBox = AddElement<ComboBox>(page, nameof(posSampleComboBox));
            labwareOneComboBox = AddElement<ComboBox>(page, nameof(labwareOneComboBox));
            // Each rack is indexed by "asset_type", so the list shows one asset type per rack, and
            // index 0 selects the first one.
            labwareOneComboBox.ItemsSource = UdsLocalHelper.DeviceInfo.RackListOne.Select(rack => rack["asset_type"]).ToList();
            labwareOneComboBox.SelectedIndex = 0;
            labwareTwoComboBox = AddElement<ComboBox>(page, nameof(labwareTwoComboBox));
            labwareTwoComboBox.ItemsSource = UdsLocalHelper.DeviceInfo.RackListTwo.Select(rack => rack["asset_type"]).ToList();
            labwareTwoComboBox.SelectedIndex = 0;
            grIdRotateBox = AddElement<ComboBox>(page, nameof(grIdRotateBox));
            // The options are "0", "1" and "2"; SelectedIndex 1 preselects "1".
            grIdRotateBox.ItemsSource = new List<string> { "0", "1", "2" };
            grIdRotateBox.SelectedIndex = 1;
            posDataGrid = AddElement<DataGrid>(page, nameof(posDataGrid));
            dataGrid2 = AddElement<DataGrid>(page, nameof(dataGrid2));
            dataGrid22 = AddElement<DataGrid>(page, nameof(dataGrid22));
            listviewRgripperPlate = AddElement<ListView>(page, nameof(listviewRgripperPlate));
            listviewLgripperPlate = AddElement<ListView>(page, nameof(listviewLgripperPlate));

            GripperRotateBox = AddElement<TextBox>(page, nameof(GripperRotateBox));
            // The lambda passes the event straight on to the box's own handler.
            GripperRotateBox.PreviewTextInput += (sender, e) => GripperRotateBox_PreviewTextInput(sender, e);
            Ls_GripperRotateBox = AddElement<TextBox>(page, nameof(Ls_GripperRotateBox));
            Ls_GripperRotateBox.PreviewTextInput += (sender, e) => Ls_GripperRotateBox_PreviewTextInput(sender, e);
            idGripperGripBox = AddElement<TextBox>(page, nameof(idGripperGripBox));
            idGripperRotateBox = AddElement<TextBox>(page, nameof(idGripperRotateBox));
            GripperGripBox = AddElement<TextBox>(page, nameof(GripperGripBox));
            LS_GripperGripBox = AddElement<TextBox>(page, nameof(LS_GripperGripBox));
            LM_GripperGripBox = AddElement<TextBox>(page, nameof(LM_GripperGripBox));
            idZJothSpace = AddElement<TextBox>(page, nameof(idZJothSpace));
            idZSampleSpace = AddElement<TextBox>(page, nameof(idZSampleSpace));
            grpsGripBox = AddElement<TextBox>(page, nameof(grpsGripBox));
            grpsGripSpeedBox = AddElement<TextBox>(page, nameof(grpsGripSpeedBox));
            grpsWGripBox = AddElement<TextBox>(page, nameof(grpsWGripBox));
            grperRotateBox = AddElement<TextBox>(page, nameof(grperRotateBox));
            grperRotatePosBox = AddElement<TextBox>(page, nameof(grperRotatePosBox));
            grperRotateNegBox = AddElement<TextBox>(page, nameof(grperRotateNegBox));
            grIdRotatePosBox = AddElement<TextBox>(page, nameof(grIdRotatePosBox));
            grIdRotateNegBox = AddElement<TextBox>(page, nameof(grIdRotateNegBox));
            GStoreBox = AddElement<TextBox>(page, nameof(GStoreBox));
            idSStoreBox = AddElement<TextBox>(page, nameof(idSStoreBox));
            spGripBox = AddElement<TextBox>(page, nameof(spGripBox));
            spGripSpeedBox = AddElement<TextBox>(page, nameof(spGripSpeedBox));
            spWGripBox = AddElement<TextBox>(page, nameof(spWGripBox));
            idGPlateBox = AddElement<TextBox>(page, nameof(idGPlateBox));
            idWGripperGripBox = AddElement<TextBox>(page, nameof(idWGripperGripBox));
            idWidGPlateBox = AddElement<TextBox>(page, nameof(idWidGPlateBox));
            GripperLIPlateBox = AddElement<TextBox>(page, nameof(GripperLIPlateBox));
            SGripperStoreBox = AddElement<TextBox>(page, nameof(SGripperStoreBox));
            leftX1 = AddElement<TextBox>(page, nameof(leftX1));
            leftY1 = AddElement<TextBox>(page, nameof(leftY1));
            rightX2 = AddElement<TextBox>(page, nameof(rightX2));
            rightY2 = AddElement<TextBox>(page, nameof(rightY2));
            // Only these nine boxes start at "0"; every other text box on the page starts empty.
            foreach (TextBox box in new[] { GripperRotateBox, Ls_GripperRotateBox, GripperGripBox, idGripperGripBox, idGripperRotateBox, leftX1, leftY1, rightX2, rightY2 })
            {
                box.Text = "0";
            }

            // The page's jobs are methods that give back whether they succeeded; a button runs one
            // and shows whether it did.
            AddElement<Button>(page, "btnGripperRotate").Click += (sender, e) => ShowResult(GripperRotate(float.Parse(GripperRotateBox.Text)));
            // float.Parse reads the box text when the button is clicked, so text that is not a
            // number throws there, before ShowResult is reached.
            AddElement<Button>(page, "btnGripperGrip").Click += (sender, e) => ShowResult(GripperGrip(float.Parse(GripperGripBox.Text)));
            AddElement<Button>(page, "btnScanGripperPlate").Click += (sender, e) => ShowResult(ScangripperPlate());
            // The in box and the out box both use 0, 0 for their first two arguments and differ
            // only in the grid they are given.
            AddElement<Button>(page, "btnSetInBox").Click += (sender, e) => ShowResult(SetInBox(0, 0, dataGrid2));
            AddElement<Button>(page, "btnSetOutBox").Click += (sender, e) => ShowResult(SetOutBox(0, 0, dataGrid22));
            // StopEvent and the tab source handlers are called directly with the button's sender
            // and event arguments, and the bool they return is what gets shown.
            AddElement<Button>(page, "btnStopEvent").Click += (sender, e) => ShowResult(StopEvent(sender, e));
            AddElement<Button>(page, "tab1Source1").Click += (sender, e) => ShowResult(tab1Source1_Click(sender, e));
            AddElement<Button>(page, "tab1Source2").Click += (sender, e) => ShowResult(tab1Source2_Click(sender, e));
            AddElement<Button>(page, "tab1Source3").Click += (sender, e) => ShowResult(tab1Source3_Click(sender, e));
            AddElement<Button>(page, "tab1Source4").Click += (sender, e) => ShowResult(tab1Source4_Click(sender, e));
            AddElement<Button>(page, "tab2Sources1").Click += (sender, e) => ShowResult(tab2Sources1_Click(sender, e));
            AddElement<Button>(page, "tab2Sources2").Click += (sender, e) => ShowResult(tab2Sources2_Click(sender, e));
            AddElement<Button>(page, "tab2Sources3").Click += (sender, e) => ShowResult(tab2Sources3_Click(sender, e));
            AddElement<Button>(page, "tab2Sources4").Click += (sender, e) => ShowResult(tab2Sources4_Click(sender, e));
            AddElement<Button>(page, "tab2Sources5").Click += (sender, e) => ShowResult(tab2Sources5_Click(sender, e));
            AddElement<Button>(page, "tab2Sources6").Click += (sender, e) => ShowResult(tab2Sources6_Click(sender, e));
            AddElement<Button>(page, "tab2Sources7").Click += (sender, e) => ShowResult(tab2Sources7_Click(sender, e));
            AddElement<Button>(page, "tab2Sources8").Click += (sender, e) => ShowResult(tab2Sources8_Click(sender, e));
            // The SPR and DM buttons run parameterless jobs, each shown through ShowResult.
            AddElement<Button>(page, "btnSPRGoto").Click += (sender, e) => ShowResult(SPRGoto());
            AddElement<Button>(page, "btnSPRgripperSample").Click += (sender, e) => ShowResult(SPRgripperSample());
            AddElement<Button>(page, "btnSPR1gripper").Click += (sender, e) => ShowResult(SPR1gripper());
            AddElement<Button>(page, "btnSPR2gripper").Click += (sender, e) => ShowResult(SPR2gripper());
            AddElement<Button>(page, "btnDMDGoto").Click += (sender, e) => ShowResult(DMDGoto());
            AddElement<Button>(page, "btnDMgripperSample").Click += (sender, e) => ShowResult(DMgripperSample());
            AddElement<Button>(page, "btnDM1gripper").Click += (sender, e) => ShowResult(DM1gripper());
            AddElement<Button>(page, "btnDM2gripper").Click += (sender, e) => ShowResult(DM2gripper());
        }
    }
}

using System.Windows.Controls;
using DataRWDalDrive;

namespace DriverTest.UI.Views
{
    /// <summary>
    /// Shows one measurement of a tool: its id and name, its offsets and its rotations.
    /// </summary>
    public class MachineConst : UserControl
    {
        public MachineConst(MachineConstTable machineConst)
        {
            Content = new TextBlock
            {
                Text = string.Format("{0} {1}  X {2}  Y {3}  Z {4}  X_r {5}  Y_r {6}  Z_r {7}",
                    machineConst.ToolID, machineConst.ToolName, machineConst.X, machineConst.Y, machineConst.Z,
                    machineConst.X_r, machineConst.Y_r, machineConst.Z_r),
            };
        }
    }
}

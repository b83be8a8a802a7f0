// Stand-in for the maker's data access layer (DataRWDalDrive): its start-up and the table of tool
// measurements.
namespace DataRWDalDrive
{
    public static class DAL
    {
        /// <summary>The simulated machine keeps its data in memory, so there is nothing to open.</summary>
        public static void Initialize()
        {
        }
    }

    public class MachineConstTable
    {
        public int ToolID { get; set; }
        public string ToolName { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int X_r { get; set; }
        public int Y_r { get; set; }
        public int Z_r { get; set; }
    }
}

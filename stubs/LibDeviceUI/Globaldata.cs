// Stand-in for the device UI library's shared settings (LibDeviceUI.ViewModel.Globaldata).
namespace LibDeviceUI.ViewModel
{
    public class Globaldata
    {
        public static Globaldata Inst { get; } = new Globaldata();

        /// <summary>The upper grab's highest and lowest height.</summary>
        public float UpGrabUpToMax { get; set; }
        public float UpGrabUpToMin { get; set; }
    }
}

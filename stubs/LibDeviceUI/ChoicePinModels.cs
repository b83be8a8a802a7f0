// Stand-in for the device UI library's choice-pin models (LibDeviceUI.Models): one pin of the
// choice plate as the list shows it, and as the choice command takes it.
namespace LibDeviceUI.Models
{
    public class FanXingChoicePinModel
    {
        public int Index { get; set; }
        public string Title { get; set; }
        public double PinX { get; set; }
        public double PinY { get; set; }
        public bool Disable { get; set; }
        public bool IsChoice { get; set; }
        public double Y { get; set; }
        public int Row { get; set; }
    }

    public class XingLieModel
    {
        public class Agrs : FanXingChoicePinModel
        {
            public double ValveS { get; set; }
            public double ValveT1 { get; set; }
            public double ValveT2 { get; set; }
            public double ValveT3 { get; set; }
        }
    }
}

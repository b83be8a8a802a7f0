// Stand-in for the host application's method-node parameters (DriverLib.Analysis): an
// aspirate-dilute-dispense node and its aspirate and dispense steps, plain settable values.
using System.Collections.Generic;

namespace DriverLib.Analysis
{
    public class AspirateDiluteDispense
    {
        public List<AspirateParam> Aspirate_Param { get; set; } = new List<AspirateParam>();
        public List<DispenseParam> Dispense_Param { get; set; } = new List<DispenseParam>();
        public bool Valve_Action_Closed { get; set; }
    }

    public class AspirateParam
    {
        public string Device_From_Location { get; set; }
        public double[] Aspirate_Volume { get; set; } = new double[0];
        public int Pipetting_ChannelID { get; set; }
        public double Liquid_Level { get; set; }
        public double[] Calibration_Factor { get; set; } = new double[0];
        public int[] Edit_From_Index { get; set; } = new int[0];
    }

    public class DispenseParam
    {
        public int Targetdevice_ID { get; set; }
        public int[] Edit_To_Index { get; set; } = new int[0];
        public double[] Dispensing_Volume { get; set; } = new double[0];
        public int Liquid_Speed { get; set; }
        public int Speed_Before_Liquid { get; set; }
        public string Valve_Type { get; set; }
        public double Fixed_Height { get; set; }
    }
}

// Stand-in for the robot driver's command parameters (DriverLib.Engine): the settings a caller
// gives the simulated machine's home, tip, choice, ultrasonic, aspirate, transport and
// calibration commands, in the spellings the callers use.
using System.Collections.Generic;
using DriverLibrary;
using LibDeviceUI.Models;

namespace DriverLib.Engine
{










    public class CalGrabPositionParam
    {
        public ushort head;
        public float destY;
        public float destR;
        public float destZ;
        public float destXR1R2;
        public float destXR2;
        public bool yDoSecond;
        public bool touchPinLoosenSameTime;
        public AxisSet axes;
    }
}

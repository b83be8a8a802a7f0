// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
using System.Collections.Generic;

namespace DriverLib.Engine
{
    public class MethodAction
    {
        public static MethodAction Instance { get; } = new MethodAction();

        /// <summary>The simulated machine is of no real model.</summary>
        public ModelType ModelType { get; set; } = ModelType.Simulate;

        /// <summary>Plate magazines and plates in each, as the simulated machine is set up.</summary>
        public int DeviceCount { get; set; } = 1;
        public int PlateCount { get; set; } = 6;

        public bool IsInitialized { get; private set; }

        public HxResult Initialize()
        {
            IsInitialized = true;
            return HxResult.Passed();
        }

        public string ConnectStatus => IsInitialized ? "Connected" : "Not connected";

        /// <summary>The powder in each plate slot of the simulated machine; none is loaded yet.</summary>
        public List<string> CurPowder { get; set; }

        public MethodAction()
        {
            CurPowder = new List<string>(new string[PlateCount]);
        }
    }
}

// Stand-in for the vision board's engine (BoardCardX.Engine): the front camera calibration
// command, which the simulated board carries out at once.
using System;
using DriverLib.DriverConfig.Model;
using DriverLib.Engine;
using DriverLibrary;

namespace BoardCardX
{
    public static class Engine
    {
        public static HxResult GetVision_CaliFrontJsonCmd(int cameraId, IntPtr window, int mode, AxisSet zeroAxis, AxisSet firstAxis, AxisSet secondAxis, EFrontPositionEnum position, ECameraTypeEnum cameraType)
        {
            return HxResult.Passed();
        }
    }
}

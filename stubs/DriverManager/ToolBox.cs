// Stand-in for the robot driver's calibration tools (DriverManager): a tool box that runs a
// calibration in its own view, and the home move of a tip device. The simulated calibration
// ends at once.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverManager
{
    /// <summary>The view a calibration runs in; it shows the calibration's state.</summary>
    public class CalibrationView : TextBox
    {
        private bool calibrating;

        public bool Calibrating() => calibrating;

        public void Begin()
        {
            calibrating = true;
            Text = "Calibrating";
        }

        public void End()
        {
            calibrating = false;
            Text = "Calibrated";
        }

        public Task StopAsync()
        {
            calibrating = false;
            Text = "Stopped";
            return Task.CompletedTask;
        }
    }

    public class ToolBox
    {
        public void Start(CalibrationView view)
        {
            view.Begin();
            view.End();
        }
    }

    public static class CalHelper
    {
        /// <summary>Sends the device's axis home; the simulated axis reaches its sensor at once.</summary>
        public static bool TipDeviceHome(GrippersComp device, string axis, int timeout)
        {
            return device.MoveAbs(axis, 0f, 100, 0f, timeout);
        }
    }
}

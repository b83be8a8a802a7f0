using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// A button that shows while its work runs that it is busy, and takes no click meanwhile.
    /// </summary>
    public class BusyButton : Button
    {
        public void ShowBusy()
        {
            IsEnabled = false;
        }

        public void ShowIdle()
        {
            IsEnabled = true;
        }
    }
}

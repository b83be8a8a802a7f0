using System.Windows;

namespace DriverTest.UIView
{
    /// <summary>
    /// The screen's resource texts; no file holds them, so each reads "Message " and its name.
    /// </summary>
    public static class R
    {
        public static string _PlaseSelectLoadTipsChannel => "Message " + nameof(_PlaseSelectLoadTipsChannel);
        public static string _PlaseSelectHitTips => "Message " + nameof(_PlaseSelectHitTips);
        public static string _PlaseSelectEndLocations => "Message " + nameof(_PlaseSelectEndLocations);
        public static string _PlaseSelectOriginLocations => "Message " + nameof(_PlaseSelectOriginLocations);
        public static string _PlaseSelectSourceEquipmentDeviceTray => "Message " + nameof(_PlaseSelectSourceEquipmentDeviceTray);
    }

    public static class HandyMessageBoxExtensions
    {
        /// <summary>
        /// Shows a message over the element's window.
        /// </summary>
        public static MessageBoxResult HandyMessageBox(this FrameworkElement element, string message)
        {
            Window owner = Window.GetWindow(element);
            return owner != null ? MessageBox.Show(owner, message) : MessageBox.Show(message);
        }
    }
}

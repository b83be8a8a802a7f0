using System.Windows;

namespace DriverTest.UIView.Common
{
    /// <summary>
    /// Disables the control that started a job while the job runs, and shows short notices.
    /// </summary>
    public static partial class UIHelper
    {
        /// <summary>Disables the sender (when it is a control) and returns it, to be enabled again later.</summary>
        public static UIElement Controls_Disable(object sender)
        {
            UIElement element = sender as UIElement;
            if (element != null)
            {
                element.IsEnabled = false;
            }
            return element;
        }

        /// <summary>Enables again the control that Controls_Disable returned.</summary>
        public static void Controls_Enable(UIElement element)
        {
            if (element != null)
            {
                element.IsEnabled = true;
            }
        }

        public static void ShowToastMsg(string message)
        {
            MessageBox.Show(message);
        }
    }
}

using System.Windows;
using System.Windows.Media;

namespace DriverTest.UIView.Common
{
    /// <summary>
    /// Finds elements in a view's visual tree.
    /// </summary>
    public static partial class UIHelper
    {
        /// <summary>The first element of type T below the given one, depth first; null if none.</summary>
        public static T GetChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? GetChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

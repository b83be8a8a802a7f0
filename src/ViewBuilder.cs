using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// Places the elements of a view that is built in code.
    /// </summary>
    internal static class ViewBuilder
    {
        /// <summary>
        /// Creates an element, names it and adds it to the panel; a content control shows its
        /// name as its caption.
        /// </summary>
        internal static T AddElement<T>(Panel parent, string name) where T : FrameworkElement, new()
        {
            var element = new T { Name = name };
            if (element is ContentControl contentControl)
            {
                contentControl.Content = name;
            }

            parent.Children.Add(element);
            return element;
        }
    }
}

/*
 * Passes values through unchanged in both binding directions, so derived converters override only
 * the direction they change.
 */
using System;
using System.Windows.Data;

namespace DriverTest.UIView
{
    public class ConverterBase : IValueConverter
    {
        /// <summary>
        /// Returns the input as is unless overridden, as VisibilityConverter does.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}

/*
 * Shows the target when the bound value is null and collapses it for any other value, while
 * ConvertBack passes values through.
 */
using System;
using System.Windows;

namespace DriverTest.UIView
{
    public class VisibilityConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value==null) return Visibility.Visible; else return Visibility.Collapsed;
        }
    }
}

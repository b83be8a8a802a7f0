using System;

namespace DriverTest.UIView.Common
{
    public static class StringExtensions
    {
        /// <summary>Converts text to a number type, as Convert does for the current culture.</summary>
        public static T ConvertTo<T>(this string text)
        {
            return (T)Convert.ChangeType(text, typeof(T));
        }
    }
}

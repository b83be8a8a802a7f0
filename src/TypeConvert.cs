using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DriverTest.UIView
{
    /// <summary>Reads the items of a list as numbers of one type (an empty list when there is none).</summary>
    public static class TypeConvert
    {
        public static IEnumerable<T> ConvertTo<T>(IEnumerable items)
        {
            if (items == null)
                return Enumerable.Empty<T>();
            return items.Cast<object>().Select(item => (T)Convert.ChangeType(item, typeof(T))).ToList();
        }
    }
}

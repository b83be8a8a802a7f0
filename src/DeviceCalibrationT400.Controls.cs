namespace DriverTest.UIView
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using DriverLib.Engine;
    using Newtonsoft.Json;

    /// <summary>
    /// A list of the deck regions; Region is the one chosen.
    /// </summary>
    public class RegionComboBox : ComboBox
    {
        public RegionComboBox()
        {
            ItemsSource = Enum.GetValues(typeof(GripRegion));
            SelectedIndex = 0;
        }

        public GripRegion Region => SelectedItem is GripRegion region ? region : default(GripRegion);
    }

    /// <summary>
    /// Helpers the T400 screen calls on values and driver objects.
    /// </summary>
    public static class DeviceCalibrationT400Extensions
    {
        /// <summary>Rounds to the given number of decimals.</summary>
        public static float RoundEx(this float value, int digits)
        {
            return (float)Math.Round(value, digits);
        }

        /// <summary>The labware (plate) id of a deck region: its number.</summary>
        public static int GetPlateId(this GripRegion region)
        {
            return (int)region;
        }

        /// <summary>A copy of an object as type T, through its JSON form.</summary>
        public static T ConvertObj<T>(this object value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        /// <summary>A copy, as type T, of the object a property view shows.</summary>
        public static T CopyObj<T>(this ContentControl view)
        {
            return view.DataContext.ConvertObj<T>();
        }
    }
}

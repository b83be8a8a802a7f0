namespace DriverTest.UIView
{
    /// <summary>
    /// The hidden string table of the T200 screen. No file holds its strings, so each
    /// one reads as "Message " and its number.
    /// </summary>
    internal static class lan
    {
        internal static readonly HiddenStrings gY0XLtGFv0 = new HiddenStrings();

        internal class HiddenStrings
        {
            public string this[int id] => "Message " + id;
        }
    }
}

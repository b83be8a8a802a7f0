namespace DriverTest.UIView
{
    /// <summary>
    /// The program's texts in the chosen language, looked up by key. No file of the program holds
    /// them, so a lookup gives "Message " and the key.
    /// </summary>
    public static class CultureResources
    {
        public static string GetValue(string key)
        {
            return "Message " + key;
        }
    }
}

namespace DriverTest.Lib
{
    /// <summary>
    /// Texts of the user's language by key. The keys start with the text's number (for example
    /// "2820_..."); no file here holds the texts, so a text is "Message " and its number.
    /// </summary>
    public static class Lang_HX
    {
        public static string GetString(string key)
        {
            return "Message " + key.Split('_')[0];
        }
    }
}

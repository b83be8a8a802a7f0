namespace StringRes
{
    /// <summary>
    /// Resource texts the screens show. No file here holds them, so each text is its own name.
    /// </summary>
    public static class StrRes
    {
        public static string SettingInformation => nameof(SettingInformation);
        public static string SelectiveSuction => nameof(SelectiveSuction);
    }
}

namespace DriverTest.UIView
{
    /// <summary>
    /// The program's table of display texts, looked up by key. No file of the program holds the
    /// table, so a lookup gives "Message " and the key.
    /// </summary>
    public class StringTable
    {
        public const string PipAddPipTipAspirateImplName = nameof(PipAddPipTipAspirateImplName);
        public const string XYZAxisStop = nameof(XYZAxisStop);
        public const string XYZAxisMove = nameof(XYZAxisMove);

        public static string GetStr(string key)
        {
            return "Message " + key;
        }
    }
}

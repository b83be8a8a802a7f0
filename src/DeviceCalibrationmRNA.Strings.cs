namespace DriverTest.UIView
{
    /// <summary>The string table the mRNA screen's GetString reads: no file holds it.</summary>
    internal static class fTahqbfnEpcqR5MF9Fv
    {
        internal static class RIJ1bBfGeXUKCV7WJh6
        {
            internal static object HtEZPM1ZFsK(int id) => "Message " + id;
        }
    }
}

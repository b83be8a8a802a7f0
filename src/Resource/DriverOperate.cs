using DriverLibrary;

namespace DriverTest.Resource
{
    /// <summary>The texts and the arm axes the driver operations use.</summary>
    public static class DriverOperate
    {
        /// <summary>The arm's X, Y and Z axes, by their names on the machine.</summary>
        public static HXAxis XAxis { get; } = new HXAxis("X");
        public static HXAxis YAxis { get; } = new HXAxis("Y1");
        public static HXAxis ZAxis { get; } = new HXAxis("Z1");

        /// <summary>Texts by number; no file here holds them.</summary>
        public static class LanguageTransform
        {
            public static string GetValue(int id) => "Message " + id;
        }
    }
}

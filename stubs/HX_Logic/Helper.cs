// Stand-in for the maker's logic helpers (HX_Logic.Helper): reads a JSON number.
using System.Globalization;

namespace HX_Logic
{
    public static class Helper
    {
        public static float EditJsonNumeric(string json)
        {
            return float.Parse(json.Trim(), CultureInfo.InvariantCulture);
        }
    }
}

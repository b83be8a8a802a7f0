// Stand-in for the robot driver's helpers (DriverLibrary.UtilityHelper): reads a parameter set
// from JSON text.
using Newtonsoft.Json;

namespace DriverLibrary
{
    public static class UtilityHelper
    {
        /// <summary>The parameter set the JSON text describes, or null when the text is not one.</summary>
        public static T GetParamByJsonStr<T>(string json) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}

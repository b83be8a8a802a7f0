// Stand-in for the robot driver's interface helper (DriverManager.ConnectedInterfaces): shows a
// driver object as JSON text.
using Newtonsoft.Json;

namespace DriverManager
{
    public class ConnectedInterfaces
    {
        public static ConnectedInterfaces GetInstance { get; } = new ConnectedInterfaces();

        public string SerializeObjectToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}

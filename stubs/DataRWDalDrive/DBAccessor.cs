// Stand-in for the maker's data access library: instead of the device database it reads the
// device's software information from SoftwareInformation.json beside the program, so a user
// picks the calibration screen by editing software_device_number there.
using System;
using System.IO;
using Newtonsoft.Json;

namespace DataRWDalDrive.Model
{
    public class SoftwareInformation
    {
        public string software_device_number { get; set; }
        public string DeviceModel { get; set; }
    }

    public static class DBAccessor
    {
        public const string SettingsFile = "SoftwareInformation.json";

        public static object GetAvailableSoftwareInformation()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFile);
            return JsonConvert.DeserializeObject<SoftwareInformation>(File.ReadAllText(path));
        }
    }
}

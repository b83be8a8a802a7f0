// Stand-in for the maker's settings reader (DataRWDalDrive.Model.JsonHelper): reads an entity from
// the settings file beside the program, SoftwareInformation.json.
using System;
using System.IO;
using Newtonsoft.Json;

namespace DataRWDalDrive.Model
{
    public static class JsonHelper
    {
        public static T JsonConvertToEntity<T>()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DBAccessor.SettingsFile);
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace DriverTest.Manager
{
    /// <summary>
    /// The unload-tip parameters of every platform, as Config/UnloadTipDataWH_2.json holds them.
    /// </summary>
    public class LocationClassWH
    {
        public IList<UnloadParamWHClass> unloadParamWHS { get; set; } = new List<UnloadParamWHClass>();
    }

    /// <summary>
    /// The unload-tip parameters of one platform: eight channels, each with its Z and base Z height
    /// and whether it takes part (1) or not (0).
    /// </summary>
    public class UnloadParamWHClass
    {
        public float[] zAxisVal { get; set; } = new float[8];
        public float[] basezAxisVal { get; set; } = new float[8];
        public int[] channelId { get; set; } = new int[8];
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public int channelCount { get; set; }
    }

    /// <summary>The coordinate points of a platform.</summary>
    public class SampleLoadClassWH
    {
    }

    /// <summary>A named value of a configuration list.</summary>
    public class NameValueEntity<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>A configuration list: its entries by name and value.</summary>
    public class EntityConfig
    {
        public List<NameValueEntity<int>> Datas { get; set; } = new List<NameValueEntity<int>>();
    }

    /// <summary>
    /// The configuration lists by number. No file of the program holds them: a list gives its
    /// entries under their hidden names, "Message " and the list number and place.
    /// </summary>
    public static class EntityConfigRun
    {
        /// <summary>How many entries a list has: one a platform of the unload-tip parameters.</summary>
        public const int EntryCount = 2;

        public static EntityConfig GetC(int id)
        {
            return new EntityConfig
            {
                Datas = Enumerable.Range(0, EntryCount).Select(i => new NameValueEntity<int> { Name = "Message " + id + "." + i, Value = i }).ToList(),
            };
        }
    }

    /// <summary>The material keys of the program's settings.</summary>
    public static class TmpClass
    {
        /// <summary>The key of a material's parent, by its key numbers; no file holds the keys.</summary>
        public static string GetMaterSecondKeyNameToParent(int first, int second)
        {
            return "Message " + first + "." + second;
        }
    }
}

using System;
using System.IO;
using DriverTest.Manager;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class UnloadTipDataTests
    {
        /// <summary>
        /// The nucleic-acid screen 2's unload-tip editor takes a platform's place in its list as the
        /// index of its parameters and shows eight channels of each; the file that ships holds them
        /// for every platform of the list.
        /// </summary>
        [Fact]
        public void ShippedUnloadTipFileHoldsEightChannelsForEveryPlatformOfTheList()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "UnloadTipDataWH_2.json"));
            LocationClassWH location = JsonConvert.DeserializeObject<LocationClassWH>(json);

            foreach (NameValueEntity<int> platform in EntityConfigRun.GetC(888).Datas)
            {
                UnloadParamWHClass unloadParam = location.unloadParamWHS[platform.Value];
                Assert.Equal(8, unloadParam.zAxisVal.Length);
                Assert.Equal(8, unloadParam.basezAxisVal.Length);
                Assert.Equal(8, unloadParam.channelId.Length);
            }
        }
    }
}

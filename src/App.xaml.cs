using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DriverTest.UIView
{
    public partial class App : Application
    {
        /// <summary>
        /// The running application.
        /// </summary>
        public static App Instance => (App)Current;

        /// <summary>
        /// A communication channel of the device's pumps.
        /// </summary>
        public class CommChannelInfo
        {
            public int Channel { get; set; }
        }

        /// <summary>
        /// The device's communication channels: one for each channel of its head.
        /// </summary>
        public List<CommChannelInfo> m_CommInfoList { get; } = Enumerable.Range(1, DriverLib.Engine.MethodAction.Instance.GetSystemHead()).Select(i => new CommChannelInfo { Channel = i }).ToList();
    }
}

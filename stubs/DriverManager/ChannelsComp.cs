// Stand-in for the robot driver's channel settings component (DriverManager.ChannelsComp): the
// stored values (positions, speeds) of the calibration channels.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public class ChannelsComp
    {
        public List<AxisSet> AxisChannelS { get; } = Enumerable.Range(1, 12).Select(i => new AxisSet { Name = "Channel" + i, Data = 100f }).ToList();
    }
}

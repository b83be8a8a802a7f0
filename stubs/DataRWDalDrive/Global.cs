// Stand-in for the data library's PLC link (DataRWDalDrive.Global): a simulated PLC process that
// keeps each command sent to it and answers a position request with the position it holds.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DataRWDalDrive
{
    public class AxisPos
    {
        public double? xValue { get; set; }
        public double? yValue { get; set; }
        public double? zValue { get; set; }
    }

    public class PlcData
    {
        public int Camp { get; set; }
    }

    public class ProcessImage
    {
        public string Name { get; set; }
    }

    public class ProcessManager
    {
        /// <summary>Every message sent, in order.</summary>
        public List<string> Sent { get; } = new List<string>();

        /// <summary>Positions the simulated PLC holds, by the request that reads them; a position
        /// not set stands at 0.</summary>
        public Dictionary<string, double> Positions { get; } = new Dictionary<string, double>();

        public Task SendMessageAsync(ProcessImage image, string message)
        {
            Sent.Add(message);
            return Task.CompletedTask;
        }

        public Task SendMessagesAsync(string message, string reply)
        {
            Sent.Add(message);
            return Task.CompletedTask;
        }

        /// <summary>The answer to the last request: the position of the point it named.</summary>
        public Task<string> GetResponse(ProcessImage image, int length, string prefix, int timeout)
        {
            string last = Sent.Count > 0 ? Sent[Sent.Count - 1] : string.Empty;
            string point = last.Substring(last.IndexOf(':') + 1);
            return Task.FromResult((Positions.TryGetValue(point, out double value) ? value : 0d).ToString());
        }
    }

    public static class Global
    {
        public static Dictionary<string, PlcData> DIDictionary { get; } = new Dictionary<string, PlcData> { ["当前轴绝对坐标"] = new PlcData() };
        public static Dictionary<int, ProcessImage> processImages { get; } = new Dictionary<int, ProcessImage> { [0] = new ProcessImage { Name = "PLC" } };
        public static ProcessManager processManager { get; } = new ProcessManager();
        public static float InitLightExCalibratedZ { get; set; }
    }
}

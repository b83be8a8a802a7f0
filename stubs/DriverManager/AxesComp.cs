// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public class AxesComp
    {
        private readonly Dictionary<string, float> positions = new Dictionary<string, float>();

        public float GetPosition(string axis)
        {
            return positions.TryGetValue(axis, out float pos) ? pos : 0f;
        }

        public object GetMechanicalSet(int armId)
        {
            return new AxisSet
            {
                ArmId = armId,
                PAxisNames = new[] { "PAxisP" + armId },
                ZAxisNames = new[] { "ZAxis" + armId },
            };
        }

        public bool MoveTo(string axis, float position, int speed, bool wait)
        {
            positions[axis] = position;
            return true;
        }

        public void GoHome()
        {
            foreach (string axis in new List<string>(positions.Keys))
            {
                positions[axis] = 0f;
            }
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(params string[] axes)
        {
        }

        /// <summary>Every axis that has moved, with its position.</summary>
        public IEnumerable<HXAxis> Axes => positions.Select(p => new HXAxis { Name = p.Key, Posission = p.Value }).ToList();
        /// <summary>The motion card of the simulated machine.</summary>
        public AxisCard card { get; } = new AxisCard();
    }
}

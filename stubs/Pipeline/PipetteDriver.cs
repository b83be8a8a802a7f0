// Stand-in for the pipetting library's pipette driver (Pipeline): the simulated pipette's axes,
// which reach their targets at once. A result of 0 is success.
using System.Collections.Generic;

namespace Pipeline
{
    public class PipetteAxis
    {
        public float Position { get; set; }
    }

    public class PipetteDriver
    {
        public List<PipetteAxis> AxisCollect { get; } = new List<PipetteAxis> { new PipetteAxis(), new PipetteAxis() };

        public int MoveAbsolute(PipetteAxis axis, int position)
        {
            axis.Position = position;
            return 0;
        }

        public int MoveRelative(PipetteAxis axis, float distance, int speed = 100)
        {
            axis.Position += distance;
            return 0;
        }

        public int Reset(PipetteAxis axis)
        {
            axis.Position = 0f;
            return 0;
        }
    }
}

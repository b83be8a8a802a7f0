// Stand-in for the robot driver's single-axis motion helper (homing, stepping, redefining a
// point, gripping at a speed, waiting for a signal) on the simulated axes.
using System.Collections.Generic;
using System.Threading.Tasks;
using DriverLibrary;

namespace DriverManager
{
    /// <summary>The simulated axes, by number or by name.</summary>
    public class AxisCollection
    {
        public HXAxis this[int index] => SimulatedAxes.Find("Axis" + index);

        public HXAxis this[string name] => SimulatedAxes.Find(name);
    }

    public class MotionHelper
    {
        /// <summary>The simulated signals, by name; a signal is off until set.</summary>
        private readonly Dictionary<ESignalName, bool> signals = new Dictionary<ESignalName, bool>();

        public AxisCollection AxisCollect { get; } = new AxisCollection();

        /// <summary>Steps the axis forward by the distance. 0 is success.</summary>
        public int OneStepForwardAxis(HXAxis axis, float distance)
        {
            axis.CurPos += distance;
            return 0;
        }

        public int MoveAbsAxis(HXAxis axis, float position)
        {
            axis.CurPos = position;
            return 0;
        }

        /// <summary>Homes the axis against its limit: the simulated axis ends at 0.</summary>
        public int MoveLimitedHome(HXAxis axis, float limit, int speed)
        {
            axis.CurPos = 0f;
            return 0;
        }

        public int ReturnHome(HXAxis axis)
        {
            axis.CurPos = 0f;
            return 0;
        }

        public Task<bool> MoveDoMultiAxisAsync(List<string> axes, bool wait, float position)
        {
            foreach (string name in axes)
            {
                AxisCollect[name].CurPos = position;
            }
            return Task.FromResult(true);
        }

        /// <summary>Makes the axis's current place its position given.</summary>
        public bool SetPointDefine(string axis, float position)
        {
            AxisCollect[axis].CurPos = position;
            return true;
        }

        /// <summary>Grips with every gripper axis at the speed given: the gripper holds from then on.</summary>
        public Task<bool> SC_GripAsync(AxesComp axes, float speed) => Task.FromResult(GrippersComp.Instance.Close());

        /// <summary>Sets the signal to the state given; true when it holds it.</summary>
        public bool SignalWithIntention(ESignalName signal, bool state)
        {
            signals[signal] = state;
            return true;
        }

        /// <summary>Waits until the signal has the state given: the simulated signal has it at once.</summary>
        public bool SignalWithImpeded(ESignalName signal, bool state, int timeout)
        {
            signals[signal] = state;
            return true;
        }
    }
}

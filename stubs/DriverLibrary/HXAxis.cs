// Stand-in for the robot driver's motion axis (DriverLibrary.HXAxis): one axis of the simulated
// machine; a move puts it at its target at once.
namespace DriverLibrary
{
    public class HXAxis
    {
        public HXAxis(string name)
        {
            Name = name;
            AxisName = name;
        }

        public string Name { get; set; }
        public string AxisName { get; set; }
        public int AxisId { get; set; }
        public int AxisType { get; set; }
        public float CurrentPosition { get; set; }
        public float NegativeLimit { get; set; } = -1000f;
        public float PositiveLimit { get; set; } = 1000f;
        public float TargetPos { get; set; }
        public float HomePos { get; set; }
        public bool IsStarted { get; private set; }

        public float Position => CurrentPosition;
        public float CurrentPos => CurrentPosition;

        public float GetCurrentPosition() => CurrentPosition;

        /// <summary>Moves end at once, so the axis is never busy.</summary>
        public bool GetIsBusy() => false;

        public void StartMotion(bool istest)
        {
            IsStarted = true;
        }

        /// <summary>Initialises the axis at its home position, which it reports; 0 is success.</summary>
        public int InitAxis(object bus, object define, ref float startPosition, bool wait)
        {
            CurrentPosition = HomePos;
            startPosition = HomePos;
            return 0;
        }

        internal void MoveTo(float position)
        {
            TargetPos = position;
            CurrentPosition = position;
        }
    }
}

// Stand-in for the robot driver's axis (DriverLibrary.HXAxis): one simulated axis, its position
// (every spelling of the current position reads the same value) and its travel limits.
using System;

namespace DriverLibrary
{
    public class HXAxis
    {
        private float position;
        private readonly Func<float> read;
        private readonly Action<float> write;

        public HXAxis()
        {
            read = () => position;
            write = value => position = value;
        }

        /// <summary>An axis whose position is kept by its component.</summary>
        public HXAxis(Func<float> read, Action<float> write)
        {
            this.read = read;
            this.write = write;
        }

        public string Name { get; set; }
        public int ID { get; set; }

        public float CurPos { get => read(); set => write(value); }
        public float CurrnetPositon => CurPos;
        public float CurrentPosition => CurPos;
        public double CurActPos => CurPos;

        public float NegativeLimit { get; set; } = -1000f;
        public float PositiveLimit { get; set; } = 1000f;
        public float SoftLimitNegative { get; set; } = -1000f;
        public float SoftLimitPositive { get; set; } = 1000f;
        public float MaxPos { get; set; } = 1000f;
        public double MinSafetyValue { get; set; }
        public double MaxSafetyValue { get; set; } = 1000d;
        public float SafePos { get; set; }
        public float Speed { get; set; } = 100f;
        public float Seq { get; set; }
        public bool iskHaveSensor { get; set; }
    }
}

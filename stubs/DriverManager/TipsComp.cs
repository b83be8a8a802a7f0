// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>The simulated machine's channel count.</summary>
        public int TipsAll { get; set; } = 8;

        private readonly AxesComp channels = new AxesComp();
        private readonly HashSet<string> channelsWithTip = new HashSet<string>();
        private readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

        public IEnumerable<HXAxis> Axes => channels.Axes;

        public TipChannel this[string name] => new TipChannel(channels.GetAxis(name));

        public bool MoveAbsZ(string axis, float target, int speed)
        {
            return channels.MoveTo(axis, target, speed, true);
        }

        public bool Aspirate(ref AlarmCodeType alarm, string channel, float volume, bool detectLiquid, bool wait)
        {
            volumes[channel] = Volume(channel) + volume;
            return true;
        }

        public bool Dispense(ref AlarmCodeType alarm, string channel, float volume, float blowOut, bool wait)
        {
            volumes[channel] = Math.Max(0f, Volume(channel) - volume);
            return true;
        }

        public float Volume(string channel)
        {
            return volumes.TryGetValue(channel, out float volume) ? volume : 0f;
        }

        public bool DropTip(object channel)
        {
            channelsWithTip.Remove((string)channel);
            return true;
        }

        /// <summary>Reports in status whether the channel's tip is as expected (present or not).</summary>
        public bool CheckTipMound(string channel, bool expectTip, ref bool status)
        {
            status = channelsWithTip.Contains(channel) == expectTip;
            return true;
        }

        /// <summary>Reports in status whether the channel carries a tip.</summary>
        public bool CheckTipMound(string channel, ref bool status)
        {
            status = channelsWithTip.Contains(channel);
            return true;
        }

        /// <summary>Runs each channel's wash step over the tanks.</summary>
        public bool DwXPurificationStep(ref AlarmCodeType[] alarmCodes, string[] tanks, int speed, int times, bool wait, List<Func<object>> steps)
        {
            alarmCodes = new AlarmCodeType[0];
            steps.ForEach(step => step());
            return true;
        }

        /// <summary>A Z move is safe on the simulated machine: nothing stands in the way.</summary>
        public bool CheckSafeMoveZ(string[] axes, float[] targets, out bool moveZ, out List<int> moveAxes, out bool liftZ, out float safeZ)
        {
            moveZ = true;
            moveAxes = new List<int>();
            liftZ = false;
            safeZ = 0f;
            return true;
        }

        /// <summary>The tip-pickup, tip-drop, choice and ultrasonic settings last given.</summary>
        public LoadTipsMParam LoadTipsSettings { get; private set; }
        public UnloadTipsMParam UnloadTipsSettings { get; private set; }
        public ChoiceMParam ChoiceSettings { get; private set; }
        public UltrasonicMParam UltrasonicSettings { get; private set; }

        public bool LoadTipsMParam(LoadTipsMParam mparam)
        {
            LoadTipsSettings = mparam;
            return true;
        }

        public bool UnloadTipsMParam(UnloadTipsMParam mparam)
        {
            UnloadTipsSettings = mparam;
            return true;
        }

        public bool ChoiceMParam(ChoiceMParam mparam)
        {
            ChoiceSettings = mparam;
            return true;
        }

        public bool UltrasonicMove(UltrasonicMParam mparam)
        {
            UltrasonicSettings = mparam;
            return true;
        }

        /// <summary>Picks up tips on the arm's given channels.</summary>
        public bool LoadTipsMove(int armId, int[] channelIds)
        {
            foreach (int channelId in channelIds)
            {
                channelsWithTip.Add(armId + "_" + channelId);
            }
            return true;
        }
    }

    /// <summary>One channel of the tips component.</summary>
    public class TipChannel
    {
        public TipChannel(HXAxis axis)
        {
            this.axis = axis;
        }

        public HXAxis axis { get; }

        /// <summary>One wash step of the channel; the simulated channel washes at once.</summary>
        public object OctagonPurificationActionStep(int depth, (float, float, int, int) aspirate, (float, float, int, int) dispense, int times, bool wait)
        {
            return true;
        }
    }
}

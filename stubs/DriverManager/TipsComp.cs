// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System;
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        private readonly Dictionary<string, float> positions = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> tipOn = new Dictionary<string, bool>();

        /// <summary>The channels (their Z axes) of the simulated pipetting head.</summary>
        public string[] TipsAll { get; set; } = { "Z1", "Z2" };

        public IEnumerable<HXAxis> Axes => Array.ConvertAll(TipsAll, ZAxisOf);

        private HXAxis ZAxisOf(string axis)
        {
            return new HXAxis(() => positions.TryGetValue(axis, out float pos) ? pos : 0f, value => positions[axis] = value) { Name = axis, ID = Array.IndexOf(TipsAll, axis) + 1 };
        }

        /// <summary>The Z axis of a channel by its 1-based id.</summary>
        public HXAxis GetZAxis(int id) => ZAxisOf(TipsAll[id - 1]);

        public bool MoveAbsZ(string axis, float position, int speed)
        {
            positions[axis] = position;
            return true;
        }

        public bool MoveAbsZ(string[] axes, float[] heights, int speed)
        {
            for (int i = 0; i < axes.Length; i++)
            {
                positions[axes[i]] = heights[i];
            }
            return true;
        }

        /// <summary>Any Z target inside the axis travel is safe to move to directly.</summary>
        public object CheckSafeMoveZ(string[] axes, float[] targets, ref bool isSafe, ref List<int> riskIndexes, ref bool canConfirm, ref CheckMoveRiskLevel riskLevel)
        {
            riskIndexes = new List<int>();
            for (int i = 0; i < axes.Length; i++)
            {
                HXAxis axis = ZAxisOf(axes[i]);
                if (targets[i] < axis.SoftLimitNegative || targets[i] > axis.SoftLimitPositive)
                {
                    riskIndexes.Add(i);
                }
            }
            isSafe = riskIndexes.Count == 0;
            canConfirm = false;
            riskLevel = CheckMoveRiskLevel.None;
            return isSafe;
        }

        public bool UnloadTip(string axis)
        {
            tipOn[axis] = false;
            return true;
        }

        /// <summary>Whether the channel holds a tip.</summary>
        public bool CheckTipMound(string axis, ref bool mounted)
        {
            mounted = tipOn.TryGetValue(axis, out bool on) && on;
            return true;
        }

        /// <summary>Whether the channel's tip state is the one expected.</summary>
        public bool CheckTipMound(string axis, bool expected, ref bool matches)
        {
            bool mounted = false;
            CheckTipMound(axis, ref mounted);
            matches = mounted == expected;
            return true;
        }

        /// <summary>Liquid detection on the channels after the pre-checks; it succeeds when every pre-check passes.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] axes, int speed, int depth, bool retract, List<Func<object>> preChecks)
        {
            alarms = new AlarmCodeType[axes.Length];
            foreach (Func<object> check in preChecks)
            {
                if (!(check() is bool passed) || !passed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Checks Z targets of channels: a target past the soft limits is over Z; nothing is over R.</summary>
        public bool CheckSafeMoveZ(string[] axes, float[] targets, out bool overR, out string breakOriginName, out bool overZ, out List<string> errorAxes)
        {
            errorAxes = new List<string>();
            for (int i = 0; i < axes.Length; i++)
            {
                HXAxis axis = ZAxisOf(axes[i]);
                if (targets[i] < axis.SoftLimitNegative || targets[i] > axis.SoftLimitPositive)
                {
                    errorAxes.Add(axes[i]);
                }
            }
            overR = false;
            overZ = errorAxes.Count > 0;
            breakOriginName = overZ ? errorAxes[0] : string.Empty;
            return !overZ;
        }
    }
}

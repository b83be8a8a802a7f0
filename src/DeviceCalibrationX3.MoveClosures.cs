/*
 * Nested context classes of the calibration control; each holds the values for one motion step and
 * runs it against the owner's axis controllers. MoveAndAspirateContext moves to XY, lowers the
 * selected channel to a target or safe height, then aspirates. It stops at the first failed step
 * and leaves that step's result in JKfZ1K4d2J3. Each ZMove pair shares one Succeeded flag: the
 * channel class writes into its parent context, so callers read success from the parent whichever
 * method ran. The single-axis contexts return their synchronous move result directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;

using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl, IComponentConnector
    {
        /// <summary>
        /// 移动到XY后安全下降并吸液 / Moves to XY, lowers safely and aspirates
        /// </summary>
        private sealed partial class MoveAndAspirateContext
        {
            /// <summary>
            /// Each step overwrites JKfZ1K4d2J3, and a false result returns at once, so the flag
            /// tells the caller where the sequence ended. For example, a failed Z move leaves it
            /// false and skips aspiration.
            /// </summary>
            internal void MoveAndAspirate()
            {
                // Only the selected channel goes in this list. The safe-height branch below moves
                // only this channel as well.
                IEnumerable<string> channels = new List<string>() { AVhZ1oZ4LO1.AxisChoiceChannelS[P01Z1YdIJoB] };
                // No Z move follows a failed XY move, so the tip is never lowered at an unreached
                // position.
                JKfZ1K4d2J3 = r6iZ13P05Gf.e7ZRJCK0qg.MoveToXY(AVhZ1oZ4LO1.AxisX, AVhZ1oZ4LO1.AxisY, HASZ1nHx6yd, wi0Z17CDL2S, 100, true);
                if (!JKfZ1K4d2J3)
                {
                    return;
                }

                // The ref outputs start false or null, so if CheckSafeMoveZ sets neither flag, the
                // final else branch marks the step as failed.
                bool canMoveDirectly = false;
                List<int> blockedChannels = null;
                bool canMoveToSafeHeights = false;
                float[] safeHeights = null;
                // There is one target height per channel, matched by position; with the single
                // selected channel this is a one-element array holding IoaZ1aggxgB.
                float[] targetHeights = Enumerable.Repeat(IoaZ1aggxgB, channels.Count()).ToArray();
                JKfZ1K4d2J3 = r6iZ13P05Gf.jfpRfmfIu0.CheckSafeMoveZ(channels, targetHeights, ref canMoveDirectly, ref blockedChannels, ref canMoveToSafeHeights, ref safeHeights);

                if (canMoveDirectly)
                {
                    // This rebuilds the same one-element height array as targetHeights.
                    JKfZ1K4d2J3 = r6iZ13P05Gf.jfpRfmfIu0.MoveAbsZ(channels, Enumerable.Repeat(IoaZ1aggxgB, channels.Count()).ToArray(), 100);
                }
                else if (canMoveToSafeHeights)
                {
                    // The tip stops at the height from CheckSafeMoveZ, not at IoaZ1aggxgB, and
                    // the sequence then goes on to aspirate from there.
                    JKfZ1K4d2J3 = r6iZ13P05Gf.jfpRfmfIu0.MoveAbsZ(channels, safeHeights, 100);
                }
                else
                {
                    // Neither a direct move nor a safe-height move is allowed, so the channel
                    // stays where it is and aspiration is skipped.
                    JKfZ1K4d2J3 = false;
                }

                if (!JKfZ1K4d2J3)
                {
                    return;
                }

                AlarmCodeType alarm = default;
                // This aspirates on the same channel name that was moved, and its result becomes
                // the final value of JKfZ1K4d2J3.
                JKfZ1K4d2J3 = r6iZ13P05Gf.jfpRfmfIu0.Aspirate(ref alarm, AVhZ1oZ4LO1.AxisChoiceChannelS[P01Z1YdIJoB], SNmZ1ghnwnN, false, true);
            }
        }

        /// <summary>
        /// 所有通道移动到指定高度 / Moves all channels to given heights
        /// </summary>
        private sealed class ZMoveContextA
        {
            /// <summary>
            /// Set either by MoveAllChannels or by ZMoveChannelContextA.MoveChannel through its
            /// Context reference; whichever ran last decides the value.
            /// </summary>
            public bool Succeeded;
            public AxisSet Axes;
            public float Height;
            public float[] Heights;
            public DeviceCalibrationX3 Owner;

            internal void MoveAllChannels()
            {
                // Heights is matched by position with AxisChoiceChannelS, so it needs one entry
                // per channel.
                Succeeded = Owner.jfpRfmfIu0.MoveAbsZ(Axes.AxisChoiceChannelS, Heights, 100);
            }
        }

        /// <summary>
        /// 单个通道移动到指定高度 / Moves one channel to a given height
        /// </summary>
        private sealed class ZMoveChannelContextA
        {
            public int ChannelIndex;
            public ZMoveContextA Context;

            internal void MoveChannel()
            {
                // This uses the single Height, not Heights; ChannelIndex must be a valid index
                // into AxisChoiceChannelS.
                Context.Succeeded = Context.Owner.jfpRfmfIu0.MoveAbsZ(Context.Axes.AxisChoiceChannelS[ChannelIndex], Context.Height, 100);
            }
        }

        /// <summary>
        /// Same fields and behaviour as ZMoveContextA, with ZMoveChannelContextB writing into its
        /// Succeeded.
        /// </summary>
        private sealed class ZMoveContextB
        {
            public bool Succeeded;
            public AxisSet Axes;
            public float Height;
            public float[] Heights;
            public DeviceCalibrationX3 Owner;

            internal void MoveAllChannels()
            {
                Succeeded = Owner.jfpRfmfIu0.MoveAbsZ(Axes.AxisChoiceChannelS, Heights, 100);
            }
        }

        private sealed class ZMoveChannelContextB
        {
            public int ChannelIndex;
            public ZMoveContextB Context;

            internal void MoveChannel()
            {
                Context.Succeeded = Context.Owner.jfpRfmfIu0.MoveAbsZ(Context.Axes.AxisChoiceChannelS[ChannelIndex], Context.Height, 100);
            }
        }

        /// <summary>
        /// Same as ZMoveContextA, paired with ZMoveChannelContextC.
        /// </summary>
        private sealed class ZMoveContextC
        {
            public bool Succeeded;
            public AxisSet Axes;
            public float Height;
            public float[] Heights;
            public DeviceCalibrationX3 Owner;

            internal void MoveAllChannels()
            {
                Succeeded = Owner.jfpRfmfIu0.MoveAbsZ(Axes.AxisChoiceChannelS, Heights, 100);
            }
        }

        private sealed class ZMoveChannelContextC
        {
            public int ChannelIndex;
            public ZMoveContextC Context;

            internal void MoveChannel()
            {
                Context.Succeeded = Context.Owner.jfpRfmfIu0.MoveAbsZ(Context.Axes.AxisChoiceChannelS[ChannelIndex], Context.Height, 100);
            }
        }

        /// <summary>
        /// Same as ZMoveContextA, paired with ZMoveChannelContextD.
        /// </summary>
        private sealed class ZMoveContextD
        {
            public bool Succeeded;
            public AxisSet Axes;
            public float Height;
            public float[] Heights;
            public DeviceCalibrationX3 Owner;

            internal void MoveAllChannels()
            {
                Succeeded = Owner.jfpRfmfIu0.MoveAbsZ(Axes.AxisChoiceChannelS, Heights, 100);
            }
        }

        private sealed class ZMoveChannelContextD
        {
            public int ChannelIndex;
            public ZMoveContextD Context;

            internal void MoveChannel()
            {
                Context.Succeeded = Context.Owner.jfpRfmfIu0.MoveAbsZ(Context.Axes.AxisChoiceChannelS[ChannelIndex], Context.Height, 100);
            }
        }

        /// <summary>
        /// Z轴同步移动 / Moves the Z axis synchronously
        /// </summary>
        private sealed class ZAxisMoveContext1
        {
            public float Height;
            public DeviceCalibrationX3 Owner;

            /// <summary>
            /// The axis is passed by its enum name as a string, and the move result is returned
            /// rather than stored.
            /// </summary>
            internal bool MoveZ() => Owner.e7ZRJCK0qg.MoveAbsSingleSync(AxisType.Z.ToString(), Height, 100, true, 60);
        }

        private sealed class ZAxisMoveContext2
        {
            public float Height;
            public DeviceCalibrationX3 Owner;

            internal bool MoveZ() => Owner.e7ZRJCK0qg.MoveAbsSingleSync(AxisType.Z.ToString(), Height, 100, true, 60);
        }

        /// <summary>
        /// X轴同步移动 / Moves the X axis synchronously
        /// </summary>
        private sealed class XAxisMoveContext
        {
            public float Position;
            public DeviceCalibrationX3 Owner;

            /// <summary>
            /// Same call as the Z contexts, applied to the X axis at Position.
            /// </summary>
            internal bool MoveX() => Owner.e7ZRJCK0qg.MoveAbsSingleSync(AxisType.X.ToString(), Position, 100, true, 60);
        }
    }
}

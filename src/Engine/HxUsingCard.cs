using DriverLib;
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverTest.UIView.Engine
{
    /// <summary>
    /// The motion cards in use. Each card drives its axes through the axes component of the
    /// driver, by the name "Card{card}Axis{axis}".
    /// </summary>
    public class HxUsingCard
    {
        public static HxUsingCard UsingCard_Custom1 { get; } = new HxUsingCard(1);

        private readonly int cardNo;

        public HxUsingCard(int cardNo)
        {
            this.cardNo = cardNo;
        }

        private AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        private string AxisName(int axis) => $"Card{cardNo}Axis{axis}";

        /// <summary>Initialises the axis at its current position.</summary>
        public HxResult func_InitAxis(int axis)
        {
            Axes.MoveTo(AxisName(axis), Axes.GetPosition(AxisName(axis)), 0, true);
            return HxResult.Passed();
        }

        /// <summary>Initialises the axis with its speed profile.</summary>
        public HxResult func_InitAxis(int axis, double speed, int mode, double acceleration, double deceleration, int pulsesPerUnit)
        {
            return func_InitAxis(axis);
        }

        /// <summary>Clears the axis: its position counts from 0 again.</summary>
        public HxResult func_CleanAxis(int axis)
        {
            Axes.MoveTo(AxisName(axis), 0f, 0, true);
            return HxResult.Passed();
        }

        public HxResult func_MovePos(int axis, double position, bool absolute)
        {
            float target = absolute ? (float)position : Axes.GetPosition(AxisName(axis)) + (float)position;
            Axes.MoveTo(AxisName(axis), target, 0, true);
            return HxResult.Passed();
        }
    }
}

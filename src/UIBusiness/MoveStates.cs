using DriverLibrary;
using DriverManager;

namespace DriverTest.UIBusiness.ViewUseCmd
{
    /// <summary>
    /// The pin loading of the left arm, in two steps: the arm's X axis travels the distance, then
    /// the listed axes of the arm go to their home positions, where the pin sits. Result 0 means
    /// every move succeeded.
    /// </summary>
    public class LeftMoveState
    {
        public object Owner { get; set; }
        public float Speed { get; set; }
        public float Distance { get; set; }
        public bool IsOpt { get; set; }
        public bool IsUnload { get; set; }
        public AxisSet AxisSet { get; set; }
        public int[] AxisIds { get; set; }
        public int Result { get; set; }

        public void RunFirstStep()
        {
            AxesComp axes = MoveStateAxes.Axes;
            bool ok = axes.AxisMove(AxisSet.XAxis, axes.GetAxis(AxisSet.XAxis).CurrentPosition + Distance, (int)Speed, true);
            Result = ok ? 0 : 1;
        }

        public void RunSecondStep()
        {
            Result = MoveStateAxes.Home(AxisSet, AxisIds, Speed) ? 0 : 1;
        }
    }

    /// <summary>
    /// The pin loading and unloading of the right arm: the listed axes of the arm go to their home
    /// positions. Result 0 means every move succeeded.
    /// </summary>
    public class RightMoveState
    {
        public object Sender { get; set; }
        public float Speed { get; set; }
        public float Distance { get; set; }
        public bool IsUnload { get; set; }
        public AxisSet AxisSet { get; set; }
        public int[] AxisIds { get; set; }
        public int Result { get; set; }

        public void RunLoadStep()
        {
            Result = MoveStateAxes.Home(AxisSet, AxisIds, Speed) ? 0 : 1;
        }

        public void RunUnloadStep()
        {
            Result = MoveStateAxes.Home(AxisSet, AxisIds, Speed) ? 0 : 1;
        }
    }

    internal static class MoveStateAxes
    {
        internal static AxesComp Axes => Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Axes"] as AxesComp;

        internal static bool Home(AxisSet set, int[] axisIds, float speed)
        {
            bool ok = true;
            foreach (int id in axisIds)
            {
                ok &= Axes.AxisMove(set.Axes[id], 0f, (int)speed, true);
            }
            return ok;
        }
    }
}

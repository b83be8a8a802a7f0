// Stand-in for the robot driver's simple-move model (DriverCtrl.Instruction.CtrlMotionModel): the
// simulated axes reach the target of each simple move at once.
using DriverLib;
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverCtrl.Instruction
{
    public class CtrlMotionModel
    {
        private const string Axis = "SimpleMove";

        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        /// <summary>Target and step of the simple moves.</summary>
        public float Position { get; set; }
        public float Distance { get; set; }

        public HxResult SimpleMoveAbsolute()
        {
            Axes.MoveTo(Axis, Position, 0, true);
            return HxResult.Passed();
        }

        public HxResult SimpleMove99999999()
        {
            Axes.MoveTo(Axis, 99999999f, 0, true);
            return HxResult.Passed();
        }

        public HxResult SimpleMoveRelative()
        {
            Axes.MoveTo(Axis, Axes.GetPosition(Axis) + Distance, 0, true);
            return HxResult.Passed();
        }
    }
}

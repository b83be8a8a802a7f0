// Stand-in for the robot driver's tip grab and place (DriverLib.Engine.GrabAndPlace): the
// simulated arm moves its gripper axis to the grab position and succeeds.
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    public class GrabAndPlace
    {
        private static readonly GrabAndPlace instance = new GrabAndPlace();

        public static GrabAndPlace GetInstance() => instance;

        public bool GrabTip(int armId, string calibrationName, int tipNo, float position, int mode)
        {
            AxesComp axes = ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;
            return axes.MoveTo("R" + armId, position, 100, true);
        }
    }
}

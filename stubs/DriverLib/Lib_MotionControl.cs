// Stand-in for the robot driver's motion library (Lib_MotionControl): homing the simulated axes
// ends at once.
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    public static class Lib_MotionControl
    {
        public static HxResult LIB_AXIS_HomeEx_WaitToComplete()
        {
            (ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp).GoHome();
            return HxResult.Passed();
        }
    }
}

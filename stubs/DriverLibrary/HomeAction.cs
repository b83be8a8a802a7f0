// Stand-in for the robot driver's calibration moves (DriverLibrary.HomeAction): the arm's
// simulated axes go to the point at once.
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLibrary
{
    public static class HomeAction
    {
        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic["AxesPositions"] as AxesComp;

        private static bool MoveArm(int armId, Point3D point)
        {
            AxisSet axisSet = Axes.GetAxisSet(armId);
            return Axes.MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y, axisSet.Z, axisSet.R }, new[] { point.X, point.Y, point.Z, point.R }, 100);
        }

        public static bool DevMoveToPitchCheck(string name, Point3D point, object first, object second, int armId, float pitchX, float pitchY, float offsetX, float offsetY)
        {
            return MoveArm(armId, point);
        }

        public static bool DevMoveToWorkbenchCalibrate(string name, Point3D point, int armId, int index, int mode, string labware, bool check, bool apply, float offsetX, float offsetY)
        {
            return MoveArm(armId, point);
        }
    }
}

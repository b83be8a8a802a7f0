// Stand-in for the robot driver's move provider (DriverLib.Engine.DriverProvider): moves an arm of
// the simulated machine to a taught point.
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    public static class DriverProvider
    {
        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        /// <summary>Moves the arm to a plate point; the pitches and plate size place no other axis.</summary>
        public static bool ElisaPlateMoveTo(string key, Point3D point, object columnOffsets, object rowOffsets, int armId, float columnPitch, float rowPitch, float plateWidth, float plateLength)
        {
            return MoveTo(key, point, armId, 1, 0, key, false, false, 0f, 0f);
        }

        /// <summary>Puts the arm's X, Y, Z and R at the point, shifted by the offsets.</summary>
        public static bool MoveTo(string key, Point3D point, int armId, int pointNo, int headIndex, string description, bool checkSafe, bool isReverse, float offsetX, float offsetY)
        {
            AxisSet set = Axes.GetAxisSet(armId);
            return Axes.MoveTo(set.X, point.X + offsetX, 100, true)
                && Axes.MoveTo(set.Y, point.Y + offsetY, 100, true)
                && Axes.MoveTo(set.Z, point.Z, 100, true)
                && Axes.MoveTo(set.R, point.R, 100, true);
        }
    }
}

// Stand-in for the maker's drive data access (DataRWDalDrive.DriverDal): reads an axis's values
// from its drive. The simulated axes hold their values already.
using DriverLibrary;

namespace DataRWDalDrive
{
    public static class DriverDal
    {
        public static void ActionAxesValue(HXAxis axis)
        {
        }
    }
}

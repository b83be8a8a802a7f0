// Stand-in for the maker's data access API: the device's software information, read from
// SoftwareInformation.json beside the program as DBAccessor reads it.
using DataRWDalDrive.Model;

namespace DataRWDalDrive.Api
{
    public static class SoftwareInformationApi
    {
        public static SoftwareInformation GetSoftwareInformation()
        {
            return (SoftwareInformation)DBAccessor.GetAvailableSoftwareInformation();
        }
    }
}

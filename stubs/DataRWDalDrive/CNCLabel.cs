// Stand-in for the maker's axis labels (DataRWDalDrive.CNCLabel): names the component registry is
// keyed by.
namespace DataRWDalDrive
{
    public enum CNCLabel
    {
        Axis1,
    }
}

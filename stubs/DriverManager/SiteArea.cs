// Stand-in for the robot driver's deck area (DriverManager): an area the arms work in, by its id.
namespace DriverManager
{
    public class SiteArea
    {
        public string eID { get; set; }
    }
}

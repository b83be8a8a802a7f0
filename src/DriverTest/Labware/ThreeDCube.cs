namespace DriverTest.Labware
{
    /// <summary>
    /// The type of PlateLabware's PlateCube property; no line reads a member of it, so it has none.
    /// </summary>
    public class ThreeDCube
    {
    }
}

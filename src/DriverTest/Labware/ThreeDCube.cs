namespace DriverTest.Labware
{
    /// <summary>
    /// The three-dimensional box a plate takes up on the deck, shown by PlateLabware.
    /// </summary>
    public class ThreeDCube
    {
    }
}

// Stand-in for the robot driver's motion card (the AxesComp's card): the simulated machine's
// pipetting head has eight tips.
namespace DriverManager
{
    public class AxisCard
    {
        public int TipNum { get; set; } = 8;
    }
}

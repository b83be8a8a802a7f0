// Stand-in for the robot driver's axis lookup by name (DriverManager): one axis of a component.
using DriverLibrary;

namespace DriverManager
{
    public class AxisByName
    {
        private readonly AxesComp component;

        public AxisByName(AxesComp component)
        {
            this.component = component;
        }

        public HXAxis this[string name] => component.AxisSafeFind(name);
    }
}

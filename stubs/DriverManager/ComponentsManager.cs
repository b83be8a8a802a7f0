// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary): holds one
// simulated component under every key the screens ask for.
using System.Collections.Generic;
using DriverManager.GVL;

namespace DriverManager.DriverLibrary
{
}

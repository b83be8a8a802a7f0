/*
 * Holds the single name value edited in the property grid for the existence-status query.
 */
using System.Runtime.CompilerServices;

namespace DriverTest.UIView.TestControl
{
    public class GetExistStatusParam
    {
        public GetExistStatusParam()
        { 
            name = string.Empty;
        }
        public string name { get; set; }
    }
}

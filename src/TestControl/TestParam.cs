/*
 * Plain settable data holder pairing a name and Id with float values in Channels and AxisZ.
 */
using DriverManager;
using System.Collections.Generic;

namespace DriverTest.UIView.TestControl
{
    public class TestParam
    {
        public string Name { get; set; }
       
        /// <summary>
        /// Starts null, as nothing here creates the list or array.
        /// </summary>
        public List<float> Channels { get; set; }

        public float[] AxisZ { get; set; }
     
        public string Id { get; set; }

    }
}

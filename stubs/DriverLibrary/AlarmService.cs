// Stand-in for the robot driver's alarm list (DriverLibrary): the module errors raised so far;
// the simulated machine raises none.
using System;
using System.Collections.Generic;

namespace DriverLibrary
{
    public class AlarmService
    {
        private readonly List<AlarmRecord> errors = new List<AlarmRecord>();

        public bool HasModuleError => errors.Count > 0;

        public List<AlarmRecord> GetErrors() => new List<AlarmRecord>(errors);
    }

    public class AlarmRecord
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }
}

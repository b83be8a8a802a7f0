namespace DriverTest.LabwareManage
{
    using System.Collections.Generic;
    using DriverLib.Engine;

    /// <summary>
    /// The labware the machine offers: a heading entry, then one plate per plate position.
    /// </summary>
    public class LabwareService
    {
        private static readonly LabwareService instance = new LabwareService();

        public static LabwareService GetInstance()
        {
            return instance;
        }

        public IEnumerable<string> GetLabwareTypes()
        {
            yield return "Labware";
            for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
            {
                yield return string.Format("Plate{0}", i);
            }
        }
    }
}

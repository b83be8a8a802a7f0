namespace DriverTest.Common
{
    /// <summary>Offsets of the hand-over between the hands at the dispensing station.</summary>
    public static class RvOffsetHandsOfDispensingStation
    {
        /// <summary>The Z height of the hand-over.</summary>
        public static double handOver_Z { get; set; }
    }
}

namespace DriverTest.UIView
{
    public static class UIHelpers
    {
        /// <summary>The component registry key of the axes the test controls use.</summary>
        public static readonly string UseAxesKey = DriverLib.HXConstant.Component_Axes;
    }
}

/*
 * Plain data record holding an integer id, an icon URL and a method name.
 */
namespace DriverTest.Labware
{
    /// <summary>
    /// 流程方法类。
    /// </summary>
    public class MethodIco
    {
        public int Id { get; set; }
        public string IcoUrl { get; set; }
        public string MethodName { get; set; }
    }
}

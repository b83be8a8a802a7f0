/*
 * Declares message box button sets and the EnBoard values.
 */
namespace DriverTest.UIView
{
    //设置EnumType的数据类型
    public enum EMessageBoxButton_HX
    {
        OK,
        OKCancel,
        YesNo,
        /// <summary>
        /// Shares YesNo's value, so a switch cannot tell the two apart.
        /// </summary>
        AskYesNo = YesNo,
    }

    public enum EnBoard
    {
        Tip,
        Aspirate,
        Dispense,
    }
}

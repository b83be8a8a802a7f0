namespace DriverTest.Utilss
{
    using DriverTest.UIView;

    /// <summary>
    /// Error messages, shown from any thread.
    /// </summary>
    public static class AlertHandy
    {
        public static void ShowMessageError(string message)
        {
            MessageBox_HX.ShowDialog(message, "错误");
        }
    }
}

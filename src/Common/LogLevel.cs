namespace DriverTest.UIView.Common
{
    /// <summary>
    /// The kind of a message in the prompt list: a prompt, a command sent, a system message or
    /// anything else.
    /// </summary>
    public enum LogLevel
    {
        Infoprompt,
        Other,
        System,
        Command,
    }
}

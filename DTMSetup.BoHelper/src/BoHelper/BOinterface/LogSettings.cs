namespace DTMSetup.BoHelper.BOinterface
{
    /// <summary>
    /// Format of the log entries; Text writes none.
    /// </summary>
    public enum LogFormat
    {
        MsiFormat,
        BaFormat,
        Text
    }

    /// <summary>
    /// A level logs its own entries and those of all lower levels.
    /// </summary>
    public enum LogLevel
    {
        Fatal,
        Error,
        Warn,
        Info,
        Debug
    }
}

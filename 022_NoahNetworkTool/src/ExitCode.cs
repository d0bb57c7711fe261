namespace NoahNetworkTool
{
    /// <summary>
    /// Process exit status; values are fixed so calling scripts can branch on them.
    /// </summary>
    enum ExitCode
    {
        Ok = 0,
        PingError = 1,
        NoahError = 2,
        OptionError = 3,
        InternalError = 4,
        // The names MainClass uses for these codes.
        PingFailed = PingError,
        ConnectFailed = NoahError,
        AlreadyConnected = NoahError,
        ConfigurationFileNotPresent = InternalError
    }
}

namespace NoahNetworkTool
{
    /// <summary>The steps of the network performance test, in the order they run.</summary>
    public enum NetTestStepNumber
    {
        Run,
        Ping,
        Done
    }
}

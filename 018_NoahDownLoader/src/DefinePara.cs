namespace NoahDownLoader
{
    /// <summary>
    /// Values the service shows about itself.
    /// </summary>
    public static class DefinePara
    {
        public static readonly string ProductVersion = typeof(DefinePara).Assembly.GetName().Version.ToString();
    }
}

namespace NoahInternetUpdatePlugin
{
    /// <summary>
    /// A row of the update grid: a program with a newer build, and whether it is downloaded and selected.
    /// </summary>
    public class InternetUpdatable
    {
        public string PrgName { get; set; }

        public string Build { get; set; }

        public bool IsDownloaded { get; set; }

        public bool Selected { get; set; }
    }
}

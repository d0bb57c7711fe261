namespace AudiogramModule
{
    using System.Windows;

    /// <summary>
    /// The module's WPF application; Program.Main runs it with the main window.
    /// </summary>
    public class App : Application
    {
    }
}

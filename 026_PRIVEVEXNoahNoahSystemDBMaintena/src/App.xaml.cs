using System.Windows;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
  }
}

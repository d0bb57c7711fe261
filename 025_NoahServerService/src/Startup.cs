namespace NoahServerService {
  /// <summary>
  /// OWIN startup class; Configuration currently registers no middleware or routes.
  /// </summary>
  public class Startup {
    public void Configuration(Owin.IAppBuilder appBuilder) {
    }
  }
}

namespace NoahServerService {
  using System.Web.Http;
  using Owin;

  /// <summary>
  /// OWIN startup class; Configuration serves Web API with attribute routes and the default
  /// api/{controller}/{id} route.
  /// </summary>
  public class Startup {
    public void Configuration(Owin.IAppBuilder appBuilder) {
      var config = new HttpConfiguration();
      config.MapHttpAttributeRoutes();
      config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
      appBuilder.UseWebApi(config);
    }
  }
}

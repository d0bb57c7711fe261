// Stand-in for System.Web.Http.Owin (Web API on OWIN; not served by the package registry here): UseWebApi hands
// the Web API server of the given configuration to the app builder.
namespace Owin {
    using System.Web.Http;

    public static class WebApiAppBuilderExtensions {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration) {
            return builder.Use(new HttpServer(configuration));
        }
    }
}

// Stand-in for Owin (the OWIN app builder interface; not served by the package registry here). In this stand-in
// a middleware is an HttpMessageHandler that answers every request.
namespace Owin {
    public interface IAppBuilder {
        IAppBuilder Use(object middleware, params object[] args);
    }
}

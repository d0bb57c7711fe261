// Stand-in for Microsoft.Owin.Hosting (OWIN self-hosting; not served by the package registry here): Start builds
// the app through the startup class's Configuration and serves it on the given base address with
// System.Net.HttpListener until the returned handle is disposed.
namespace Microsoft.Owin.Hosting {
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Owin;

    public static class WebApp {
        public static IDisposable Start<TStartup>(string url) {
            var builder = new AppBuilder();
            var startup = Activator.CreateInstance<TStartup>();
            typeof(TStartup).GetMethod("Configuration").Invoke(startup, new object[] { builder });
            return new ListenerServer(url, builder.Handler);
        }

        private class AppBuilder : IAppBuilder {
            internal HttpMessageHandler Handler;

            /// <summary>
            /// Keeps only the last middleware, requires it to be an HttpMessageHandler and ignores
            /// args; the OWIN AppBuilder instead chains every Use call into one pipeline and also
            /// accepts other middleware forms.
            /// </summary>
            public IAppBuilder Use(object middleware, params object[] args) {
                Handler = (HttpMessageHandler)middleware;
                return this;
            }
        }

        private class ListenerServer : IDisposable {
            private readonly HttpListener listener = new HttpListener();
            private readonly HttpMessageInvoker invoker;
            private readonly Task listening;

            internal ListenerServer(string url, HttpMessageHandler handler) {
                invoker = new HttpMessageInvoker(handler);
                listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
                listener.Start();
                listening = Task.Run(Listen);
            }

            private async Task Listen() {
                while (listener.IsListening) {
                    HttpListenerContext context;
                    try {
                        context = await listener.GetContextAsync();
                    } catch (Exception) {
                        return; // the listener was stopped
                    }
                    var ignored = Task.Run(() => Answer(context));
                }
            }

            private async Task Answer(HttpListenerContext context) {
                try {
                    var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
                    if (context.Request.HasEntityBody) {
                        var body = new MemoryStream();
                        await context.Request.InputStream.CopyToAsync(body);
                        request.Content = new ByteArrayContent(body.ToArray());
                        if (context.Request.ContentType != null) {
                            request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                        }
                    }
                    foreach (string name in context.Request.Headers) {
                        request.Headers.TryAddWithoutValidation(name, context.Request.Headers[name]);
                    }
                    using (var response = await invoker.SendAsync(request, CancellationToken.None)) {
                        context.Response.StatusCode = (int)response.StatusCode;
                        if (response.Content != null) {
                            context.Response.ContentType = response.Content.Headers.ContentType?.ToString();
                            var bytes = await response.Content.ReadAsByteArrayAsync();
                            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                        }
                    }
                } catch (Exception) {
                    context.Response.StatusCode = 500;
                } finally {
                    context.Response.Close();
                }
            }

            public void Dispose() {
                listener.Stop();
                listener.Close();
                listening.Wait();
                invoker.Dispose();
            }
        }
    }
}

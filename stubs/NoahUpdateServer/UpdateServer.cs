// Stand-in for the update server on the internet that the download service (018) asks for new versions (outside).
// It serves the builds kept in a folder laid out as <folder>/<product name>/<build number>/<files>: the version
// data as the SOAP answer to the GetNoahVersions call of the downloader's ServiceReference2 client (basic HTTP
// binding), and the files over plain HTTP. It listens on the address it is given only (127.0.0.1 by default).
// Start: NoahUpdateServer.exe <folder> [base address, default http://127.0.0.1:8731/]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Threading;

namespace NoahUpdateServer
{
    [DataContract(Name = "NoahVersionData", Namespace = "http://privevex.org")]
    public class NoahVersionData
    {
        [DataMember] public string BuildNumber { get; set; }
        [DataMember] public string[] Components { get; set; }
        [DataMember] public string FileName { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string RemoteUrl { get; set; }
    }

    public class UpdateServer
    {
        public const string ServicePath = "NoahUpdateService";
        public const string FilesPath = "NoahUpdateFiles/";

        private readonly string folder;
        private readonly string baseAddress;
        private HttpListener listener;

        public UpdateServer(string folder, string baseAddress)
        {
            this.folder = Path.GetFullPath(folder);
            this.baseAddress = baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/";
        }

        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("NoahUpdateServer <folder> [base address]");
                return;
            }
            var server = new UpdateServer(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8731/");
            server.Start();
            Console.WriteLine("Serving {0} at {1}{2} (files at {1}{3})", server.folder, server.baseAddress, ServicePath, FilesPath);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(baseAddress + ServicePath + "/");
            listener.Prefixes.Add(baseAddress + FilesPath);
            listener.Start();
            listener.BeginGetContext(Serve, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        public NoahVersionData[] GetNoahVersions()
        {
            var versions = new List<NoahVersionData>();
            foreach (var product in Directory.GetDirectories(folder))
            {
                foreach (var build in Directory.GetDirectories(product))
                {
                    var names = Directory.GetFiles(build).Select(Path.GetFileName).ToArray();
                    if (names.Length == 0)
                        continue;
                    var fileName = names.FirstOrDefault(n => n.Equals("setup.exe", StringComparison.OrdinalIgnoreCase)) ?? names[0];
                    var productName = Path.GetFileName(product);
                    var buildNumber = Path.GetFileName(build);
                    versions.Add(new NoahVersionData
                    {
                        ProductName = productName,
                        BuildNumber = buildNumber,
                        FileName = fileName,
                        Components = names,
                        RemoteUrl = baseAddress + FilesPath + Uri.EscapeDataString(productName) + "/" + Uri.EscapeDataString(buildNumber) + "/" + Uri.EscapeDataString(fileName)
                    });
                }
            }
            return versions.ToArray();
        }

        private void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Serve, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (var response = context.Response)
            {
                var path = context.Request.Url.AbsolutePath;
                var filesPath = new Uri(baseAddress + FilesPath).AbsolutePath;
                if (path.StartsWith(filesPath))
                    ServeFile(Uri.UnescapeDataString(path.Substring(filesPath.Length)), response);
                else if ((context.Request.Headers["SOAPAction"] ?? "").Contains("GetNoahVersions"))
                    AnswerGetNoahVersions(response);
                else
                    response.StatusCode = 404;
            }
        }

        private void AnswerGetNoahVersions(HttpListenerResponse response)
        {
            const string ns = "http://privevex.org";
            var body = new StringBuilder();
            using (var writer = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("s", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("s", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("GetNoahVersionsResponse", ns);
                new DataContractSerializer(typeof(NoahVersionData[]), "GetNoahVersionsResult", ns).WriteObject(writer, GetNoahVersions());
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            var bytes = Encoding.UTF8.GetBytes(body.ToString());
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private void ServeFile(string relative, HttpListenerResponse response)
        {
            var path = Path.Combine(new[] { folder }.Concat(relative.Split('/')).ToArray());
            if (!File.Exists(path))
            {
                response.StatusCode = 404;
                return;
            }
            using (var input = File.OpenRead(path))
            {
                response.ContentLength64 = input.Length;
                input.CopyTo(response.OutputStream);
            }
        }
    }
}

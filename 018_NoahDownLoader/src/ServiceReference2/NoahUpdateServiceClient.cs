/*
 * Declares the update server's WCF contract, whose one operation lists the builds it holds, and a
 * client that calls it over BasicHttpBinding at the address it is given; NoahDownloadRemoteObj
 * makes one such client per request.
 */
namespace NoahDownLoader.ServiceReference2
{
    using System.ServiceModel;

    /// <summary>
    /// The update server's service: the builds it holds.
    /// </summary>
    [ServiceContract(Name = "INoahUpdateService", Namespace = "http://privevex.org")]
    public interface INoahUpdateService
    {
        [OperationContract]
        NoahVersionData[] GetNoahVersions();
    }

    public class NoahUpdateServiceClient : ClientBase<INoahUpdateService>, INoahUpdateService
    {
        public NoahUpdateServiceClient(string remoteAddress)
            : base(new BasicHttpBinding(), new EndpointAddress(remoteAddress))
        {
        }

        public NoahVersionData[] GetNoahVersions()
        {
            return Channel.GetNoahVersions();
        }
    }
}

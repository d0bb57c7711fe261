// Stand-in for the server proxy assembly (NoahServerProxy) that 016 implements: only the two interfaces it names.
// The proxy itself belongs to the server, which is outside.
namespace NoahServerProxy
{
    public interface INoahServerProxy
    {
    }

    public interface ICloudRestClientShimCreator
    {
        INoahServerProxy GetNoahCloudRestClientShim();
    }
}

// Namespaces the files name in their usings whose types this program no longer uses.
namespace AntDownLoader.DesignerImages.RealVersion { }

namespace SYSBaseCfg { }

namespace RemotingTwoWay.ServerApp { }

namespace RemotingTwoWay.ClientApp { }

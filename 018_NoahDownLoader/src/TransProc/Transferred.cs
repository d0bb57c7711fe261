using System.Security.Cryptography;
using System.Management;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.ServiceModel.Description;


using AntDownLoader;
using System.Net.BITS;
using AntDownLoader.DesignerImages;
using RealVersion = AntDownLoader.DesignerImages.RealVersion;
using System.Windows.Forms;

using SYSBaseCfg;


namespace NoahDownLoader.TransProc
{
    using System.Runtime.CompilerServices;
}

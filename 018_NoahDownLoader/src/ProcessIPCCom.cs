using System;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Collections;
using System.Runtime.Serialization.Formatters;


namespace NoahDownLoader
{
    // 服务端 文件客户端可以通过 管道通信 访问本进程 
    // 因为服务框架模块已经占用了 共享 第二功能 客车村P2P传输
    public class ProcessIPCCom
    {
        /// <summary>
        /// Holds the IPC channel that local clients use to reach this process.
        /// </summary>
        private IpcChannel ipcCh;

        // An AdvApi function to lookup an account given a SID
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "LookupAccountSid",
         CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern bool LookupAccountSid(
         [System.Runtime.InteropServices.In]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      string systemName,    // name of system
         IntPtr sid,   // SID to lookup
         [System.Runtime.InteropServices.Out]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      System.Text.StringBuilder name,    // buffer to receive username
         ref int cbName,   // size of name buffer
         System.Text.StringBuilder referencedDomainName,   // domain name
         ref int cbReferencedDomainName,  // size of domain name buffer
         out int use   // SID type
         );

        // An AdvApi function to retrieve a SID from a systemname & account name
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "LookupAccountName",
         CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool LookupAccountName(
         [System.Runtime.InteropServices.In]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      string systemName,    // name of system
         [System.Runtime.InteropServices.In]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      string accountName,   // account name
         IntPtr sid,   // SID
         ref int cbSid,   // size of SID
         System.Text.StringBuilder referencedDomainName,   // domain name
         ref int cbReferencedDomainName,  // size of domain name
         out int use   // SID type
         );

        // An AdvApi function to convert a binary SID to its string representation
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "ConvertSidToStringSid",
         CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool ConvertSidToStringSid(IntPtr sid,
         [System.Runtime.InteropServices.In]
      [System.Runtime.InteropServices.Out]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      ref string pStringSid // SID as string
         );

        // An AdvApi function to create a binary SID from its string representation
        [System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "ConvertStringSidToSid",
         CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool ConvertStringSidToSid(
         [System.Runtime.InteropServices.In]
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      string pStringSid,    // SID as string
         ref IntPtr sid    // binary SID
         );


        /// <summary>
        /// The P/Invoke declarations above resolve account names and SIDs in both directions.
        /// CharSet.Auto picks the Unicode entry points on Windows NT-based systems.
        /// </summary>
        public ProcessIPCCom()
        {
            // The plug-in hands its callback object in as a parameter, which needs the full filter level.
            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            serverProv.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary props = new Hashtable();
            props["name"] = PortName;
            props["portName"] = PortName;
            // Lets the plug-in, run by a user, reach the service run as LocalSystem (Windows access rights).
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                props["authorizedGroup"] = GetEveryoneSIDName();
            ipcCh = new IpcChannel(props, new BinaryClientFormatterSinkProvider(), serverProv);
            ChannelServices.RegisterChannel(ipcCh, false);
        }

        /// <summary>
        /// The IPC port the plug-in calls: ipc://IPChannelInternetUpdate/...
        /// </summary>
        public const string PortName = "IPChannelInternetUpdate";

        public void Close()
        {
            ChannelServices.UnregisterChannel(ipcCh);
        }


        /// <summary>
        /// GetSIDName:得到没有翻译过的sid的名字，如果包含所有者是SID则得到该sidd的真实名称
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        
        public static string GetSIDName(string sid)
        {
            IntPtr sidPtr = IntPtr.Zero;
            if (!ConvertStringSidToSid(sid, ref sidPtr))
                return null;
            try
            {
                StringBuilder name = new StringBuilder(256);
                StringBuilder domain = new StringBuilder(256);
                int cbName = name.Capacity;
                int cbDomain = domain.Capacity;
                int use;
                return LookupAccountSid(null, sidPtr, name, ref cbName, domain, ref cbDomain, out use) ? name.ToString() : null;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(sidPtr);
            }
        }

        /// <summary>
        /// GetEveryoneSIDName: 从安全角度标识系统授权用户可以使用以检索本地化添加的名字
        /// </summary>
        /// <returns></returns>
        public static string GetEveryoneSIDName()
        {
            // S-1-1-0 is the well-known SID of "Everyone".
            return GetSIDName("S-1-1-0");
        }

    }
}

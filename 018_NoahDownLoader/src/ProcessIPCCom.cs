using System;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;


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

        }


        /// <summary>
        /// GetSIDName:得到没有翻译过的sid的名字，如果包含所有者是SID则得到该sidd的真实名称
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        
        public static string GetSIDName(string sid)
        {
            // Returns null in every case, so callers must handle a missing name.
            return null;

        }

        /// <summary>
        /// GetEveryoneSIDName: 从安全角度标识系统授权用户可以使用以检索本地化添加的名字
        /// </summary>
        /// <returns></returns>
        public static string GetEveryoneSIDName()
        {
            // Returns null in every case. A caller building an ACL from it gets no account name.
            return null;
          
        }

    }
}

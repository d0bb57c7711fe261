/*
 * Installs the executable as an automatically starting Windows service that runs as LocalSystem
 * and depends on LanmanWorkstation. The framework runs the child installers first and then
 * NoahDownLoadServiceInstaller_AfterInstall. That handler uses the Service Control Manager API to
 * set the process type, a description carrying the product version, and three restart-on-failure
 * actions. Each failure is logged and rethrown. A finally block then releases the unmanaged
 * buffer, the service handle, the database lock and the manager handle in reverse order of
 * acquisition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using static log4net.l;

namespace NoahDownLoader
{
    /// <summary>
    /// 作为 Windows 服务运行
    /// </summary>
    [RunInstaller(true)]
    public class NoahDownLoadServiceInstaller : Installer
    {
        public System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;  // 服务进程安装
        public System.ServiceProcess.ServiceInstaller serviceInstaller1;   // 服务安装
        /// <summary>
        /// The process and service installers that the constructor actually configures and adds to
        /// Installers.
        /// </summary>
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        /// <summary>
        /// Public Constructor for WindowsServiceInstaller.   
        /// </summary>
        public NoahDownLoadServiceInstaller()
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            //# Service Account Information
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            // LocalSystem needs no credentials, so both the user name and the password stay null.
            serviceProcessInstaller.Username = null;
            serviceProcessInstaller.Password = null;

            //# Service Information
            serviceInstaller.DisplayName = "客车村传输服务";  // 显示在services名称
            // Must stay identical to the literal passed to OpenServiceA in the after-install
            // handler, otherwise that lookup fails and the install reports an error.
            serviceInstaller.ServiceName = "Noah 4 Update service";   // 显示在services信息
            // 启动类型
            // 服务自动启动        
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            // 服务安装后 注册一个回调

            serviceInstaller.AfterInstall += new InstallEventHandler(this.serviceInstaller1_AfterInstall);

            //# 依赖于 LanmanWorkstation 服务


            serviceInstaller.ServicesDependedOn = new string[] { "LanmanWorkstation" };
            // Adding both installers to the collection makes them run inside this installer's
            // Install, before this installer's own AfterInstall fires, so the service already
            // exists when the handler opens it.
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
			this.serviceProcessInstaller,
			this.serviceInstaller});

            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.NoahDownLoadServiceInstaller_AfterInstall);
            // Logs when the installer is constructed, not when the configuration changes are
            // actually applied.
            if (log.IsDebugEnabled) log.DebugFormat("变更Service启动模式、服务失败启动、服务恢复模式等属性", new object[] { });

        }

        /// <summary>
        /// Runs after the service is registered and adjusts settings that ServiceInstaller does not
        /// expose: process type, description and recovery actions.
        /// </summary>
        private void NoahDownLoadServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {

            // Zero means "not obtained"; the finally block releases only the handles that became
            // positive, or nonzero for the manager.
            int iSCManager = 0;
            int iSVC = 0;

            int iLockDatabase = 0;

            bool iResult = false;

            /// 服务描述结构体
            modAPI.SERVICE_DESCRIPTION SD;
            /// 服务恢复结构体
            modAPI.SERVICE_FAILURE_ACTIONS SFA; ;

            // Three entries; their count sets cActions and the size of the unmanaged buffer.
            modAPI.SC_ACTION[] SCA = new modAPI.SC_ACTION[3];
            IntPtr ptrSAA;
            // Stays zero unless the allocation is reached; FreeHGlobal on a zero pointer does
            // nothing, so the finally block can always call it.
            ptrSAA = new IntPtr();

            try
            {
                /// 获取服务器服务管理器的句柄；
                iSCManager = modAPI.OpenSCManagerA(null, null, modAPI.ServiceControlManagerType.SC_MANAGER_ALL_ACCESS);
                // The handles come back as ints, and any value below 1 is treated as failure.
                if (iSCManager < 1)
                {
                    log.ErrorFormat("OpenSCManagerA函数返回了非正常返回内容: {0} 。", new object[] { iSCManager.ToString() });

                    throw new System.Exception("获取服务访问权限 OpenSCManagerA 操作失败。\t" + "\n请检查是否具有访问系统服务的相关权限。");
                }

                // # 锁定数据库，防止更改时对数据的检查发生冲突
                /// 获取修改数据库的操作权限
                iLockDatabase = modAPI.LockServiceDatabase(iSCManager);
                // The lock handle must be kept, because UnlockServiceDatabase in the finally block
                // takes it rather than the manager handle.
                if (iLockDatabase < 1)
                {
                    log.ErrorFormat("LockServiceDatabase函数返回了非正常返回内容: {0} 。", new object[] { iLockDatabase.ToString() });
                    throw new System.Exception("锁定数据库 LockServiceDatabase 操作失败。");
                }


                iSVC = modAPI.OpenServiceA(iSCManager, "Noah 4 Update service", modAPI.ACCESS_TYPE.SERVICE_ALL_ACCESS);
                if (iSVC < 1)
                {
                    log.ErrorFormat("OpenServiceA函数返回了非正常返回内容: {0} 。", new object[] { iSVC.ToString() });
                    throw new System.Exception("打开服务 OpenServiceA 操作失败。\t" + "\n请检查服务名称是否正确。");
                }


                // For start type and error control, -1 is SERVICE_NO_CHANGE, so the start mode
                // remains the Automatic value set through StartType. The null strings likewise
                // leave path, group, dependencies and account unchanged.
                iResult = modAPI.ChangeServiceConfigA(iSVC, modAPI.ServiceType.SERVICE_WIN32_OWN_PROCESS | modAPI.ServiceType.SERVICE_INTERACTIVE_PROCESS, -1, -1, null, null, 0, null, null, null, null);

                if (!iResult)
                {
                    log.ErrorFormat("ChangeServiceConfigA函数返回了非正常返回内容: {0} 。", new object[] { iResult.ToString() });
                    throw new System.Exception("设定服务程序启动类型：自动启动，允许与桌面交互，失败。");

                }

                // 设定服务描述信息
                SD.lpDescription = "客车村传输服务 V" + DefinePara.ProductVersion;
                // Passing SERVICE_CONFIG_DESCRIPTION with the description struct by ref replaces
                // the text shown in the services list.
                iResult = modAPI.ChangeServiceConfig2A(iSVC, modAPI.InfoLevel.SERVICE_CONFIG_DESCRIPTION, ref SD);
                if (!iResult)
                {
                    log.ErrorFormat("ChangeServiceConfig2A函数返回了非正常返回内容: {0} 。", new object[] { iResult.ToString() });

                    throw new System.Exception("设定服务信息：服务描述，失败。");
                }


                // 构造恢复选项结构体 SFA
                SFA.dwResetPeriod = 600; // 10分钟重置一次
                // A null reboot message and a null command leave those recovery options unset;
                // only the actions array matters.
                SFA.lpRebootMsg = null;        // 重新启动服务或重新启动计算机没有执行操作
                SFA.lpCommand = null;        // 要执行的命令行	null


                // The failure count resets after 600 seconds without a failure. Within that
                // window, the first, second and third failures each restart the service after the
                // delay.
                SFA.cActions = SCA.Length;
                // The delay is in milliseconds: 20000 ms is a 20-second wait before the restart.
                SCA[0].Delay = 20000;                // 数组中的第一个操作在20秒后启动
                SCA[0].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;  // 重新启动服务
                // 数组中的第二个操作在20秒后启动
                SCA[1].Delay = 20000;
                SCA[1].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;

                SCA[2].Delay = 20000;
                SCA[2].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;

                // 分配非托管缓冲区
                ptrSAA = Marshal.AllocHGlobal(Marshal.SizeOf(default(modAPI.SC_ACTION)) * 3);
                // 将数据复制到分配的缓存区
                modAPI.CopyMemory(ptrSAA, SCA, Marshal.SizeOf(default(modAPI.SC_ACTION)) * 3);
                // 初始化可选 操作数组
                SFA.lpsaActions = ptrSAA.ToInt32();
                // The struct holds only the buffer's address, so the buffer must remain allocated
                // until this call returns; it is freed in the finally block.
                iResult = modAPI.ChangeServiceConfig2A(iSVC, modAPI.InfoLevel.SERVICE_CONFIG_FAILURE_ACTIONS, ref SFA);
                if (!iResult)
                {
                    log.ErrorFormat("ChangeServiceConfig2A函数返回了非正常返回内容: {0} 。", new object[] { iResult.ToString() });

                    throw new System.Exception("设定服务恢复选项，失败。");
                }



            }
            catch (System.Exception err)
            {
                // The full exception, including its stack, is logged here, because the exception
                // rethrown below carries only the message.
                log.ErrorFormat("NoahDownLoadServiceInstaller_AfterInstall 异常: \n {0} 。", new object[] { err });
                throw new System.Exception(err.Message);
            }
            finally
            {
                // Freed after the call that reads it, whether configuration succeeded or failed.
                Marshal.FreeHGlobal(ptrSAA);

                // Handles are released in the reverse order of opening: service, database lock,
                // then manager.
                if (iSVC > 0)
                {
                    modAPI.CloseServiceHandle(iSVC);
                }

                if (iLockDatabase > 0)
                {
                    modAPI.UnlockServiceDatabase(iLockDatabase);
                }

                if (iSCManager != 0)
                {
                    modAPI.CloseServiceHandle(iSCManager);
                }
            }


        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {

        }

        // 安装后的操作
        private void serviceInstaller1_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {

        }

        /// <summary>
        /// 服务安装后 回调函数
        /// 通过 WMI 启动已安装的服务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serviceInstaller1_Committed(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            // 服务启动后 需要启动服务
            // error 1053: The service did not respond to the start or control request in a timely fashion.

            ConnectionOptions mConnOption = new System.Management.ConnectionOptions();
            // Impersonation runs the WMI calls under the caller's identity.
            mConnOption.Impersonation = System.Management.ImpersonationLevel.Impersonate;
            // Connects to the root\cimv2 namespace on the local machine, where Win32_Service
            // lives.
            ManagementScope mManagementScope = new System.Management.ManagementScope(@"root\cimv2", mConnOption);
            mManagementScope.Connect();

            ///在指定服务上创建已绑定的 ManagementObject
            ManagementObject mManagementObject = new System.Management.ManagementObject("Win32_Service.Name='" + serviceInstaller.ServiceName+"'");

            ///获取指定对象类型的方法所需的输入参数，
            System.Management.ManagementBaseObject mObject = mManagementObject.GetMethodParameters("StartService");
            mObject["DesiredAccess"] = true;
            // Asks WMI to start the service named by ServiceName, using the parameter object
            // obtained above.
            mManagementObject.InvokeMethod("StartService", mObject, null);




        }

        #endregion
    }

}

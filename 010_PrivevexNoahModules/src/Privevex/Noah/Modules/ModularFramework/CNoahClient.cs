/*
 * Wraps one NOAH client connection for a module: Initialize records the module ID, builds the
 * event and callback handlers, and calls Connect unless already connected, and Disconnect, Close
 * and Dispose end the session. The connection opens through NoahClientConnect, which returns the
 * INoahClient and fills the instance ID. Incoming NCAL events arrive on NcEventHandler.OnNCEvent
 * and go to the application delegate. That delegate, the instance ID used by Disconnect and the
 * EditOldActions lookup all come from the client returned by ModuleContext.GetClient(), not from
 * the instance running the code. Properties and EditOldActions are read lazily and cached in
 * fields that Connect and Close reset.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Timers;

using log4net;

using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules;

namespace Privevex.Noah.Modules.ModularFramework
{
	/// <summary>
	/// Initialize must run before EditOldActions is read, because the getter throws while client_
	/// is null; Disconnect needs conn_, which only Connect sets.
	/// </summary>
	internal class CNoahClient : IDisposable
	{
		#region static member

        /// <summary>
        /// lock for monitoring (NCAL callback)
        /// </summary>
        private static readonly object actionLock_ = new object();

        /// <summary>
        /// lock for transaction (API)
        /// </summary>
        private static readonly object transactionLock_ = new object();

        private static readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

		#region private member variable

        /// <summary>
        /// NOAH Client API member variable
        /// </summary>
        private IMSCallBack imscb_ = null;
        /// <summary>
        /// Created in Initialize; Connect hands its OnNCEvent method to the NOAH connection as the
        /// NCAL event delegate.
        /// </summary>
        private NcEventHandler ncevhdlr_ = null;
        private NoahClientConnect conn_ = null;

        /// <summary>
        /// is Connected
        /// 接続済み=true
        /// </summary>
        private bool isConnected_ = false;
        /// <summary>
        /// Filled only by the out argument of conn_.Connect; it stays 0 until a connection
        /// succeeds.
        /// </summary>
        private int InstanceId_;

        /// <summary>
        /// handler for NCAL callback to the application
        /// </summary>
        internal NcEventHandlerDelegate ncHandler_;

        /// <summary>
		/// Noah environment properties
		/// </summary>
		private Privevex.Noah.Modules.NoahProperties moduleProp_ = null;

        /// <summary>
        /// Edit old actions setting (read from the global client settings).
        /// </summary>
        private bool? editOldActions_;

        #endregion
        // private member variable

        #region public member property

        /// <summary>
        /// NOAH Client API member property
        /// </summary>
        internal INoahClient client_ { get; private set; }

        /// <summary>
        /// Module ID 
        /// </summary>
        internal int ModuleId { get; set; }

        /// <summary>
        /// Initialized and connected
        /// </summary>
        internal bool IsInitialized { get; private set; }

        /// <summary>
		/// Gets or sets the edit old actions setting.
		/// </summary>
		internal bool EditOldActions
        {
            get
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    // Once a value is cached, whether by the setter or an earlier successful
                    // lookup, the global client settings are not queried again.
                    if (editOldActions_.HasValue)
                    {
                        return editOldActions_.Value;
                    }

                    // The cached value is checked first, so a value assigned through the setter
                    // can be read even before connecting.
                    if (client_ == null)
                    {
                        throw new InvalidOperationException("NOAH client is not connected.");
                    }

                    // The setting is looked up under the instance ID of the ModuleContext client,
                    // not this object's InstanceId.
                    object setting = ((IClientCore)client_).GetGlobalClientSettings(ModuleContext.GetClient().InstanceId, "EditOldActions");
                    if (setting != null)
                    {
                        editOldActions_ = new bool?((bool)setting);
                    }

                    // When the setting is missing, true is returned and nothing is cached, so the
                    // next read queries the settings again. For example, a stored false is cached
                    // and returned on every later call, while an absent setting gives true and is
                    // looked up each time.
                    return editOldActions_.HasValue ? editOldActions_.Value : true;
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }
            set 
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    // Once set, this value overrides the global setting until Connect or Close
                    // builds a fresh lookup; nothing here clears the cache.
                    editOldActions_ = new bool?(value);
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
		/// Gets the value property class for NOAH Options
		/// </summary>
		internal Privevex.Noah.Modules.NoahProperties Properties
        {
            get
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    // Built on first read from Common.GetNoahProperties(). Connect and Close set
                    // the field to null, so the next read after reconnecting rebuilds it.
                    if (moduleProp_ == null)
                    {
                        moduleProp_ = new Privevex.Noah.Modules.NoahProperties((Privevex.Noah.ClientIF.NoahProperties)Common.GetNoahProperties());
                    }
                    return moduleProp_;
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }
            set
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    moduleProp_ = value;
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        internal int InstanceId
        {
            get { return InstanceId_; }
        }

        /// <summary>
        /// lock handler for monitoring(NCAL Callback)
        /// </summary>
        internal object ActionLock
        {
            get { return actionLock_; }
        }

        /// <summary>
        /// lock handler for transaction(API)
        /// </summary>
        internal object TransactionLock
        {
            get { return transactionLock_; }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// 切断
        /// </summary>
        private void Close()
        {
            try
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    // Both cached references are dropped before disconnecting, so later reads of
                    // EditOldActions throw and Properties is rebuilt.
                    if (client_ != null)
                    {
                        moduleProp_ = null;
                        client_ = null;
                    }
                    // Disconnect is called whether or not client_ was set; any exception it raises
                    // is logged below and not passed to the caller.
                    Disconnect(null, null);
                }
                catch (Exception ex)
                {
                    // Close swallows failures, so Dispose always finishes and clears moduleProp_.
                    logger.Fatal(ex);
                }
            }
            finally
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Connecting server using client core.
        /// </summary>
        private void Connect()
        {
            try
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                    // A new connection object replaces any earlier conn_, and Disconnect later
                    // uses this one.
                    conn_ = new NoahClientConnect();
                    // Type128 is the application type passed to the NOAH connection. imscb_ and
                    // ncevhdlr_ must already exist, so Connect is reached only through Initialize.
                    client_ = conn_.Connect(new NCEventDelegate(ncevhdlr_.OnNCEvent), NoahAppType.Type128, imscb_, out InstanceId_);

                    // NOAH client core Connect
                    if (client_ == null)
                    {
                        throw new InvalidOperationException("NOAH not available.");
                    }

                    // instance property
                    moduleProp_ = null;

                    // set connection status 
                    isConnected_ = true;
                }
                catch (Exception ex)
                {
                    // Unlike Close, a failed connect is rethrown. Initialize then leaves
                    // IsInitialized false, and isConnected_ stays false so a later Initialize
                    // retries.
                    logger.Fatal(ex);
                    throw;
                }
            }
            finally
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
            }
        }

        #endregion

        #region public Methods

        /// <summary>
		/// construct
		/// </summary>
		public CNoahClient()
		{
		}

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        internal void Disconnect(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                // The parameters match a System.Timers Elapsed handler, so this method can be
                // attached to a timer; Close passes nulls. The instance ID comes from the
                // ModuleContext client.
                conn_.Disconnect(ModuleContext.GetClient().InstanceId);
                // Both flags are cleared so the next Initialize connects again.
                isConnected_ = false;
                IsInitialized = false;
            }
            finally
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
            }
        }

		/// <summary>
        /// Connecting server using client core.
        /// </summary>
        /// <param name="ncHandler">NCAL handler for callback</param>
        /// <param name="modid">module id</param>
        /// <param name="cbHandler">callback handler for Transaction/Monitor reault notify</param>
        internal void Initialize(NcEventHandlerDelegate ncHandler, int modid, ICallbackHandler cbHandler)
        {
            try
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                if (logger.IsInfoEnabled) logger.InfoFormat("Module ID: {0}.", modid);

                ModuleId = modid;

                // Both handlers are recreated on every call, but they reach NOAH only when Connect
                // runs below.
                ncevhdlr_ = new NcEventHandler();
                imscb_ = new ModuleCallBack(cbHandler);

                // When already connected, the application delegate passed in is ignored, and
                // events keep going to the one stored by the first connect.
                if (!isConnected_)
                {
                    ncHandler_ = ncHandler;
                    Connect();
                }

                // Set only after Connect returns without throwing.
                IsInitialized = true;
            }
            finally
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 切断
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);

                // Close already clears moduleProp_; the second reset here does not depend on Close
                // reaching that line.
                Close();
                moduleProp_ = null;
            }
            finally
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
            }
        }


        /// <summary>
        /// The application callback. Returning false means the event was not handled and produces a
        /// warning in OnNCEvent.
        /// </summary>
        internal delegate bool NcEventHandlerDelegate(INCEventArgs args);

        /// <summary>
        /// Derives from MarshalByRefObject so NOAH can call it across a remoting boundary instead
        /// of receiving a copy.
        /// </summary>
        internal class NcEventHandler : MarshalByRefObject
        {
            public NcEventHandler()
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }

            public override object InitializeLifetimeService()
            {
                try
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("CALL '{0}'.", MethodBase.GetCurrentMethod().Name);
                    // A null lease keeps the remoting object alive for the whole process, so the
                    // callback proxy never expires while connected.
                    return null;
                }
                finally
                {
                    if (logger.IsDebugEnabled) logger.DebugFormat("RETURN '{0}'.", MethodBase.GetCurrentMethod().Name);
                }
            }

            public void OnNCEvent(INCEventArgs args)
            {
                // Transport events are dropped here before any logging or locking, so they never
                // reach the application delegate.
                if (args.EventType == NCEventType.Transport) return;
                try
                {
                    if (logger.IsDebugEnabled) logger.Debug("NCAL event received.");

                    // The lock object is static, so event callbacks from every client instance run
                    // one at a time.
                    lock (ModuleContext.GetClient().ActionLock)
                    {
                        // Pushes "Monitor" onto the log4net NDC stack for the duration of the
                        // callback and pops it on leaving the using block.
                        using (ThreadContext.Stacks["NDC"].Push("Monitor"))
                        {
                            if (logger.IsInfoEnabled) logger.InfoFormat(
                                    "Event '{0}'.", args.EventType);

                            // The delegate comes from the ModuleContext client; if it was never
                            // assigned, the call throws and the exception is logged and rethrown
                            // below.
                            if (!ModuleContext.GetClient().ncHandler_(args))
                            {
                                string message = string.Format("Failed call back to application. Event '{0}'.", args.EventType);
                                if (logger.IsWarnEnabled) logger.Warn(message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is rethrown to the NOAH caller after logging, and the finally
                    // block still logs the event type.
                    logger.Fatal(ex);
                    throw;
                }
                finally
                {
                    if (logger.IsInfoEnabled)
                        logger.InfoFormat("RETURN: {0}.", args.EventType);
                }
            }
        }
        #endregion
        // public Methods

    } // class CNoahClient

} // namespace Privevex.Noah.Modules.ModularFramework

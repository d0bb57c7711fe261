/*
 * Implements the shim-creator interface as a MarshalByRefObject, so remoting callers reach it by
 * reference; its getter returns null.
 */
using System;
using System.Runtime.Remoting;

using NoahServerProxy;


namespace NoahCloudRestClientShimCreator
{
    public class CloudRestClientShimCreator : System.MarshalByRefObject, NoahServerProxy.ICloudRestClientShimCreator
    {
        public CloudRestClientShimCreator() { }

        public INoahServerProxy GetNoahCloudRestClientShim()
        {
            // Callers get no proxy here and must handle a null result.
            return null;
        }
    }
}

/*
 * Empty class; its MarshalByRefObject base makes instances cross remoting boundaries by reference,
 * through a proxy, rather than by copy.
 */
using System;

namespace RemotingTwoWay.App.Globals
{
    public class ClientEventsWrapper : MarshalByRefObject
    {
    }
}

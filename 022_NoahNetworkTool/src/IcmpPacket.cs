using System.Net.Sockets;
using System;

using log4net;
using System.Runtime;
using log4net.Core;
namespace NoahNetworkTool
{
    /// <summary>
    /// Plain holder for the fields of an ICMP echo message. Nothing here fills in or checks the
    /// checksum.
    /// </summary>
    public class IcmpPacket
    {
        public byte Type; //type of the packet  
        public byte SubCode; //subcode of the packet  
        public UInt16 CheckSum; //chechsum of the packet  
        public UInt16 Identifier;   //Identifier  
        public UInt16 SequenceNumber;   //Sequence number  
        public byte[] Data;       //byte array for data 
    }
}

// Stand-in for SnmpSharpNet's UdpTarget, AgentParameters, SnmpPacket and SimpleSnmp, written from
// the callers in 006_Rebex: community (v1/v2c) and user based (v3) requests over UDP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SnmpSharpNet
{
    public interface IAgentParameters
    {
        SnmpVersion Version { get; }
    }

    public class AgentParameters : IAgentParameters
    {
        public OctetString Community { get; set; }
        public SnmpVersion Version { get; set; }

        public AgentParameters(OctetString community) { Community = community; Version = SnmpVersion.Ver1; }
    }

    public class SnmpPacket
    {
        public Pdu Pdu { get; internal set; }
    }

    public class UdpTarget : IDisposable
    {
        private readonly UdpClient udp;
        public IPAddress Address { get; private set; }
        public int Port { get; private set; }
        public int Timeout { get; set; }
        public int Retry { get; set; }

        public UdpTarget(IPAddress address) : this(address, 161, 2000, 1) { }

        public UdpTarget(IPAddress address, int port, int timeout, int retry)
        {
            Address = address; Port = port; Timeout = timeout; Retry = retry;
            udp = new UdpClient(address.AddressFamily);
        }

        /// <summary>Sends the message and waits for a datagram that matches; null when none came in time.</summary>
        internal byte[] Exchange(byte[] message, Func<byte[], bool> matches)
        {
            var remote = new IPEndPoint(Address, Port);
            for (int attempt = 0; attempt <= Retry; attempt++)
            {
                udp.Send(message, message.Length, remote);
                DateTime until = DateTime.Now.AddMilliseconds(Timeout);
                while (DateTime.Now < until)
                {
                    udp.Client.ReceiveTimeout = Math.Max(1, (int)(until - DateTime.Now).TotalMilliseconds);
                    IPEndPoint from = null;
                    byte[] reply;
                    try { reply = udp.Receive(ref from); }
                    catch (SocketException) { break; }
                    if (matches(reply)) return reply;
                }
            }
            return null;
        }

        public SnmpPacket Request(Pdu pdu, IAgentParameters param)
        {
            if (param is SecureAgentParameters)
                return SnmpV3Packet.Request(this, pdu, (SecureAgentParameters)param);
            AgentParameters p = (AgentParameters)param;
            byte[] msg = Ber.Seq(SnmpConstants.SMI_SEQUENCE, new Integer32((int)p.Version).Encode(), p.Community.Encode(), pdu.Encode());
            SnmpPacket result = null;
            Exchange(msg, reply =>
            {
                int pos = 0;
                byte[] c, f;
                Ber.Read(reply, ref pos, out c);
                int i = 0;
                Ber.Read(c, ref i, out f);
                Ber.Read(c, ref i, out f);
                Pdu answer = Pdu.Decode(c, ref i);
                if (answer.RequestId != pdu.RequestId) return false;
                result = new SnmpPacket { Pdu = answer };
                return true;
            });
            return result;
        }

        public bool Discovery(SecureAgentParameters param) { return SnmpV3Packet.Discover(this, param); }

        public void Close() { udp.Close(); }
        public void Dispose() { Close(); }
    }

    /// <summary>Community based get of a whole Pdu; null when the agent does not answer or reports an error.</summary>
    public class SimpleSnmp
    {
        private readonly IPAddress address;
        private readonly string community;
        public int Timeout { get; set; }
        public int Retry { get; set; }
        public int PeerPort { get; set; }

        public SimpleSnmp(string peerName, string community)
        {
            address = (IPAddress)new IpAddress(peerName);
            this.community = community;
            Timeout = 2000;
            Retry = 1;
            PeerPort = 161;
        }

        /// <summary>True when the agent answers a get of sysDescr with this community.</summary>
        public bool Valid
        {
            get
            {
                Pdu pdu = new Pdu(PduType.Get);
                pdu.VbList.Add("1.3.6.1.2.1.1.1.0");
                return Get(SnmpVersion.Ver2, pdu) != null || Get(SnmpVersion.Ver1, pdu) != null;
            }
        }

        public Dictionary<Oid, AsnType> Get(SnmpVersion version, Pdu pdu)
        {
            using (UdpTarget target = new UdpTarget(address, PeerPort, Timeout, Retry))
            {
                SnmpPacket result = target.Request(pdu, new AgentParameters(new OctetString(community)) { Version = version });
                if (result == null || result.Pdu.ErrorStatus != 0) return null;
                var res = new Dictionary<Oid, AsnType>();
                foreach (Vb v in result.Pdu.VbList) res[v.Oid] = v.Value;
                return res;
            }
        }
    }
}

// Stand-in for SnmpSharpNet's ASN.1/BER value types (AsnType, Oid, OctetString, Integer32, ...),
// written from the callers in 006_Rebex.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace SnmpSharpNet
{
    public static class SnmpConstants
    {
        public const byte SMI_INTEGER = 0x02, SMI_STRING = 0x04, SMI_NULL = 0x05, SMI_OBJECTID = 0x06, SMI_SEQUENCE = 0x30;
        public const byte SMI_IPADDRESS = 0x40, SMI_COUNTER32 = 0x41, SMI_GAUGE32 = 0x42, SMI_TIMETICKS = 0x43, SMI_OPAQUE = 0x44, SMI_COUNTER64 = 0x46;
        public const byte SMI_NOSUCHOBJECT = 0x80, SMI_NOSUCHINSTANCE = 0x81, SMI_ENDOFMIBVIEW = 0x82;
    }

    public enum SnmpVersion { Ver1 = 0, Ver2 = 1, Ver3 = 3 }

    /// <summary>Basic Encoding Rules: tag-length-value writing and reading.</summary>
    internal static class Ber
    {
        public static byte[] Tlv(byte tag, byte[] content)
        {
            var ms = new MemoryStream();
            ms.WriteByte(tag);
            int len = content.Length;
            if (len < 0x80) ms.WriteByte((byte)len);
            else
            {
                byte[] l = BitConverter.GetBytes(len).Reverse().SkipWhile(b => b == 0).ToArray();
                ms.WriteByte((byte)(0x80 | l.Length));
                ms.Write(l, 0, l.Length);
            }
            ms.Write(content, 0, content.Length);
            return ms.ToArray();
        }

        public static byte[] Seq(byte tag, params byte[][] parts) { return Tlv(tag, parts.SelectMany(p => p).ToArray()); }

        public static byte[] Int(long v)
        {
            var b = new List<byte>(BitConverter.GetBytes(v).Reverse());
            while (b.Count > 1 && ((b[0] == 0 && (b[1] & 0x80) == 0) || (b[0] == 0xFF && (b[1] & 0x80) != 0))) b.RemoveAt(0);
            return b.ToArray();
        }

        public static byte[] UInt(ulong v)
        {
            var b = new List<byte>(BitConverter.GetBytes(v).Reverse());
            while (b.Count > 1 && b[0] == 0) b.RemoveAt(0);
            if ((b[0] & 0x80) != 0) b.Insert(0, 0);
            return b.ToArray();
        }

        /// <summary>Reads one TLV at pos; returns the tag and content and moves pos past it.</summary>
        public static byte Read(byte[] buf, ref int pos, out byte[] content)
        {
            byte tag = buf[pos++];
            int len = buf[pos++];
            if ((len & 0x80) != 0)
            {
                int n = len & 0x7F;
                len = 0;
                for (int i = 0; i < n; i++) len = (len << 8) | buf[pos++];
            }
            content = new byte[len];
            Array.Copy(buf, pos, content, 0, len);
            pos += len;
            return tag;
        }

        public static long ToLong(byte[] c)
        {
            long v = c.Length > 0 && (c[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in c) v = (v << 8) | b;
            return v;
        }

        public static ulong ToULong(byte[] c)
        {
            ulong v = 0;
            foreach (byte b in c) v = (v << 8) | b;
            return v;
        }

        public static AsnType Decode(byte tag, byte[] c)
        {
            switch (tag)
            {
                case SnmpConstants.SMI_INTEGER: return new Integer32((int)ToLong(c));
                case SnmpConstants.SMI_STRING: return new OctetString(c);
                case SnmpConstants.SMI_NULL: return new Null();
                case SnmpConstants.SMI_OBJECTID: return Oid.FromBer(c);
                case SnmpConstants.SMI_IPADDRESS: return new IpAddress(new IPAddress(c));
                case SnmpConstants.SMI_COUNTER32: return new Counter32((uint)ToULong(c));
                case SnmpConstants.SMI_GAUGE32: return new Gauge32((uint)ToULong(c));
                case SnmpConstants.SMI_TIMETICKS: return new TimeTicks((uint)ToULong(c));
                case SnmpConstants.SMI_COUNTER64: return new Counter64(ToULong(c));
                case SnmpConstants.SMI_NOSUCHOBJECT: return new NoSuchObject();
                case SnmpConstants.SMI_NOSUCHINSTANCE: return new NoSuchInstance();
                case SnmpConstants.SMI_ENDOFMIBVIEW: return new EndOfMibView();
                default: return new Opaque(tag, c);
            }
        }
    }

    public abstract class AsnType
    {
        public byte Type { get; protected set; }

        internal abstract byte[] Content();

        internal byte[] Encode() { return Ber.Tlv(Type, Content()); }
    }

    public class Integer32 : AsnType
    {
        public int Value { get; set; }
        public Integer32(int v) { Type = SnmpConstants.SMI_INTEGER; Value = v; }
        internal override byte[] Content() { return Ber.Int(Value); }
        public override string ToString() { return Value.ToString(); }
    }

    public class Counter32 : AsnType
    {
        public uint Value { get; set; }
        public Counter32(uint v) { Type = SnmpConstants.SMI_COUNTER32; Value = v; }
        internal override byte[] Content() { return Ber.UInt(Value); }
        public override string ToString() { return Value.ToString(); }
    }

    public class Gauge32 : Counter32
    {
        public Gauge32(uint v) : base(v) { Type = SnmpConstants.SMI_GAUGE32; }
    }

    public class TimeTicks : Counter32
    {
        public TimeTicks(uint v) : base(v) { Type = SnmpConstants.SMI_TIMETICKS; }
        public override string ToString()
        {
            TimeSpan t = TimeSpan.FromMilliseconds(Value * 10.0);
            return string.Format("{0}d {1}h {2}m {3}s {4}ms", t.Days, t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
        }
    }

    public class Counter64 : AsnType
    {
        public ulong Value { get; set; }
        public Counter64(ulong v) { Type = SnmpConstants.SMI_COUNTER64; Value = v; }
        internal override byte[] Content() { return Ber.UInt(Value); }
        public override string ToString() { return Value.ToString(); }
    }

    public class Opaque : AsnType
    {
        private readonly byte[] data;
        public Opaque(byte type, byte[] data) { Type = type; this.data = data; }
        internal override byte[] Content() { return data; }
        public override string ToString() { return BitConverter.ToString(data).Replace('-', ' '); }
    }

    /// <summary>Value-less types print as "Null".</summary>
    public class Null : AsnType
    {
        public Null() { Type = SnmpConstants.SMI_NULL; }
        internal override byte[] Content() { return new byte[0]; }
        public override string ToString() { return "Null"; }
    }

    public class NoSuchObject : Null { public NoSuchObject() { Type = SnmpConstants.SMI_NOSUCHOBJECT; } }

    public class NoSuchInstance : Null { public NoSuchInstance() { Type = SnmpConstants.SMI_NOSUCHINSTANCE; } }

    public class EndOfMibView : Null { public EndOfMibView() { Type = SnmpConstants.SMI_ENDOFMIBVIEW; } }

    public class OctetString : AsnType
    {
        private byte[] data;

        public OctetString() : this(new byte[0]) { }
        public OctetString(string s) : this(Encoding.UTF8.GetBytes(s ?? "")) { }
        public OctetString(byte[] data) { Type = SnmpConstants.SMI_STRING; this.data = data; }

        public int Length { get { return data.Length; } }
        public byte this[int index] { get { return data[index]; } }
        public void Set(string s) { data = Encoding.UTF8.GetBytes(s ?? ""); }
        public void Set(byte[] d) { data = d; }
        public byte[] ToArray() { return data; }
        internal override byte[] Content() { return data; }

        /// <summary>Printable text as it is, anything else as space separated hex bytes.</summary>
        public override string ToString()
        {
            bool printable = data.All(b => b >= 0x20 && b < 0x7F || b == '\r' || b == '\n' || b == '\t')
                || (data.Length > 1 && data.Take(data.Length - 1).All(b => b >= 0x20 && b < 0x7F) && data[data.Length - 1] == 0);
            return printable ? Encoding.UTF8.GetString(data).TrimEnd('\0') : BitConverter.ToString(data).Replace('-', ' ');
        }
    }

    public class IpAddress : AsnType
    {
        private readonly IPAddress address;

        public IpAddress(string host) : this(IPAddress.TryParse(host, out IPAddress a) ? a : Dns.GetHostAddresses(host).First(x => x.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)) { }
        public IpAddress(IPAddress a) { Type = SnmpConstants.SMI_IPADDRESS; address = a; }

        public static explicit operator IPAddress(IpAddress a) { return a.address; }
        internal override byte[] Content() { return address.GetAddressBytes(); }
        public override string ToString() { return address.ToString(); }
    }

    public class Oid : AsnType, ICloneable
    {
        private readonly uint[] ids;

        public Oid(string oid) : this(oid.Trim('.').Split('.').Select(uint.Parse).ToArray()) { }
        public Oid(uint[] ids) { Type = SnmpConstants.SMI_OBJECTID; this.ids = ids; }

        public uint[] ToArray() { return (uint[])ids.Clone(); }
        public object Clone() { return new Oid(ToArray()); }

        public bool IsRootOf(Oid leaf)
        {
            return leaf != null && leaf.ids.Length > ids.Length && ids.SequenceEqual(leaf.ids.Take(ids.Length));
        }

        internal static Oid FromBer(byte[] c)
        {
            var list = new List<uint>();
            uint v = 0;
            foreach (byte b in c)
            {
                v = (v << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) != 0) continue;
                if (list.Count == 0) { list.Add(Math.Min(v / 40, 2)); list.Add(v - list[0] * 40); }
                else list.Add(v);
                v = 0;
            }
            return new Oid(list.ToArray());
        }

        internal override byte[] Content()
        {
            var ms = new List<byte>();
            var arcs = new List<uint> { ids[0] * 40 + (ids.Length > 1 ? ids[1] : 0) };
            arcs.AddRange(ids.Skip(2));
            foreach (uint a in arcs)
            {
                var part = new List<byte> { (byte)(a & 0x7F) };
                for (uint r = a >> 7; r != 0; r >>= 7) part.Insert(0, (byte)(0x80 | (r & 0x7F)));
                ms.AddRange(part);
            }
            return ms.ToArray();
        }

        public override string ToString() { return string.Join(".", ids); }
        public override bool Equals(object obj) { return obj is Oid o && ids.SequenceEqual(o.ids); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
        public static bool operator ==(Oid a, Oid b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(Oid a, Oid b) { return !(a == b); }
    }
}

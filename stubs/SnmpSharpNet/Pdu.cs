// Stand-in for SnmpSharpNet's Pdu, Vb and PduType, written from the callers in 006_Rebex.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SnmpSharpNet
{
    public enum PduType : byte { Get = 0xA0, GetNext = 0xA1, Response = 0xA2, Set = 0xA3, GetBulk = 0xA5, Inform = 0xA6, V2Trap = 0xA7, Report = 0xA8 }

    public class Vb
    {
        public Oid Oid { get; set; }
        public AsnType Value { get; set; }

        public Vb(Oid oid, AsnType value) { Oid = oid; Value = value; }
    }

    public class VbCollection : List<Vb>
    {
        public void Add(Oid oid) { Add(new Vb(oid, new Null())); }
        public void Add(string oid) { Add(new Oid(oid)); }
    }

    public class Pdu : IEnumerable<Vb>, ICloneable
    {
        private static readonly Random ids = new Random();

        public PduType Type { get; set; }
        public int RequestId { get; set; }
        public int ErrorStatus { get; set; }
        public int ErrorIndex { get; set; }
        /// <summary>GetBulk stores these in the error status and index fields.</summary>
        public int NonRepeaters { get { return ErrorStatus; } set { ErrorStatus = value; } }
        public int MaxRepetitions { get { return ErrorIndex; } set { ErrorIndex = value; } }
        public VbCollection VbList { get; private set; }
        public int VbCount { get { return VbList.Count; } }

        public Pdu() : this(PduType.Get) { }
        public Pdu(PduType type) { Type = type; VbList = new VbCollection(); }

        public object Clone()
        {
            Pdu p = (Pdu)MemberwiseClone();
            p.VbList = new VbCollection();
            p.VbList.AddRange(VbList);
            return p;
        }

        public IEnumerator<Vb> GetEnumerator() { return VbList.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal byte[] Encode()
        {
            if (RequestId == 0) RequestId = ids.Next(1, int.MaxValue);
            byte[] vbs = Ber.Seq(SnmpConstants.SMI_SEQUENCE, VbList.Select(v => Ber.Seq(SnmpConstants.SMI_SEQUENCE, v.Oid.Encode(), v.Value.Encode())).ToArray());
            return Ber.Seq((byte)Type, new Integer32(RequestId).Encode(), new Integer32(ErrorStatus).Encode(), new Integer32(ErrorIndex).Encode(), vbs);
        }

        internal static Pdu Decode(byte[] buf, ref int pos)
        {
            byte[] c;
            Pdu p = new Pdu((PduType)Ber.Read(buf, ref pos, out c));
            int i = 0;
            byte[] f;
            Ber.Read(c, ref i, out f); p.RequestId = (int)Ber.ToLong(f);
            Ber.Read(c, ref i, out f); p.ErrorStatus = (int)Ber.ToLong(f);
            Ber.Read(c, ref i, out f); p.ErrorIndex = (int)Ber.ToLong(f);
            byte[] list;
            Ber.Read(c, ref i, out list);
            for (int j = 0; j < list.Length;)
            {
                byte[] vb, o, v;
                Ber.Read(list, ref j, out vb);
                int k = 0;
                Ber.Read(vb, ref k, out o);
                byte tag = Ber.Read(vb, ref k, out v);
                p.VbList.Add(new Vb(Oid.FromBer(o), Ber.Decode(tag, v)));
            }
            return p;
        }
    }
}

// Stand-in for the org.dicomcs library (see README.md): a data element and a sequence element.
using System.Collections.Generic;
using System.Text;
using org.dicomcs.util;

namespace org.dicomcs.data
{
    public class DcmElement
    {
        internal static readonly int SQ = VR("SQ");

        private readonly int m_tag;
        private readonly int m_vr;
        internal readonly byte[] Value;

        internal DcmElement(int tag, int vr, byte[] value)
        {
            m_tag = tag;
            m_vr = vr;
            Value = value;
        }

        public int tag()
        {
            return m_tag;
        }

        public int vr()
        {
            return m_vr;
        }

        /// <summary>The values of a text element, the numbers of a binary one, 0 when empty.</summary>
        public virtual int vm()
        {
            if (Value.Length == 0)
                return 0;
            if (NumberSize(m_vr) > 0)
                return Value.Length / NumberSize(m_vr);
            if (IsBytes(m_vr))
                return 1;
            return StringUtils.PromptValue(m_vr, GetByteBuffer(), int.MaxValue).Split('\\').Length;
        }

        public virtual Dataset Item
        {
            get { return null; }
        }

        public ByteBuffer GetByteBuffer()
        {
            return new ByteBuffer(Value);
        }

        /// <summary>The first value as text; the values are ASCII, whatever encoding is given.</summary>
        public string GetString(Encoding encoding)
        {
            return StringUtils.PromptValue(m_vr, GetByteBuffer(), int.MaxValue).Split('\\')[0];
        }

        /// <summary>(gggg,eeee) Name,VR,*vm,#length,[value]</summary>
        public override string ToString()
        {
            string value = this is SQElement ? vm() + " items" : StringUtils.PromptValue(m_vr, GetByteBuffer(), 64);
            return string.Format("({0:x4},{1:x4}) {2},{3},*{4},#{5},[{6}]", (m_tag >> 16) & 0xFFFF, m_tag & 0xFFFF,
                Tags.GetName(m_tag), VRName(m_vr), vm(), Value.Length, value);
        }

        internal static int VR(string name)
        {
            return name[0] << 8 | name[1];
        }

        internal static string VRName(int vr)
        {
            return new string(new char[] { (char)(vr >> 8), (char)(vr & 0xFF) });
        }

        /// <summary>The size of one number of a binary VR, 0 for the others.</summary>
        internal static int NumberSize(int vr)
        {
            switch (VRName(vr))
            {
                case "US": case "SS": return 2;
                case "UL": case "SL": case "FL": case "AT": return 4;
                case "FD": return 8;
                default: return 0;
            }
        }

        internal static bool IsBytes(int vr)
        {
            return "OB,OD,OF,OL,OW,UN".Contains(VRName(vr));
        }

        /// <summary>Whether explicit VR gives this VR a 4-byte length after 2 reserved bytes.</summary>
        internal static bool IsLong(int vr)
        {
            return "OB,OD,OF,OL,OW,SQ,UC,UN,UR,UT".Contains(VRName(vr));
        }
    }

    public class SQElement : DcmElement
    {
        internal readonly List<Dataset> Items;

        internal SQElement(int tag, List<Dataset> items)
            : base(tag, SQ, new byte[0])
        {
            Items = items;
        }

        public Dataset GetItem(int index)
        {
            return Items[index];
        }

        public override int vm()
        {
            return Items.Count;
        }

        public override Dataset Item
        {
            get { return GetItem(0); }
        }
    }
}

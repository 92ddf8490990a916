// Stand-in for the org.dicomcs library (see README.md): a dataset, its file meta information,
// and how both are written to a DICOM file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace org.dicomcs.data
{
    /// <summary>Takes each top-level element that a DcmParser reads.</summary>
    public delegate void DcmHandler(DcmElement element);

    public class Dataset : IEnumerable
    {
        private readonly SortedList<uint, DcmElement> m_elements = new SortedList<uint, DcmElement>();
        private readonly Dataset m_meta;

        public Dataset()
            : this(new Dataset(null))
        { }

        private Dataset(Dataset meta)
        {
            m_meta = meta;
        }

        public DcmHandler DcmHandler
        {
            get { return Put; }
        }

        public Dataset GetFileMetaInfo()
        {
            return m_meta;
        }

        /// <summary>The element of that tag, or null.</summary>
        public DcmElement Get(int tag)
        {
            DcmElement element;
            m_elements.TryGetValue((uint)tag, out element);
            return element;
        }

        /// <summary>The elements in tag order.</summary>
        public IEnumerator GetEnumerator()
        {
            return m_elements.Values.GetEnumerator();
        }

        /// <summary>Adds or replaces the element; a group 0002 element goes to the file meta information.</summary>
        internal void Put(DcmElement element)
        {
            Dataset target = m_meta != null && element.tag() >> 16 == 2 ? m_meta : this;
            target.m_elements[(uint)element.tag()] = element;
        }

        public void PutAE(int tag, string value) { PutText(tag, "AE", value); }
        public void PutAS(int tag, string value) { PutText(tag, "AS", value); }
        public void PutCS(int tag, string value) { PutText(tag, "CS", value); }
        public void PutDA(int tag, string value) { PutText(tag, "DA", value); }
        public void PutDS(int tag, string value) { PutText(tag, "DS", value); }
        public void PutDT(int tag, string value) { PutText(tag, "DT", value); }
        public void PutIS(int tag, string value) { PutText(tag, "IS", value); }
        public void PutLO(int tag, string value) { PutText(tag, "LO", value); }
        public void PutLT(int tag, string value) { PutText(tag, "LT", value); }
        public void PutPN(int tag, string value) { PutText(tag, "PN", value); }
        public void PutSH(int tag, string value) { PutText(tag, "SH", value); }
        public void PutST(int tag, string value) { PutText(tag, "ST", value); }
        public void PutTM(int tag, string value) { PutText(tag, "TM", value); }
        public void PutUI(int tag, string value) { PutText(tag, "UI", value); }
        public void PutUT(int tag, string value) { PutText(tag, "UT", value); }

        public void PutFD(int tag, string value) { PutNumbers(tag, "FD", value, s => BitConverter.GetBytes(double.Parse(s, CultureInfo.InvariantCulture))); }
        public void PutFL(int tag, string value) { PutNumbers(tag, "FL", value, s => BitConverter.GetBytes(float.Parse(s, CultureInfo.InvariantCulture))); }
        public void PutSL(int tag, string value) { PutNumbers(tag, "SL", value, s => BitConverter.GetBytes(int.Parse(s))); }
        public void PutSS(int tag, string value) { PutNumbers(tag, "SS", value, s => BitConverter.GetBytes(short.Parse(s))); }
        public void PutUS(int tag, string value) { PutNumbers(tag, "US", value, s => BitConverter.GetBytes(ushort.Parse(s))); }

        /// <summary>Each tag written gggg,eeee or ggggeeee.</summary>
        public void PutAT(int tag, string value)
        {
            PutNumbers(tag, "AT", value, s =>
            {
                string hex = s.Replace(",", "");
                if (hex.Length != 8)
                    throw new FormatException("Not a tag: " + s);
                int at = Convert.ToInt32(hex, 16);
                return new byte[] { (byte)(at >> 16), (byte)(at >> 24), (byte)at, (byte)(at >> 8) };
            });
        }

        /// <summary>The text padded to even length, UI with NUL and the others with a space.</summary>
        private void PutText(int tag, string vr, string value)
        {
            if (value.Length % 2 == 1)
                value += vr == "UI" ? '\0' : ' ';
            Put(new DcmElement(tag, DcmElement.VR(vr), Encoding.ASCII.GetBytes(value)));
        }

        /// <summary>Each backslash-separated number; one that does not parse throws.</summary>
        private void PutNumbers(int tag, string vr, string value, Func<string, byte[]> toBytes)
        {
            MemoryStream bytes = new MemoryStream();
            foreach (string number in value.Split('\\'))
            {
                byte[] b = toBytes(number.Trim());
                bytes.Write(b, 0, b.Length);
            }
            Put(new DcmElement(tag, DcmElement.VR(vr), bytes.ToArray()));
        }

        /// <summary>
        /// Preamble, "DICM", the file meta information in explicit VR little endian with its group
        /// length and the transfer syntax written, then the dataset in that encoding.
        /// </summary>
        public void WriteFile(Stream os, DcmEncodeParam param)
        {
            os.Write(new byte[128], 0, 128);
            os.Write(Encoding.ASCII.GetBytes("DICM"), 0, 4);
            m_meta.PutUI(0x00020010, param.ExplicitVR ? DcmParser.ExplicitVRLittleEndian : DcmParser.ImplicitVRLittleEndian);
            MemoryStream meta = new MemoryStream();
            foreach (DcmElement element in m_meta)
                if (element.tag() != 0x00020000)
                    Write(meta, element, true);
            WriteHeader(os, true, 0x00020000, DcmElement.VR("UL"), 4);
            os.Write(BitConverter.GetBytes((int)meta.Length), 0, 4);
            meta.WriteTo(os);
            foreach (DcmElement element in this)
                Write(os, element, param.ExplicitVR);
        }

        public void WriteHeader(Stream os, DcmEncodeParam param, int tag, int vr, int length)
        {
            WriteHeader(os, param.ExplicitVR, tag, vr, length);
        }

        /// <summary>Sequences and their items are written with undefined length.</summary>
        private static void Write(Stream os, DcmElement element, bool explicitVR)
        {
            SQElement sq = element as SQElement;
            if (sq == null)
            {
                WriteHeader(os, explicitVR, element.tag(), element.vr(), element.Value.Length);
                os.Write(element.Value, 0, element.Value.Length);
                return;
            }
            WriteHeader(os, explicitVR, sq.tag(), sq.vr(), -1);
            foreach (Dataset item in sq.Items)
            {
                WriteHeader(os, explicitVR, DcmParser.Item, 0, -1);
                foreach (DcmElement child in item)
                    Write(os, child, explicitVR);
                WriteHeader(os, explicitVR, DcmParser.ItemDelimitationItem, 0, 0);
            }
            WriteHeader(os, explicitVR, DcmParser.SequenceDelimitationItem, 0, 0);
        }

        private static void WriteHeader(Stream os, bool explicitVR, int tag, int vr, int length)
        {
            BinaryWriter writer = new BinaryWriter(os);
            writer.Write((ushort)(tag >> 16));
            writer.Write((ushort)tag);
            if (explicitVR && !DcmParser.IsItemTag(tag))
            {
                writer.Write((byte)(vr >> 8));
                writer.Write((byte)vr);
                if (!DcmElement.IsLong(vr))
                {
                    writer.Write((ushort)length);
                    return;
                }
                writer.Write((ushort)0);
            }
            writer.Write(length);
        }
    }
}

// Stand-in for the org.dicomcs library (see README.md): reads a DICOM file or a bare dataset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace org.dicomcs.data
{
    /// <summary>What a stream holds: preamble and file meta information, or a bare dataset.</summary>
    public class FileFormat
    {
        internal readonly bool HasPreamble;
        internal readonly bool ExplicitVR;

        internal FileFormat(bool hasPreamble, bool explicitVR)
        {
            HasPreamble = hasPreamble;
            ExplicitVR = explicitVR;
        }
    }

    /// <summary>A little endian encoding, with explicit or implicit VR.</summary>
    public class DcmDecodeParam
    {
        public static readonly DcmEncodeParam EVR_LE = new DcmEncodeParam(true);

        internal readonly bool ExplicitVR;

        internal DcmDecodeParam(bool explicitVR)
        {
            ExplicitVR = explicitVR;
        }
    }

    public class DcmEncodeParam : DcmDecodeParam
    {
        internal DcmEncodeParam(bool explicitVR)
            : base(explicitVR)
        { }
    }

    public class DcmParser
    {
        internal const string ImplicitVRLittleEndian = "1.2.840.10008.1.2";
        internal const string ExplicitVRLittleEndian = "1.2.840.10008.1.2.1";
        internal const int Item = unchecked((int)0xFFFEE000);
        internal const int ItemDelimitationItem = unchecked((int)0xFFFEE00D);
        internal const int SequenceDelimitationItem = unchecked((int)0xFFFEE0DD);

        private readonly Stream m_ins;
        private long m_position = 0;
        private int m_lastTag = 0;

        public DcmParser(Stream ins)
        {
            m_ins = ins;
        }

        public DcmHandler DcmHandler { get; set; }

        /// <summary>The header of the last element read.</summary>
        public int ReadTag { get; private set; }
        public int ReadVR { get; private set; }
        public int ReadLength { get; private set; }

        public Stream InputStream
        {
            get { return m_ins; }
        }

        internal static bool IsItemTag(int tag)
        {
            return (tag >> 16 & 0xFFFF) == 0xFFFE;
        }

        /// <summary>
        /// "DICM" at byte 128: preamble and file meta information. A first element of group 0002 or
        /// 0008: a bare dataset, explicit VR when bytes 4-5 are two capitals. Else null. The stream
        /// is left where it was.
        /// </summary>
        public FileFormat DetectFileFormat()
        {
            long start = m_ins.Position;
            byte[] b = new byte[132];
            int n = ReadFully(b);
            m_ins.Position = start;
            if (n == b.Length && Encoding.ASCII.GetString(b, 128, 4) == "DICM")
                return new FileFormat(true, true);
            int group = n >= 8 ? BitConverter.ToUInt16(b, 0) : 0;
            if (group != 0x0002 && group != 0x0008)
                return null;
            return new FileFormat(false, b[4] >= 'A' && b[4] <= 'Z' && b[5] >= 'A' && b[5] <= 'Z');
        }

        /// <summary>
        /// Reads the file meta information, then the dataset in the transfer syntax it names, handing
        /// each top-level element to DcmHandler, up to the end of the stream or stopTag, whose header
        /// is then read and whose value is next in InputStream. A stream that ends inside an element
        /// throws StackOverflowException with the last tag read in full, in decimal, as its Source.
        /// </summary>
        public void ParseDcmFile(FileFormat format, int stopTag)
        {
            bool explicitVR = format.ExplicitVR;
            try
            {
                if (format.HasPreamble)
                    Read(132);
                while (ReadTagOrEnd())
                {
                    bool elementExplicitVR = explicitVR || ReadTag >> 16 == 2;
                    ReadVRAndLength(elementExplicitVR);
                    if (ReadTag == stopTag)
                        return;
                    DcmElement element = ReadValue(elementExplicitVR);
                    if (element.tag() == 0x00020010)
                        explicitVR = element.GetString(Encoding.ASCII) != ImplicitVRLittleEndian;
                    if (DcmHandler != null)
                        DcmHandler(element);
                }
            }
            catch (EndOfStreamException)
            {
                throw new StackOverflowException("DICOM stream ends inside an element") { Source = m_lastTag.ToString() };
            }
        }

        private bool ReadTagOrEnd()
        {
            int first = m_ins.ReadByte();
            if (first < 0)
                return false;
            m_position++;
            byte[] b = Read(3);
            ReadTag = (first | b[0] << 8) << 16 | b[1] | b[2] << 8;
            return true;
        }

        /// <summary>In implicit VR the VR comes from the dictionary, and an undefined length makes it SQ.</summary>
        private void ReadVRAndLength(bool explicitVR)
        {
            if (explicitVR && !IsItemTag(ReadTag))
            {
                byte[] vr = Read(2);
                ReadVR = vr[0] << 8 | vr[1];
                if (!DcmElement.IsLong(ReadVR))
                {
                    ReadLength = BitConverter.ToUInt16(Read(2), 0);
                    return;
                }
                Read(2);
                ReadLength = BitConverter.ToInt32(Read(4), 0);
                return;
            }
            ReadVR = Tags.GetVR(ReadTag);
            ReadLength = BitConverter.ToInt32(Read(4), 0);
            if (ReadLength == -1)
                ReadVR = DcmElement.SQ;
        }

        private DcmElement ReadValue(bool explicitVR)
        {
            DcmElement element = ReadVR == DcmElement.SQ
                ? new SQElement(ReadTag, ReadItems(explicitVR, ReadLength))
                : new DcmElement(ReadTag, ReadVR, Read(ReadLength));
            m_lastTag = element.tag();
            return element;
        }

        /// <summary>The items of a sequence of defined or undefined length, each of either.</summary>
        private List<Dataset> ReadItems(bool explicitVR, int length)
        {
            List<Dataset> items = new List<Dataset>();
            long end = m_position + length;
            while (length == -1 || m_position < end)
            {
                ReadHeader(explicitVR);
                if (ReadTag == SequenceDelimitationItem)
                    break;
                Dataset item = new Dataset();
                long itemEnd = m_position + ReadLength;
                bool undefinedItem = ReadLength == -1;
                while (undefinedItem || m_position < itemEnd)
                {
                    ReadHeader(explicitVR);
                    if (ReadTag == ItemDelimitationItem)
                        break;
                    item.Put(ReadValue(explicitVR));
                }
                items.Add(item);
            }
            return items;
        }

        private void ReadHeader(bool explicitVR)
        {
            if (!ReadTagOrEnd())
                throw new EndOfStreamException();
            ReadVRAndLength(explicitVR);
        }

        private byte[] Read(int length)
        {
            if (length < 0 || m_ins.CanSeek && length > m_ins.Length - m_ins.Position)
                throw new EndOfStreamException();
            byte[] b = new byte[length];
            if (ReadFully(b) < length)
                throw new EndOfStreamException();
            m_position += length;
            return b;
        }

        /// <summary>Fills b from the stream as far as it goes; returns how many bytes were read.</summary>
        private int ReadFully(byte[] b)
        {
            int n = 0, r;
            while (n < b.Length && (r = m_ins.Read(b, n, b.Length - n)) > 0)
                n += r;
            return n;
        }
    }
}

// Stand-in for the org.dicomcs library (see README.md): an element's value bytes and their text.
using System;
using System.Globalization;
using System.Text;
using org.dicomcs.data;

namespace org.dicomcs.util
{
    public class ByteBuffer
    {
        internal readonly byte[] Bytes;

        internal ByteBuffer(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    public class StringUtils
    {
        /// <summary>
        /// Text without its trailing padding; binary numbers backslash-separated (AT as ggggeeee);
        /// OB, OW and UN bytes in hex. Cut to maxLen characters.
        /// </summary>
        public static string PromptValue(int vr, ByteBuffer buf, int maxLen)
        {
            byte[] b = buf.Bytes;
            int size = DcmElement.NumberSize(vr);
            string s;
            if (size > 0)
            {
                string[] numbers = new string[b.Length / size];
                for (int i = 0; i < numbers.Length; i++)
                    numbers[i] = Number(DcmElement.VRName(vr), b, i * size);
                s = string.Join("\\", numbers);
            }
            else if (DcmElement.IsBytes(vr))
                s = BitConverter.ToString(b).Replace("-", "").ToLower();
            else
                s = Encoding.ASCII.GetString(b).TrimEnd(' ', '\0');
            return s.Length > maxLen ? s.Substring(0, maxLen) : s;
        }

        private static string Number(string vr, byte[] b, int i)
        {
            switch (vr)
            {
                case "US": return BitConverter.ToUInt16(b, i).ToString();
                case "SS": return BitConverter.ToInt16(b, i).ToString();
                case "UL": return BitConverter.ToUInt32(b, i).ToString();
                case "SL": return BitConverter.ToInt32(b, i).ToString();
                case "FL": return BitConverter.ToSingle(b, i).ToString(CultureInfo.InvariantCulture);
                case "FD": return BitConverter.ToDouble(b, i).ToString(CultureInfo.InvariantCulture);
                default: return BitConverter.ToUInt16(b, i).ToString("x4") + BitConverter.ToUInt16(b, i + 2).ToString("x4");
            }
        }
    }
}

// Stand-in for the org.dicomcs library (see README.md): the tags that the programs name and a
// small dictionary of common tags, each with its VR and name.
using System;
using System.Collections.Generic;

namespace org.dicomcs.data
{
    public class Tags
    {
        public const int PixelData = 0x7FE00010;

        private const string Table = @"
00020000 UL File Meta Information Group Length
00020001 OB File Meta Information Version
00020002 UI Media Storage SOP Class UID
00020003 UI Media Storage SOP Instance UID
00020010 UI Transfer Syntax UID
00020012 UI Implementation Class UID
00020013 SH Implementation Version Name
00020016 AE Source Application Entity Title
00080005 CS Specific Character Set
00080008 CS Image Type
00080012 DA Instance Creation Date
00080013 TM Instance Creation Time
00080016 UI SOP Class UID
00080018 UI SOP Instance UID
00080020 DA Study Date
00080021 DA Series Date
00080022 DA Acquisition Date
00080023 DA Content Date
00080030 TM Study Time
00080031 TM Series Time
00080032 TM Acquisition Time
00080033 TM Content Time
00080050 SH Accession Number
00080060 CS Modality
00080070 LO Manufacturer
00080080 LO Institution Name
00080090 PN Referring Physician's Name
00081010 SH Station Name
00081030 LO Study Description
0008103E LO Series Description
00081090 LO Manufacturer's Model Name
00100010 PN Patient's Name
00100020 LO Patient ID
00100030 DA Patient's Birth Date
00100040 CS Patient's Sex
00101010 AS Patient's Age
00101020 DS Patient's Size
00101030 DS Patient's Weight
00180015 CS Body Part Examined
00180050 DS Slice Thickness
00180070 IS Counts Accumulated
00180071 CS Acquisition Termination Condition
00181020 LO Software Versions
00181130 DS Table Height
00181140 CS Rotation Direction
00181142 DS Radial Position
00181143 DS Scan Arc
00181144 DS Angular Step
00181145 DS Center of Rotation Offset
00181242 IS Actual Frame Duration
00185100 CS Patient Position
0020000D UI Study Instance UID
0020000E UI Series Instance UID
00200010 SH Study ID
00200011 IS Series Number
00200013 IS Instance Number
00200032 DS Image Position (Patient)
00200037 DS Image Orientation (Patient)
00200052 UI Frame of Reference UID
00280002 US Samples per Pixel
00280004 CS Photometric Interpretation
00280008 IS Number of Frames
00280009 AT Frame Increment Pointer
00280010 US Rows
00280011 US Columns
00280030 DS Pixel Spacing
00280100 US Bits Allocated
00280101 US Bits Stored
00280102 US High Bit
00280103 US Pixel Representation
00281050 DS Window Center
00281051 DS Window Width
00281052 DS Rescale Intercept
00281053 DS Rescale Slope
00540011 US Number of Energy Windows
00540012 SQ Energy Window Information Sequence
00540013 SQ Energy Window Range Sequence
00540014 DS Energy Window Lower Limit
00540015 DS Energy Window Upper Limit
00540016 SQ Radiopharmaceutical Information Sequence
00540018 SH Energy Window Name
00540020 US Detector Vector
00540021 US Number of Detectors
00540022 SQ Detector Information Sequence
00540050 US Rotation Vector
00540051 US Number of Rotations
00540052 SQ Rotation Information Sequence
00540053 US Number of Frames in Rotation
00540200 DS Start Angle
00540400 SH Image ID
00541001 CS Units
7FE00010 OW Pixel Data";

        private static readonly Dictionary<int, string> s_entries = new Dictionary<int, string>();

        static Tags()
        {
            foreach (string line in Table.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                s_entries[Convert.ToInt32(line.Substring(0, 8), 16)] = line.Trim().Substring(9);
        }

        internal static string GetName(int tag)
        {
            string entry;
            return s_entries.TryGetValue(tag, out entry) ? entry.Substring(3) : "UnknownTag";
        }

        /// <summary>The VR of a tag in implicit VR: from the dictionary, UL for a group length, else UN.</summary>
        internal static int GetVR(int tag)
        {
            string entry;
            if (s_entries.TryGetValue(tag, out entry))
                return DcmElement.VR(entry);
            return DcmElement.VR((tag & 0xFFFF) == 0 ? "UL" : "UN");
        }
    }
}

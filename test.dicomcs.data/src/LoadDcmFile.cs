/*
 * Walks a directory and, for each file, parses it as DICOM up to the pixel data, reads five values
 * and appends one CSV row to a shared static writer. Four values come from the first item of the
 * RotationInfo element and NumberOfFrames from the top-level dataset. Main must construct
 * LoadDcmFile before walking, because the constructor opens the writer that write_to_output uses,
 * and must close it after the walk.
 */
using System;
using System.Text;
using org.dicomcs.data;
using System.IO;

namespace test.dicomcs.data
{
    public class LoadDcmFile
    {
        /// <summary>
        /// Counts files that produced a row; printed after each write as progress.
        /// </summary>
        private static int count = 0;
        public LoadDcmFile()
        {
            // Overwrites any existing output file; every write_to_output call depends on this
            // having run first.
            output = new StreamWriter(@"d:\output2.csv", false);
        }

        ~LoadDcmFile()
        {
        }

        public static void Load(string fileName)
        {
            Load(new FileInfo(fileName));
        }

        public static void Load(FileInfo file)
        {

            Stream ins = null;
            DcmParser dcmParser = null;
            Dataset ds = null;
            try
            {
                ins = new BufferedStream(new FileStream(file.FullName, FileMode.Open, FileAccess.Read));
                dcmParser = new DcmParser(ins);
                // A null result means the stream wasn't recognised, so the file gets "failed!" and
                // no row.
                FileFormat fileFormat = dcmParser.DetectFileFormat();

                if (fileFormat != null)
                {
                    ds = new Dataset();
                    dcmParser.DcmHandler = ds.DcmHandler;
                    // Parsing stops at PixelData, so only the elements before it are loaded into
                    // ds through its handler.
                    dcmParser.ParseDcmFile(fileFormat, Tags.PixelData);
                    DcmElement RotationInfo_0x00540052 = ds.Get(0x00540052);

                    // Files without this element are skipped silently: no row, and count is
                    // unchanged.
                    if (RotationInfo_0x00540052 == null)
                        return;

                    // Any of these may be null; write_to_output turns a null into an empty field.
                    DcmElement ActualFrameDuration_0x00181242 = RotationInfo_0x00540052.Item.Get(0x00181242);
                    DcmElement StartAngle_0x00540200 = RotationInfo_0x00540052.Item.Get(0x00540200);
                    DcmElement RadialPosition_0x00181142 = RotationInfo_0x00540052.Item.Get(0x00181142);
                    DcmElement NumberOfFrames_0x00280008 = ds.Get(0x00280008);
                    DcmElement ScanArc_0x00181143 = RotationInfo_0x00540052.Item.Get(0x00181143);

                    // This order sets the CSV column order after the file name.
                    DcmElement[] tags = { ActualFrameDuration_0x00181242, StartAngle_0x00540200, RadialPosition_0x00181142, NumberOfFrames_0x00280008, ScanArc_0x00181143 };
                    write_to_output(file.FullName, tags);

                    count++;
                    Console.WriteLine(count);
                }
                else
                {
                    Console.WriteLine("failed!");
                }
            }
            catch (Exception e)
            {
                // Exceptions are only printed, so Load returns normally and the caller can move
                // on.
                Console.WriteLine(e.StackTrace);
            }
            finally
            {
                if (ins != null)
                {
                    try
                    {
                        ins.Close();
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private static TextWriter output;
        public static void write_to_output(string fileName, DcmElement[] tags)
        {

            string str_tag;

            output.Write(fileName);
            foreach (DcmElement tag in tags)
            {
                // A null element still writes a comma, so every row keeps six columns, e.g.
                // "a.dcm,1,,3,4,5".
                str_tag = tag != null ? tag.GetString(Encoding.Unicode) : "";
                output.Write("," + str_tag);
            }
            output.WriteLine();

        }

        public static void Main()
        {

            LoadDcmFile loader = new LoadDcmFile();

            // The walker calls handler for each file it finds, and each call runs Load.
            DirWalker walker = new DirWalker("dcm", @"H:\solneza test\SOI logs 1.7.07 dynamic-tomo-2 repeated\Dynamic Tomo-2 repeated\dcm", new DirWalker.FileHandler(handler));
            walker.ProcessDirectory();

            // Closing flushes the buffered rows to disk.
            output.Close();
        }

        public static void handler(string fileFullPath, int fileCount)
        {
            Load(fileFullPath);
        }

    }
}

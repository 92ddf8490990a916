/*
 * Runs the DicomMan forms against sample files that each test copies into its own new temporary
 * folder. The helpers reach private fields and methods by reflection, answer message boxes from a
 * timer while a call is blocked on them, and type into grid cells the way a user would. Test
 * parallelization is turned off for the assembly, which matters because some tests change the
 * current directory, PATH and the set of open forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DicomMan;
using org.dicomcs.data;
using test.dicomcs.data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DicomMan.Tests
{
    public class Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh GUID-named folder;
        /// the constructor creates it and Dispose deletes it with everything in it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dicomman-" + Guid.NewGuid().ToString("N"));

        public Tests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>Copies a sample of tests/samples into the test's folder.</summary>
        private string Sample(string name, string folder = null)
        {
            string target = Path.Combine(folder ?? m_dir, name);
            // Samples are read from the samples folder beside the test assembly. File.Copy throws
            // if the target exists, so a name can be copied only once into a given folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples", name), target);
            return target;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Looks up the method by name at any visibility; an overloaded name makes GetMethod
            // throw, and a missing one gives null, so Invoke fails.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string field)
        {
            // Only non-public instance fields are searched, so a public field of that name would
            // not be found.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>Runs the action, answering each message box it shows; returns the boxes' texts.</summary>
        private static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread's message loop, which a modal message
            // box keeps pumping, so this handler runs every 50 ms while the action waits on a box.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Boxes are found by their form type name and their text is read from a private
                // field, so only boxes built by a class with those names are seen. The ToList copy
                // is needed because setting DialogResult closes the box, which changes OpenForms
                // during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The form's Text is the caption, so each entry reads "caption: message", for
                    // example "DICOM File Corruption !: Last Good Tag Before Corrupted Tag:
                    // (0010,0010)".
                    texts.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopping in finally keeps a failed action from leaving the timer answering boxes
                // shown later.
                timer.Stop();
            }
            return texts;
        }

        private static Main Load(string file)
        {
            Main main = new Main();
            main.Show();
            main.LoadDICOM(file);
            return main;
        }

        private static DataGridView Grid(Main main)
        {
            return Field<DataGridView>(main, "dataGridView1");
        }

        private static DataRow Row(Main main, string tag)
        {
            // Single throws unless exactly one row's Tag contains the text. Nested rows carry one
            // ">" per level, so "> (0018,1142)" would also match a row shown as ">> (0018,1142)";
            // callers must pass a string only one row holds.
            return ((DataTable)Grid(main).DataSource).Rows.Cast<DataRow>().Single(r => r["Tag"].ToString().Contains(tag));
        }

        /// <summary>Types a value into a row's Value cell as a user would.</summary>
        private static void Edit(Main main, string tag, string value)
        {
            DataGridView grid = Grid(main);
            // The grid row is taken at the data row's index in the table, which holds only while
            // the grid is unsorted.
            grid.CurrentCell = grid.Rows[((DataTable)grid.DataSource).Rows.IndexOf(Row(main, tag))].Cells["Value"];
            // BeginEdit(true) selects the cell's text, the assignment replaces it, and EndEdit
            // commits it through the grid's normal end-of-edit handling.
            grid.BeginEdit(true);
            grid.EditingControl.Text = value;
            grid.EndEdit();
        }

        [Fact]
        public void LoadDcmFileWritesRotationInformationOfEachFile()
        {
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = m_dir;
            try
            {
                // LoadDcmFile.Main takes no arguments, so the samples are placed in this folder
                // and the result is read from the CSV path below.
                string input = @"H:\solneza test\SOI logs 1.7.07 dynamic-tomo-2 repeated\Dynamic Tomo-2 repeated\dcm";
                Directory.CreateDirectory(input);
                // Of these four files, ct_norot.dcm and notdicom.dcm are expected to give no row,
                // hence the count of 2.
                foreach (string name in new[] { "nm_evr.dcm", "nm_ivr.dcm", "ct_norot.dcm", "notdicom.dcm" })
                    Sample(name, input);

                LoadDcmFile.Main();

                // Sorting makes the check independent of the order in which files are enumerated;
                // each row ends with the file name and five numbers.
                string[] rows = File.ReadAllLines(@"d:\output2.csv").OrderBy(r => r).ToArray();
                Assert.Equal(2, rows.Length);
                Assert.EndsWith("nm_evr.dcm,15000,180,210,32,360", rows[0]);
                Assert.EndsWith("nm_ivr.dcm,20000,90,198,64,180", rows[1]);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void MainShowsMetaDatasetAndSequenceRows()
        {
            string file = Sample("nm_evr.dcm");
            Main main = null;
            // While this read handle is open, loading must still succeed and show no box.
            using (File.OpenRead(file)) // another reader lets the file be read, not written
                Assert.Empty(Answering(DialogResult.OK, () => main = Load(file)));

            // The meta group element (0002,0010) appears as a row beside the dataset's own
            // elements.
            Assert.Equal("UI|1.2.840.10008.1.2.1", Row(main, "(0002,0010)")["Type"] + "|" + Row(main, "(0002,0010)")["Value"]);
            // Skip(1) drops the Tag column; the expected Name value begins with a space.
            Assert.Equal(" Patient's Name|PN|Doe^Jane", string.Join("|", Row(main, "(0010,0010)").ItemArray.Skip(1)));
            Assert.Equal("Private Tag", Row(main, "(0029,1010)")["Name"]);
            // A sequence row shows its item count, and elements inside it are shown with a deeper
            // ">" prefix.
            Assert.Equal("2 items", Row(main, "> (0054,0012)")["Value"]);
            Assert.Equal("126", Row(main, ">>>> (0054,0014)")["Value"]);
            Assert.Equal("210\\215\\220", Row(main, ">> (0018,1142)")["Value"]);
            Assert.Equal("4", main.getTagValue(Field<Dataset>(main, "m_dataSet").Get(0x00280010)));
            main.Close();
        }

        [Fact]
        public void MainReportsCorruptedFilesAndPassesOverOthers()
        {
            Main main = null;
            List<string> boxes = Answering(DialogResult.OK, () => main = Load(Sample("corrupt.dcm")));

            // A corrupt file shows one box naming the last good tag, and the grid ends at that
            // tag's row.
            Assert.Equal(new[] { "DICOM File Corruption !: Last Good Tag Before Corrupted Tag: (0010,0010)" }, boxes);
            Assert.EndsWith("(0010,0010)", ((DataTable)Grid(main).DataSource).Rows.Cast<DataRow>().Last()["Tag"].ToString());
            main.Close();

            boxes = Answering(DialogResult.OK, () => main = Load(Sample("notdicom.dcm")));

            // A non-DICOM file shows no box and leaves the grid without a data source; the search
            // that follows must then work on an empty grid without throwing.
            Assert.Empty(boxes);
            Assert.Null(Grid(main).DataSource);
            main.findInDGV("Doe", false, false, false);
            main.Close();
        }

        [Fact]
        public void FindColoursTheMatchingRows()
        {
            Main main = Load(Sample("nm_evr.dcm"));

            main.findInDGV("energy window", false, false, false);

            // A match is recognised by the row's GreenYellow background; Cells[0] is the tag
            // column, trimmed of padding.
            List<string> found = Grid(main).Rows.Cast<DataGridViewRow>()
                .Where(r => r.DefaultCellStyle.BackColor == Color.GreenYellow).Select(r => r.Cells[0].Value.ToString().Trim()).ToList();
            Assert.Equal(new[] { "> (0054,0012)", ">> (0054,0013)", ">>>> (0054,0014)", ">>>> (0054,0015)" }, found);
            main.Close();
        }

        [Fact]
        public void SearchStringHonoursCaseAndWholeWord()
        {
            // With the first flag true, "doe" matches "Doe", so that flag makes the search ignore
            // case.
            Assert.True(SearchFiles.SearchString("doe", "Doe^Jane", true, false));
            Assert.False(SearchFiles.SearchString("doe", "Doe^Jane", false, false));
            // "Jan" fails as a whole word inside "Jane", while "Jane" passes after "^", so "^"
            // counts as a word boundary.
            Assert.False(SearchFiles.SearchString("Jan", "Doe^Jane", false, true));
            Assert.True(SearchFiles.SearchString("Jane", "Doe^Jane", false, true));
            // "ane" first occurs inside "Jane" but still matches as a word, so later occurrences
            // are checked too.
            Assert.True(SearchFiles.SearchString("ane", "Jane ane", false, true));
        }

        [Fact]
        public void SearchFilesListsTheFilesHoldingTheText()
        {
            Sample("nm_evr.dcm");
            Sample("notdicom.dcm");
            string sub = Directory.CreateDirectory(Path.Combine(m_dir, "sub")).FullName;
            string ct = Sample("ct_norot.dcm", sub);
            SearchFiles search = new SearchFiles(new Rectangle(0, 0, 800, 600), Point.Empty);
            Field<TextBox>(search, "folder").Text = m_dir;
            // Only ct_norot.dcm, placed in a subfolder, is expected to hold this text, so the
            // search must go into subfolders and pass over notdicom.dcm.
            Field<TextBox>(search, "textToFind").Text = "poe^edgar";

            Call(search, "searchButton_Click", null, EventArgs.Empty);

            // The list is expected to hold the full path of each found file.
            Assert.Equal(new object[] { ct }, Field<ListBox>(search, "filesFound").Items.Cast<object>());
        }

        [Fact]
        public void SaveWritesEditedValuesAndKeepsThePixelData()
        {
            string file = Sample("nm_evr.dcm");
            byte[] original = File.ReadAllBytes(file);
            Main main = Load(file);
            Edit(main, "(0010,0010)", "Smith^John");
            Edit(main, "(0028,0010)", "8");
            // Loading a non-DICOM file fails, so the edited nm_evr.dcm stays loaded and is the
            // file saved.
            main.LoadDICOM(Sample("notdicom.dcm")); // fails to load, so the edited file stays loaded

            // Yes answers both boxes of the save; the second box's last line names a further
            // backup file.
            List<string> boxes = Answering(DialogResult.Yes, () => Call(main, "saveToolStripButton_Click", null, EventArgs.Empty));
            main.Close();

            Assert.Equal(2, boxes.Count);
            // Both the ".bak" copy and the backup named in the box must hold the original bytes.
            Assert.Equal(original, File.ReadAllBytes(file + ".bak"));
            string backup = boxes[1].Split('\n').Last();
            Assert.Equal(original, File.ReadAllBytes(backup));
            File.Delete(backup);
            byte[] saved = File.ReadAllBytes(file);
            // The last 40 bytes, where the pixel data ends, must come out unchanged.
            Assert.Equal(original.Skip(original.Length - 40), saved.Skip(saved.Length - 40));
            main = Load(file);
            Assert.Equal("Smith^John", Row(main, "(0010,0010)")["Value"]);
            Assert.Equal("8", Row(main, "(0028,0010)")["Value"]);
            main.Close();
        }

        [Fact]
        public void AnIllegalNumberIsRefusedAndChangesNothing()
        {
            Main main = Load(Sample("nm_evr.dcm"));

            // "abc" is not a number for the US element Rows, so a box is shown and the dataset
            // keeps 4.
            List<string> boxes = Answering(DialogResult.OK, () => Edit(main, "(0028,0010)", "abc"));

            Assert.Equal(new[] { "DICOM file update: Illegal value set to DICOM tag" }, boxes);
            Assert.Equal("4", Field<Dataset>(main, "m_dataSet").Get(0x00280010).GetString(null));
            main.Close();
        }

        [Fact]
        public void SaveAsTextWritesTheReport()
        {
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            // Puts the stubs folder four levels above the test output ahead of the process's PATH;
            // the change is not undone after the test.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Main main = Load(Sample("nm_evr.dcm"));
            // Emptying Modality lets the last check see its CS line followed straight by the next
            // tag, with no value between them.
            Edit(main, "(0008,0060)", "");

            Call(main, "saveAsText_Click", null, EventArgs.Empty);
            main.Close();

            // The report is written to a DICOMText folder beside the executable, named after the
            // DICOM file plus ".txt".
            string report = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\DICOMText\\nm_evr.dcm.txt");
            Assert.Matches(@"\(0010,0010\) +Patient's Name +PN +\|Doe\^Jane\|", report);
            Assert.Contains("<Sequence: Item 101  (0054,0012)>", report);
            Assert.Matches(@"Modality +CS\s+\(0008,0070\)", report);
        }
    }
}

/*
 * Searches the .dcm and .tdb files of a folder tree for a text. searchButton_Click walks the
 * files, fileHoldsText parses each one into a Dataset, and datasetHoldsText matches the text
 * against every element of the file meta information and of the dataset, going down into sequence
 * items. The Match case and Whole word boxes are read as they stand when each element is matched.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using org.dicomcs.data;

namespace DicomMan
{
    /// <summary>
    /// Lists the DICOM files of a folder and its subfolders that hold a text; a double-click opens
    /// the file in a new window with the text highlighted.
    /// </summary>
    public partial class SearchFiles : Form
    {
        public SearchFiles(Rectangle ownerRectangle, Point ownerLocation)
        {
            InitializeComponent();
            Location = new Point(ownerLocation.X + (ownerRectangle.Width - Width) / 2, ownerLocation.Y + (ownerRectangle.Height - Height) / 2);
        }

        /// <summary>
        /// Whether str holds text. With wholeWord, only a match with no letter or digit right before
        /// or after it counts.
        /// </summary>
        public static bool SearchString(string text, string str, bool ignoreCase, bool wholeWord)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Each next search starts one character after the last match, so overlapping matches
            // are tried too. With wholeWord, "ab" in "xab abc" fails at 1 because 'x' comes before
            // it and fails at 4 because 'c' comes after it, so the result is false.
            for (int i = str.IndexOf(text, comparison); i >= 0; i = str.IndexOf(text, i + 1, comparison))
            {
                int end = i + text.Length;
                if (!wholeWord || ((i == 0 || !char.IsLetterOrDigit(str[i - 1])) && (end == str.Length || !char.IsLetterOrDigit(str[end]))))
                    return true;
            }
            return false;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            // The dialog opens at the typed folder, and the path is copied back only on OK, so
            // Cancel keeps the typed text.
            folderDialog.SelectedPath = folder.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
                folder.Text = folderDialog.SelectedPath;
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            string text = textToFind.Text.Trim();
            // The list is cleared before the empty check, so a blank or whitespace-only text just
            // empties the results.
            filesFound.Items.Clear();
            if (text == string.Empty)
                return;
            if (!Directory.Exists(folder.Text))
            {
                MessageBox.Show("No such folder: " + folder.Text, "Find Text In Files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (string file in Directory.GetFiles(folder.Text, "*.*", SearchOption.AllDirectories))
            {
                // ToLower makes the extension test ignore case, so "A.DCM" is searched too.
                string extension = Path.GetExtension(file).ToLower();
                if ((extension == ".dcm" || extension == ".tdb") && fileHoldsText(file, text))
                    filesFound.Items.Add(file);
            }
            if (filesFound.Items.Count == 0)
                MessageBox.Show("No file holds: " + text, "Find Text In Files", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads the file up to PixelData as Main.LoadDICOM does; a file that is not DICOM holds
        /// nothing, and a corrupted one is searched up to its last good tag.
        /// </summary>
        private bool fileHoldsText(string fileName, string text)
        {
            Dataset dataSet = new Dataset();
            using (Stream ins = new BufferedStream(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
            {
                DcmParser parser = new DcmParser(ins);
                FileFormat fileFormat = parser.DetectFileFormat();
                // A null format means the parser did not recognise the stream, and the file counts
                // as not holding the text.
                if (fileFormat == null)
                    return false;
                // The handler must be set before parsing so that each element read lands in
                // dataSet.
                parser.DcmHandler = dataSet.DcmHandler;
                try
                {
                    // Stopping at PixelData keeps the image bytes out of the search. Elements that
                    // were already handed to dataSet stay there after the exception is caught.
                    parser.ParseDcmFile(fileFormat, Tags.PixelData);
                }
                catch (StackOverflowException)
                {
                }
            }
            // The file meta information is searched first, and || stops at the first part that
            // holds the text.
            return datasetHoldsText(dataSet.GetFileMetaInfo(), text) || datasetHoldsText(dataSet, text);
        }

        private bool datasetHoldsText(Dataset dataSet, string text)
        {
            // The match runs on the element's ToString text rather than on its value bytes.
            foreach (DcmElement elm in dataSet)
            {
                if (SearchString(text, elm.ToString(), !matchCase.Checked, wholeWord.Checked))
                    return true;
                SQElement sq = elm as SQElement;
                // For an element that is not a sequence, sq is null and the loop does not run. For
                // a sequence, each item is searched recursively at any depth, and the first hit
                // ends the search.
                for (int item = 0; sq != null && item < sq.vm(); item++)
                {
                    if (datasetHoldsText(sq.GetItem(item), text))
                        return true;
                }
            }
            return false;
        }

        private void filesFound_DoubleClick(object sender, EventArgs e)
        {
            if (filesFound.SelectedItem == null)
                return;
            // Each double-click opens a separate Main window, and this dialog stays open.
            Main main = new Main();
            main.setTextToSearchOnBegin(textToFind.Text);
            main.LoadDICOM(filesFound.SelectedItem.ToString());
            main.Show();
        }
    }
}

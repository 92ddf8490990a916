/*
 * Shows a DICOM file's elements as Tag, Name, Type and Value rows in an editable grid, writes cell
 * edits back into the parsed dataset, saves that dataset over the file with two backups, searches
 * the grid, and exports it as a text report. Loading, whether from the open dialog, a file drop or
 * a caller, parses the file with the org.dicomcs parser up to the pixel data, builds one DataTable
 * row per element from the element's ToString text, and maps each row's Tag text to its element in
 * m_tagToDCMElement. CellEndEdit finds the element through that map and calls the Put method that
 * matches the row's Type. Save re-parses a .bak copy to reach its pixel data, then writes the
 * edited dataset and that pixel data over the original. m_dataSet, m_fileName, m_ins and m_parser
 * are set by a load and reused by save, and the two setters must run before the form is first
 * shown for Main_Shown to act on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using org.dicomcs.data;
using org.dicomcs.util;

namespace DicomMan
{
    public partial class Main : Form
    {
        /// <summary>
        /// Appended to the window title with the format "#.0" (1.2 shows as "1.2") and passed to
        /// the About window.
        /// </summary>
        private const double VER = 1.2;

        /// <summary>
        /// Static, so it is shared by every Main instance and holds the value given to the most
        /// recently constructed form.
        /// </summary>
        private static bool m_isTrialVersion = false;

        private string m_applicationName = string.Empty;

        /// <summary>
        /// Searched for once, in Main_Shown, when it is not empty.
        /// </summary>
        private string m_textToSearch = string.Empty;

        /// <summary>
        /// Tag text of the row last highlighted as corrupted; Main_Shown highlights the first row
        /// whose Tag cell contains it again, without a popup.
        /// </summary>
        private string m_errorTag = string.Empty;

        /// <summary>
        /// Keyed by the edited row's Tag text and holding the last value entered for it; a new edit
        /// of the same tag replaces the older entry.
        /// </summary>
        private System.Collections.Hashtable m_updatedTagsList = new System.Collections.Hashtable();

        /// <summary>
        /// Keys are the lower-cased, trimmed Tag column text, including any inset such as
        /// "&gt;&gt;", and values are the DcmElement; when two rows give the same key, the first
        /// element is kept.
        /// </summary>
        private System.Collections.Hashtable m_tagToDCMElement = new System.Collections.Hashtable();

        /// <summary>
        /// Edited by CellEndEdit through its Put methods and written out by save.
        /// </summary>
        private org.dicomcs.data.Dataset m_dataSet = null;

        /// <summary>
        /// Open on the loaded file during a load, and on the .bak copy during a save; each of those
        /// closes it in a finally block.
        /// </summary>
        private Stream m_ins = null; // for resource cleanup

        /// <summary>
        /// Save depends on where this parser stops reading: at the PixelData tag, with the stream
        /// positioned at that element's value.
        /// </summary>
        private DcmParser m_parser = null;

        /// <summary>
        /// Full path of the loaded file; save overwrites it and derives both backup names from it.
        /// </summary>
        private string m_fileName = string.Empty;

        /// <summary>
        /// Matches LoadDICOM(string) so a drop can queue the load through BeginInvoke.
        /// </summary>
        private delegate void LoadDICOMFnc(string fileName);

        /// <summary>
        /// Parameterless construction gives a form created with isTrial set to true.
        /// </summary>
        public Main():
            this(true)
        { }

        /// <summary>
        /// InitializeComponent must run first because it sets Text to "DICOM Manager"; the title
        /// then becomes "DICOM Manager Ver 1.2".
        /// </summary>
        public Main(bool isTrial)
        {
            InitializeComponent();
            m_isTrialVersion = isTrial;
            Text = Text + " Ver " + VER.ToString("#.0");
        }

        public void setApplicationToOpen(string app)
        {
            m_applicationName = app;
        }

        /// <summary>
        /// Has effect only if called before the form is shown, because Main_Shown reads the text
        /// once.
        /// </summary>
        public void setTextToSearchOnBegin(string text)
        {
            m_textToSearch = text;
        }

        /// <summary>
        /// Lists the first item of a sequence beneath its header row. The item count is read from
        /// the element's ToString text: the characters after the first '[' up to the next space, so
        /// "x[3 y" gives 3. If the count does not parse it stays 0 and nothing is listed. Only item
        /// 0 is walked, even when the count is larger. A nested sequence gets its own header row
        /// one level deeper and then recurses; plain elements are shown at the current level.
        /// </summary>
        private void displaySequence(SQElement elm, System.Data.DataTable dt,int seqLevel)
        {
            int noOfSeq = 0;
            String err = string.Empty;
            string elmString = elm.ToString();
            elmString = elmString.Substring(elmString.IndexOf("[") + 1);
            string[] arr = elmString.Split(new char[] { ' ' });
            elmString = arr[0];
            int.TryParse(elmString, out noOfSeq);
            if (noOfSeq > 0)
            {
                foreach (org.dicomcs.data.DcmElement elm1 in elm.GetItem(0))
                {
                    if (elm1 is SQElement)
                    {
                        displaySQElement(elm1, dt, seqLevel + 1);
                        displaySequence((SQElement)elm1, dt, seqLevel + 1);
                    }
                    else
                        displayElement(elm1, dt, ref err, seqLevel);
                }
            }
        }

        /// <summary>
        /// Lists every item of a sequence, from index 0 to vm() - 1, with a fixed "
        /// &gt;&gt;&gt;&gt; " prefix in place of the level-based inset that displayElement builds.
        /// </summary>
        private void displayInnerSequence(SQElement elm, System.Data.DataTable dt)
        {
            int noOfSeq = elm.vm();
            for (int seq = 0; seq < noOfSeq; seq++)
            {
                foreach (org.dicomcs.data.DcmElement elm2 in elm.GetItem(seq))
                {
                    string toString = elm2.ToString();
                    string tag,tagDescription, vr, tagValue,tagVR;
                    // Splits the element text the same way displayElement does. For example,
                    // "(0010,0010)Name,PN,a,b,[Val]" gives the tag "(0010,0010)", the name "Name",
                    // the type "PN" and the value "Val". Only the fifth comma-separated field
                    // becomes the value, so any text after a further comma is dropped.
                    tagVR = toString.Substring(0, toString.IndexOf(")") + 1);
                    tag = "        >>>> " + tagVR;
                    String temp = toString.Substring(tagVR.Length);
                    tagDescription = toString.Substring(tagVR.Length, toString.IndexOf(',', tagVR.Length) - tagVR.Length);
                    string[] arr = temp.Split(new char[] { ',' });
                    vr = arr[1];
                    if (tagDescription.Contains("UnknownTag"))
                        tagDescription = "Private Tag";
                    if (vr.Contains("SQ"))
                        vr = "SQ";
                    if (arr.Length > 4)
                        tagValue = arr[4];
                    else
                        tagValue = " ";
                    System.Data.DataRow dr = dt.NewRow();
                    dr["Tag"] = tag.ToUpper();
                    dr["Name"] = tagDescription;
                    dr["Type"] = vr;
                    dr["Value"] = tagValue.Replace('[',' ').Replace(']',' ').Trim();

                    dt.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the loaded file and the grid untouched.
        /// </summary>
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            openFileDialog1.Filter = "DICOM Files (*.dcm;*.tdb)|*.dcm;*.tdb|All Files (*.*)|*.*";
            openFileDialog1.Title = "Type File";

            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;
            
           
            LoadDICOM(openFileDialog1.FileName);
        }

        /// <summary>
        /// The status text and the search and save-as-text controls are set before the load is
        /// tried, so they stay enabled even when the file fails to load. Any exception from the
        /// FileInfo overload becomes a "Non DICOM File" message box.
        /// </summary>
        public void LoadDICOM(string fileName)
        {
            toolStripStatusLabel1.Text = "File Path: " + Path.GetDirectoryName(fileName) + ", Name: " + Path.GetFileName(fileName) ;
            searchToolStripButton.Enabled = true;
            findToolStripMenuItem.Enabled = true;
            saveAsText.Enabled = true;
            try
            {
                LoadDICOM(new FileInfo(fileName));
            }catch(Exception)
            {
                MessageBox.Show("Failed to open file:\n\n" + fileName, "Non DICOM File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Parses the file, fills a new DataTable with meta-information rows and then dataset rows,
        /// binds the table to the grid, and highlights corrupted tags. currentLine counts the rows
        /// reached so far: one for each element, plus vm() for a sequence. A sequence with vm() 2
        /// therefore advances it by 3. Exceptions other than the one caught around the parse reach
        /// the caller, after the finally block has closed the stream.
        /// </summary>
        public void LoadDICOM(FileInfo file) 
        {
            DataTable dt = new DataTable();
            string errTagMeta = string.Empty;
            string errTagData = string.Empty;
            string errTagIns = string.Empty;
            string currErrTag = string.Empty;

            int currentLine = 0;
            int errorLine = 0;
            
            try
            {
                // The file is opened for reading only, so read-only files load too. It stays open
                // until the finally block below closes it.
                m_ins = new BufferedStream(new FileStream(file.FullName, FileMode.Open, FileAccess.Read));
                m_parser = new DcmParser(m_ins);
                // A null format means the parser did not recognise the file; the method then only
                // logs "failed!" and closes the stream, leaving the grid and dataset as they were.
                FileFormat fileFormat = m_parser.DetectFileFormat();
                if (fileFormat != null)
                {
                    org.dicomcs.data.Dataset dataSet = new org.dicomcs.data.Dataset();
                    m_parser.DcmHandler = dataSet.DcmHandler;
                    try
                    {
                        // Parsing stops at the PixelData tag, so the pixel data is not read into
                        // the dataset and the grid shows only the elements before it.
                        m_parser.ParseDcmFile(fileFormat, org.dicomcs.data.Tags.PixelData);
                    }
                    catch (StackOverflowException so) // Detect file corruption
                    {
                        // The exception's Source text is read as a tag number, with the group in
                        // the upper 16 bits and the element in the lower 16. For example,
                        // 0x00100010 formats as "(0010,0010)". Source text that does not parse
                        // gives "(0000,0000)".
                        int tg = 0;
                        int.TryParse(so.Source, out tg);
                        string hex = string.Format("({0:X4},{1:X4})", tg >> 16, tg & 0X00FFFF);
                        System.Console.WriteLine(so.StackTrace);
                        errTagIns = hex;
                    }
                    // The file and its dataset replace the loaded ones only once it has parsed, so a
                    // file that fails to load leaves the loaded one to be saved.
                    m_dataSet = dataSet;
                    m_fileName = file.FullName;
                    
                    System.Data.DataColumn dcTag = new System.Data.DataColumn();
                    dcTag.ColumnName = "Tag";
                    dt.Columns.Add(dcTag);

                    System.Data.DataColumn dcName = new System.Data.DataColumn();
                    dcName.ColumnName = "Name";
                    dt.Columns.Add(dcName);

                    System.Data.DataColumn dcType = new System.Data.DataColumn();
                    dcType.ColumnName = "Type";
                    dt.Columns.Add(dcType);

                    System.Data.DataColumn dcValue = new System.Data.DataColumn();
                    dcValue.ColumnName = "Value";
                    dt.Columns.Add(dcValue);

                    // Meta-information elements come first, so their rows sit at the top of the
                    // grid, above the dataset's rows.
                    foreach (org.dicomcs.data.DcmElement currTag in m_dataSet.GetFileMetaInfo())
                    {
                        if (currTag is SQElement) // Sequence
                        {
                            displaySQElement(currTag, dt, 1);
                            displaySequence((SQElement)currTag, dt,1);
                            currentLine += currTag.vm();
                        }
                        else
                        {
                            errTagMeta = displayElement(currTag, dt, ref currErrTag, 0);
                        }
                        currentLine++;
                        // currErrTag holds the Tag text that displayElement last wrote, which is
                        // the same text that CellEndEdit later lower-cases and looks up in
                        // m_tagToDCMElement.
                        if (currErrTag.ToLower().Contains(errTagIns.ToLower()))
                            errorLine = currentLine;
                        if (!m_tagToDCMElement.Contains(currErrTag.ToLower().Trim()))
                        {
                            m_tagToDCMElement.Add(currErrTag.ToLower().Trim(), currTag);
                        }
                    }   

                    foreach (org.dicomcs.data.DcmElement currTag in m_dataSet)
                    {
                        if (currTag is SQElement)
                        {
                            displaySQElement(currTag, dt,1);
                            displaySequence((SQElement)currTag, dt,1);
                            currentLine += currTag.vm();
                        }
                        else
                        {
                            errTagData = displayElement(currTag, dt, ref currErrTag, 0);
                        }
                        currentLine++;
                        if (currErrTag.ToLower().Contains(errTagIns.ToLower()))
                            errorLine = currentLine;
                        if (!m_tagToDCMElement.Contains(currErrTag.ToLower().Trim()))
                        {
                            m_tagToDCMElement.Add(currErrTag.ToLower().Trim(), currTag);
                        }
                    }   

                    // The four columns are Tag, Name, Type and Value, in that order. Sorting is
                    // turned off so grid row indices stay in the table's order, which findInDGV
                    // and the corruption highlighting rely on.
                    dataGridView1.DataSource = dt;
                    dataGridView1.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView1.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView1.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView1.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;

                    // Tags found by displayElement are highlighted at the row that currentLine has
                    // reached and shown in a popup; the tag from a caught parse failure is
                    // highlighted at errorLine, with its own message in place of the popup.
                    if (errTagMeta != string.Empty)
                        diaplayCurruptedTagMessage(errTagMeta,currentLine);
                    if (errTagData != string.Empty)
                        diaplayCurruptedTagMessage(errTagData, currentLine);
                    if (errTagIns != string.Empty)
                    {
                        diaplayCurruptedTagMessage(errTagIns, errorLine, false);
                        MessageBox.Show("Last Good Tag Before Corrupted Tag: " + errTagIns, "DICOM File Corruption !", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    Console.WriteLine("success!");
                }
                else
                {
                    Console.WriteLine("failed!");
                }
            }
            finally
            {
                // The stream is closed even when parsing throws; an IOException while closing is
                // only written to the console.
                if (m_ins != null)
                try { m_ins.Close(); }
                catch (IOException ioe)
                {
                    Console.WriteLine(ioe.ToString());
                }
            }
        }

        /// <summary>
        /// Highlights the row with a popup.
        /// </summary>
        private void diaplayCurruptedTagMessage(string tag, int line)
        {
            diaplayCurruptedTagMessage(tag, line, true);
        }

        /// <summary>
        /// Colours row `line` pink, scrolls it to the top and remembers the tag for Main_Shown.
        /// `line` must be a valid grid row index, or the indexer throws.
        /// </summary>
        private void diaplayCurruptedTagMessage(string tag,int line, bool showPopup)
        {
            m_errorTag = tag;
            dataGridView1.Rows[line].DefaultCellStyle.BackColor = System.Drawing.Color.LightPink;
            dataGridView1.FirstDisplayedScrollingRowIndex = line;
            if (showPopup)
                MessageBox.Show("Corrupted Tag: " + tag, "DICOM File Corruption !", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Adds one row for a non-sequence element and returns its Tag text if the element's text
        /// contains a NUL character, or an empty string otherwise. The inset is seqLevel*2 spaces
        /// followed by seqLevel "&gt;&gt;" pairs, so level 0 gives " (0008,0016)" and level 2 gives
        /// "    &gt;&gt;&gt;&gt; (0008,0016)". tagRef receives the Tag text before upper-casing;
        /// lookups lower-case both sides, so it still matches the stored row.
        /// </summary>
        private string displayElement(org.dicomcs.data.DcmElement elm,System.Data.DataTable dt,ref string tagRef,int seqLevel)
        {
            string errTag = string.Empty;
            string tagDescription, tagVR;
            String elmString = elm.ToString();
            tagVR = elmString.Substring(0,elmString.IndexOf(")") + 1);
            String temp = elmString.Substring(tagVR.Length);

            tagDescription = elmString.Substring(tagVR.Length, elmString.IndexOf(',', tagVR.Length) - tagVR.Length);
            string seqInset = string.Empty;
            for (int i = 0; i < seqLevel*2; i++) // inset
                seqInset += " ";
            for(int i=0;i<seqLevel;i++)
                seqInset += ">>";
            tagVR = seqInset + " " + tagVR;
            string[] arr = temp.Split(new char[]{','});
            string vr = arr[1];
            if (tagDescription.Contains("UnknownTag"))
                tagDescription = "Private Tag";
            // A type containing "SQ" is shortened to exactly "SQ", which is the text saveAsText
            // checks to start a sequence heading.
            if (vr.Contains("SQ"))
            {
                vr = "SQ";
                tagVR = "> " + tagVR;
            }
            string tagValue;
            if (arr.Length > 4)
                tagValue = arr[4];
            else
                tagValue = " ";
            System.Data.DataRow dr = dt.NewRow();
            dr["Tag"] = tagVR.ToUpper();
            dr["Name"] = tagDescription;
            dr["Type"] = vr;
            dr["Value"] = tagValue.Replace('[',' ').Replace(']', ' ').Trim();

            if (elmString.Contains("\0"))
                errTag = tagVR;
            dt.Rows.Add(dr);
            tagRef = tagVR;
            return errTag;
        }

        /// <summary>
        /// Adds the header row for a sequence. Its inset is (seqLevel-1)*2 spaces and seqLevel
        /// single '&gt;' characters, so level 1 gives "&gt; (0008,1110)" and level 2 gives "
        /// &gt;&gt; (0008,1110)". The rest of the row is split out the same way as in
        /// displayElement.
        /// </summary>
        private string displaySQElement(org.dicomcs.data.DcmElement elm, System.Data.DataTable dt, int seqLevel)
        {
            string errTag = string.Empty;
            string tagDescription, tagVR;
            String elmString = elm.ToString();
            string seqInset = string.Empty;
            for (int i = 0; i < (seqLevel-1) * 2; i++) // inset
                seqInset += " ";
            for (int i = 0; i < seqLevel; i++)
                seqInset += ">";

            tagVR = elmString.Substring(0, elmString.IndexOf(")") + 1);
            String temp = elmString.Substring(tagVR.Length);

            tagDescription = elmString.Substring(tagVR.Length, elmString.IndexOf(',', tagVR.Length) - tagVR.Length);
            tagVR = seqInset + " " + tagVR;
            string[] arr = temp.Split(new char[] { ',' });
            string vr = arr[1];
            if (tagDescription.Contains("UnknownTag"))
                tagDescription = "Private Tag";
            if (vr.Contains("SQ"))
            {
                vr = "SQ";
            }
            string tagValue;
            if (arr.Length > 4)
                tagValue = arr[4];
            else
                tagValue = " ";
            System.Data.DataRow dr = dt.NewRow();
            dr["Tag"] = tagVR.ToUpper();
            dr["Name"] = tagDescription;
            dr["Type"] = vr;
            dr["Value"] = tagValue.Replace('[',' ').Replace(']', ' ').Trim();

            if (elmString.Contains("\0"))
                errTag = tagVR;

            dt.Rows.Add(dr);
            return errTag;
        }

        /// <summary>
        /// Only the first dropped path is loaded. BeginInvoke queues the load on the UI thread to
        /// run after this handler returns, so parsing and any message boxes happen after the drop
        /// has finished.
        /// </summary>
        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
            {
                string[] arr = ((string[])e.Data.GetData(DataFormats.FileDrop));
                try
                {
                    LoadDICOMFnc fnc = new LoadDICOMFnc(LoadDICOM);
                    this.BeginInvoke(fnc, new object[] { arr[0] });

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Drops on the form itself take the same path as drops on the grid.
        /// </summary>
        private void Main_DragDrop(object sender, DragEventArgs e)
        {
            dataGridView1_DragDrop(sender, e);
        }

        /// <summary>
        /// The Copy effect lets file drops through to DragDrop; any other data gets None, so no
        /// drop is raised for it.
        /// </summary>
        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The dialog is modal, so the search runs only after it closes, using the options it
        /// returns.
        /// </summary>
        private void searchToolStripButton_Click(object sender, EventArgs e)
        {
            Searchitems si = new Searchitems(this.ClientRectangle, this.Location);
            si.ShowDialog();

            findInDGV(si.getTextToFind(), si.isMatchCase(), si.isClearPrevSearches(), si.isWholeWord());
        }

        /// <summary>
        /// Walks the DataTable rows and the grid rows together through the same index, which relies
        /// on the grid showing the table unsorted. Every cell of a row is tested, and any match
        /// turns the whole row green-yellow. The third argument to SearchString is the inverse of
        /// isMatchCase. Clearing resets only rows that are green-yellow, so pink corruption rows
        /// keep their colour. The first matching row is scrolled to the top; with no match, a
        /// message box appears.
        /// </summary>
        public void findInDGV(string text, bool isMatchCase, bool isClear, bool isWholeWord)
        {
            System.Data.DataTable dt = (System.Data.DataTable)dataGridView1.DataSource;
            int count = 0;
            int size = 0;
            int firstFound = -1;
            // Whitespace-only search text, or no file loaded, returns silently, with no "No match"
            // message.
            text = text.Trim();
            if (text == string.Empty || dt == null)
                return;

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                size = dr.ItemArray.Length;
                if (isClear && dataGridView1.Rows[count].DefaultCellStyle.BackColor == System.Drawing.Color.GreenYellow)
                    dataGridView1.Rows[count].DefaultCellStyle.BackColor = Color.White;
                foreach (string str in dr.ItemArray)
                {
                    if (SearchFiles.SearchString(text, str, !isMatchCase, isWholeWord))
                    {
                        dataGridView1.Rows[count].DefaultCellStyle.BackColor = System.Drawing.Color.GreenYellow;
                        if (firstFound == -1)
                            firstFound = count;
                    }
                }
                count++;
            }

            if (firstFound > -1)
                dataGridView1.FirstDisplayedScrollingRowIndex = firstFound;
            else
                MessageBox.Show("No match found", "Search For Text", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The search button handler is called with null event args.
        /// </summary>
        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            searchToolStripButton_Click(sender, null);
        }

        /// <summary>
        /// The open button handler is called with null event args.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openToolStripButton_Click(sender, null);
        }

        /// <summary>
        /// Fits the grid into the space left below the menu and tool strips and above the status
        /// strip. With the designer sizes this gives 744 - 24 - 25 - 22 - 5 = 668.
        /// </summary>
        private void Main_Resize(object sender, EventArgs e)
        {
            dataGridView1.Height = ClientSize.Height - menuStrip1.Height - toolStrip1.Height - statusStrip1.Height-5;
            dataGridView1.Width = ClientSize.Width;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Shown as a modeless window, so the main form stays usable while it is open.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About about = new About(this.ClientRectangle, Location);
            about.setInformation(VER);
            about.Show();
        }

        /// <summary>
        /// The find-in-files window is modeless and is shown only if this form has not been
        /// disposed.
        /// </summary>
        private void toolStripFindInFilesBtn_Click(object sender, EventArgs e)
        {
            SearchFiles sf = new SearchFiles(this.ClientRectangle, Location);
            if(!this.IsDisposed)
                sf.Show();
        }

        /// <summary>
        /// Runs when the form is first shown. It runs the startup search, then highlights again,
        /// without a popup, the first row whose Tag cell contains the remembered corrupted tag.
        /// Rows with a null Tag cell are skipped while counting.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            int index = 0;

            if (m_textToSearch != string.Empty)
            {
                findInDGV(m_textToSearch, false, false, false);
            }
            
            if (m_errorTag != string.Empty)
            {
                foreach (System.Windows.Forms.DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Cells[0].Value != null &&
                        row.Cells[0].Value.ToString().Contains(m_errorTag))
                    {
                        diaplayCurruptedTagMessage(m_errorTag, index, false);
                        break;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Enables both save controls once the bound DataRow is Modified or Added, and records the
        /// edit. It then finds the element by the row's lower-cased, trimmed Tag text and writes
        /// the cell text through the Put method named by the row's current Type text. Types outside
        /// the switch, such as SQ, change nothing and show no message. An exception from a Put
        /// method shows the "Illegal value" message, and the grid keeps the text that was typed.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = (System.Windows.Forms.DataGridView)sender;
            System.Windows.Forms.DataGridViewRow currRow = dgv.CurrentRow;
            System.Data.DataRowView drv = (System.Data.DataRowView)currRow.DataBoundItem;
            System.Data.DataRow currDR = drv.Row;
            try
            {
                if (currDR.RowState == System.Data.DataRowState.Modified ||
                    currDR.RowState == System.Data.DataRowState.Added)
                {
                    saveToolStripButton.Enabled = true;
                    saveAsText.Enabled = true;
                    saveToolStripMenuItem.Enabled = true;
                    string tag = currDR["Tag"].ToString();
                    string vr = currDR["Type"].ToString();
                    string value = currDR["Value"].ToString();
                    if (m_updatedTagsList[tag] != null)
                        m_updatedTagsList.Remove(tag);
                    m_updatedTagsList.Add(tag, value);
                    // The lookup uses the Tag cell's current text, so an edit to the Tag column
                    // itself gives a key that is usually missing and leads to the "No such tag"
                    // message.
                    DcmElement currDCMElement = (org.dicomcs.data.DcmElement)m_tagToDCMElement[tag.ToLower().Trim()];
                    if (currDCMElement != null)
                    {
                        switch (vr)
                        {
                            case "AS":
                                m_dataSet.PutAS(currDCMElement.tag(), value);
                                break;
                            case "AE":
                                m_dataSet.PutAE(currDCMElement.tag(), value);
                                break;
                            case "AT":
                                m_dataSet.PutAT(currDCMElement.tag(), value);
                                break;
                            case "CS":
                                m_dataSet.PutCS(currDCMElement.tag(), value);
                                break;
                            case "DA":
                                m_dataSet.PutDA(currDCMElement.tag(), value);
                                break;
                            case "DS":
                                m_dataSet.PutDS(currDCMElement.tag(), value);
                                break;
                            case "DT":
                                m_dataSet.PutDT(currDCMElement.tag(), value);
                                break;
                            case "FD":
                                m_dataSet.PutFD(currDCMElement.tag(), value);
                                break;
                            case "FL":
                                m_dataSet.PutFL(currDCMElement.tag(), value);
                                break;
                            case "IS":
                                m_dataSet.PutIS(currDCMElement.tag(), value);
                                break;
                            case "LO":
                                m_dataSet.PutLO(currDCMElement.tag(), value);
                                break;
                            case "LT":
                                m_dataSet.PutLT(currDCMElement.tag(), value);
                                break;
                            case "PN":
                                m_dataSet.PutPN(currDCMElement.tag(), value);
                                break;
                            case "SH":
                                m_dataSet.PutSH(currDCMElement.tag(), value);
                                break;
                            case "SL":
                                m_dataSet.PutSL(currDCMElement.tag(), value);
                                break;
                            case "SS":
                                m_dataSet.PutSS(currDCMElement.tag(), value);
                                break;
                            case "ST":
                                m_dataSet.PutST(currDCMElement.tag(), value);
                                break;
                            case "TM":
                                m_dataSet.PutTM(currDCMElement.tag(), value);
                                break;
                            case "UI":
                                m_dataSet.PutUI(currDCMElement.tag(), value);
                                break;
                            case "US":
                                m_dataSet.PutUS(currDCMElement.tag(), value);
                                break;
                            case "UT":
                                m_dataSet.PutUT(currDCMElement.tag(), value);
                                break;
                        }
                    }
                    else
                        MessageBox.Show("No such tag : " + tag, "DICOM tag update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Illegal value set to DICOM tag", "DICOM file update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Renders the element's raw bytes as text according to its VR, using
        /// StringUtils.PromptValue.
        /// </summary>
        public string getTagValue(org.dicomcs.data.DcmElement elm)
        {
            ByteBuffer buf = elm.GetByteBuffer();
            return StringUtils.PromptValue(elm.vr(), buf, 64);
        }

        /// <summary>
        /// Creates the parent folder when it is missing. FileMode.Create truncates an existing
        /// file, so the target's old contents are gone as soon as the stream opens.
        /// </summary>
        private Stream openOutputStream(FileInfo file) 
        {
            DirectoryInfo dir = file.Directory;
            if (!(File.Exists(dir.FullName) || Directory.Exists(dir.FullName)))
            {
                Directory.CreateDirectory(dir.FullName);
            }
            return new BufferedStream(new FileStream(file.FullName, FileMode.Create));
        }

        /// <summary>
        /// Writes the dataset with the given encoding. If the parser stopped at PixelData, it then
        /// writes that element's header from the parser's last tag, VR and length, and copies the
        /// rest of the parser's input stream unchanged. The parser must therefore have just parsed
        /// a copy of the file up to PixelData.
        /// </summary>
        private void storeToFile(DcmParser parser, Dataset ds, FileInfo file, DcmEncodeParam encParam) 
        {
            Stream oStream = openOutputStream(file);
            try 
            {
                ds.WriteFile(oStream, encParam);
                if (parser.ReadTag == org.dicomcs.data.Tags.PixelData) 
                {
                    ds.WriteHeader(oStream, encParam,
                        parser.ReadTag, parser.ReadVR, parser.ReadLength);
                    copy(parser.InputStream, oStream);
                }
            } 
            finally 
            {
                try 
                {
                    oStream.Close();
                } catch (IOException) 
                {
                }
            }
         }
    
        /// <summary>
        /// Copies in 512-byte chunks until Read returns 0, so it handles input of any length,
        /// including none.
        /// </summary>
        private void copy(Stream ins, Stream outs) 
        {
            int numBytes;
            byte[] buffer = new byte[512];
            while ((numBytes = ins.Read(buffer, 0, buffer.Length)) > 0) 
            {
                outs.Write(buffer, 0, numBytes);
            }
        }

        /// <summary>
        /// Saves only when a dataset is loaded and the user confirms. The timestamped backup goes
        /// to "Backup\DICOMMan\" on the drive of the startup folder, for example
        /// "C:\Backup\DICOMMan\ct1_020509_.dcm" for ct1.dcm saved at 02:05:09 (12-hour clock).
        /// File.Copy throws if that name already exists, such as two saves in the same second, and
        /// the error ends as "Can't save DICOM file".
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            string backupPath = Application.StartupPath;
            string backupFolder = Path.GetPathRoot(backupPath) + "Backup\\DICOMMan\\";
            string backFileName = backupFolder + Path.GetFileNameWithoutExtension(m_fileName) + DateTime.Now.ToString("_hhmmss_") + ".dcm";
            if (m_dataSet != null)
            {
                try
                {
                    DialogResult dlgRes = MessageBox.Show("Are you sure you want save DICOM file ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlgRes == DialogResult.Yes)
                    {
                        if (!Directory.Exists(backupFolder))
                            Directory.CreateDirectory(backupFolder);
                        // A previous .bak is deleted first, because File.Copy does not overwrite.
                        if (File.Exists(m_fileName + ".bak"))
                            File.Delete(m_fileName + ".bak");
                        File.Copy(m_fileName, backFileName);
                        File.Copy(m_fileName, m_fileName + ".bak");
                        
                        // The original is about to be truncated by storeToFile, so its pixel data
                        // is read from the .bak copy. Parsing up to PixelData leaves m_parser
                        // positioned at that element for storeToFile.
                        m_ins = new BufferedStream(new FileStream(m_fileName + ".bak", FileMode.Open, FileAccess.ReadWrite));
                        m_parser = new DcmParser(m_ins);
                        m_parser.ParseDcmFile(m_parser.DetectFileFormat(), org.dicomcs.data.Tags.PixelData);
                        FileInfo fi = new FileInfo(m_fileName);
                        storeToFile(m_parser, m_dataSet, fi, DcmDecodeParam.EVR_LE);
                        // Disabling save leaves save-as-text enabled; a new edit turns save on
                        // again.
                        saveToolStripButton.Enabled = false;
                        saveToolStripMenuItem.Enabled = false;
                       
                        MessageBox.Show("Updates were save in file: " + m_fileName + "\n\nBackup file: "+m_fileName+".bak" + "\nAnd\n" + backFileName, "Save Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }catch(Exception)
                {
                   MessageBox.Show("Can't save DICOM file", "DICOM file save", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }finally{
                    try { m_ins.Close(); }
                    catch (IOException) {}
                }
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveToolStripButton_Click(sender, e);
        }

        private void saveAsText_Click(object sender, EventArgs e)
        {
            string file = Path.GetDirectoryName(Application.ExecutablePath);
            int[] leng = new int[4];
            string[] format = new string[4];
            // Sequence items in the report are numbered from 101. seqItem holds the number of the
            // current sequence and prevSeqItem the one before it, starting at 100.
            int seqIndex = 101;
            string value = string.Empty;
            string[] values = new string[0];
            string seqItem = string.Empty;
            string prevSeqItem = string.Empty;
            string tag = string.Empty;
            int seqDepth = 0;
            int depth = 0;

            file += "\\DICOMText\\";
            Directory.CreateDirectory(file);
            file = file + Path.GetFileName(m_fileName) + ".txt";
            TextWriter tw = new StreamWriter(file);
            try
            {
                tw.WriteLine("Prepared by: LorbeVo.example\n");
                tw.WriteLine("Support: Support@LorbeVo.example\n");
                tw.WriteLine("© 2007 - 2008 LorbeVo Software, Inc.");
                tw.WriteLine("-------------------------------------------\n\n");
                tw.WriteLine("Filename: " + m_fileName);
                tw.WriteLine("\nCreation Date: " + DateTime.Now);
                tw.WriteLine("\nFile Attributes:\n");
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // Rows with a null Tag cell, such as the grid's empty new row, take no part in
                    // the width calculation.
                    if (row.Cells[0].Value == null)
                        continue;
                    leng[0] = Math.Max(leng[0], row.Cells[0].Value.ToString().Length);
                    leng[1] = Math.Max(leng[1], row.Cells[1].Value.ToString().Length);
                    leng[2] = Math.Max(leng[2], row.Cells[2].Value.ToString().Length);
                    leng[3] = Math.Max(leng[3], row.Cells[3].Value.ToString().Length);
                }
                // Each column's width is its longest cell text plus 10, or plus 12 for Value. The
                // negative alignment left-aligns the text, so a longest Tag of 13 characters gives
                // "{0,-23}".
                leng[0] += 10;
                leng[1] += 10;
                leng[2] += 10;
                leng[3] += 12;

                format[0] = "-" + leng[0].ToString();
                format[1] = "-" + leng[1].ToString();
                format[2] = "-" + leng[2].ToString();
                format[3] = "-" + leng[3].ToString();
                
                tw.WriteLine(string.Format("{0," + format[0] + "}{1," + format[1] + "}{2," + format[2] + "}{3," + format[3] + "}", "Tag", "Name", "Type", "Value"));
                tw.WriteLine(string.Format("{0," + format[0] + "}{1," + format[1] + "}{2," + format[2] + "}{3," + format[3] + "}", "-------------", "--------------------", "------", "---------------------------------------------"));

                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // The value and its extra values are the row's own, so a row without a value
                    // prints none of the row before it.
                    value = string.Empty;
                    values = new string[0];
                    // When the Tag cell is null, tag keeps the previous row's text, which the
                    // depth and reset checks below then use.
                    if (row.Cells[0].Value != null)
                        tag = row.Cells[0].Value.ToString();
                    if (row.Cells[3].Value != null)
                        value = row.Cells[3].Value.ToString();
                    if (value != null && value.Trim().Length > 0)
                    {
                        // Values separated by '\' are split. The first is printed in the row
                        // between '|' marks and each other value on a line of its own with blank
                        // Tag, Name and Type. A blank line follows a row with a value.
                        values = value.Split(new char[] { '\\' });
                        if (values.Length > 0)
                            value = values[0];
                        value = "|"+value+"|";
                    }
                    tw.WriteLine(string.Format("{0," + format[0] + "}{1," + format[1] + "}{2," + format[2] + "}{3," + format[3] + "}", row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, value));
                    if (values.Length > 0)
                    {
                        for (int i = 1; i < values.Length; i++)
                        {
                            value = "|" + values[i] + "|";
                            tw.WriteLine(string.Format("{0," + format[0] + "}{1," + format[1] + "}{2," + format[2] + "}{3," + format[3] + "}", " ", " ", " ", value));
                        }
                        tw.WriteLine("");
                    }
                    // depth is the index of the last '>' in the trimmed Tag text: "> (0008,1110)"
                    // gives 0, "  >> (0008,1110)" gives 1, and a top-level " (0008,0016)" gives
                    // -1.
                    depth = tag.Trim().LastIndexOf(">");
                    if (prevSeqItem == string.Empty)
                    {
                        prevSeqItem = (seqIndex - 1).ToString();
                    }
                    if (row.Cells[2].Value!=null && row.Cells[2].Value.ToString().Equals("SQ"))
                    {
                        tw.WriteLine("=========================================================");
                        // With no current sequence, or a shallower one, the heading has no parent.
                        // Otherwise the parent is seqItem at the same depth or prevSeqItem when
                        // deeper. For example, a first SQ at depth 0 prints "Item 101", and a
                        // second SQ at depth 0 before any row without '>' prints "Item 102 of Item
                        // 101".
                        if(seqItem == string.Empty || depth < seqDepth)
                            tw.WriteLine(string.Format("<Sequence: Item {0} {1}>", seqIndex.ToString(), row.Cells[0].Value.ToString().Replace(">","")));
                        else
                            tw.WriteLine(string.Format("<Sequence: Item {0} of Item {1} {2} >", seqIndex.ToString(), (depth > seqDepth) ? prevSeqItem : seqItem, row.Cells[0].Value.ToString().Replace(">", "")));
                        tw.WriteLine("=========================================================\n");
                        prevSeqItem = seqItem;
                        seqItem = seqIndex.ToString();
                        seqDepth = tag.Trim().LastIndexOf(">");
                        seqIndex++;
                    }
                    // A row whose Tag has no '>' is top level, so it ends the current sequence and
                    // the next SQ starts a fresh heading.
                    if(tag != null &&!tag.Contains(">"))
                    {
                        seqItem = string.Empty;
                        seqDepth = 0;
                    }
                }
            }
            finally
            {
                tw.Close();
            }
            // The path is quoted so that spaces in it reach explorer as a single argument.
            System.Diagnostics.Process.Start("explorer", "\"" + file + "\"");
        }

    }
}

using System.Drawing;
using System.Windows.Forms;

namespace DicomMan
{
    /// <summary>
    /// Asks for the text to find in the current file and how to match it.
    /// </summary>
    public partial class Searchitems : Form
    {
        public Searchitems(Rectangle ownerRectangle, Point ownerLocation)
        {
            InitializeComponent();
            Location = new Point(ownerLocation.X + (ownerRectangle.Width - Width) / 2, ownerLocation.Y + (ownerRectangle.Height - Height) / 2);
        }

        /// <summary>
        /// The text to find, or an empty text when the dialog was cancelled.
        /// </summary>
        public string getTextToFind()
        {
            return DialogResult == DialogResult.OK ? textToFind.Text : string.Empty;
        }

        public bool isMatchCase()
        {
            return matchCase.Checked;
        }

        public bool isWholeWord()
        {
            return wholeWord.Checked;
        }

        public bool isClearPrevSearches()
        {
            return clearPrevSearches.Checked;
        }
    }
}

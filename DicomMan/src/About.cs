/*
 * A fixed About dialog that shows the program name and a version, and closes when OK is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DicomMan
{
    public partial class About : Form
    {
        public About(Rectangle ownerRectangle, Point ownerLocation)
        {
            InitializeComponent();
            // Centres the dialog on the owner: an owner 800 wide at X 100 with a dialog 270 wide
            // gives X 100 + 265 = 365.
            Location = new Point(ownerLocation.X + (ownerRectangle.Width - Width) / 2, ownerLocation.Y + (ownerRectangle.Height - Height) / 2);
        }

        /// <summary>
        /// Shows the version as the main window's title does: 1.2 reads "Version 1.2".
        /// </summary>
        public void setInformation(double version)
        {
            versionLabel.Text = "Version " + version.ToString("#.0");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

namespace DicomMan
{
    partial class SearchFiles
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label folderLabel;
        private System.Windows.Forms.TextBox folder;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label findWhatLabel;
        private System.Windows.Forms.TextBox textToFind;
        private System.Windows.Forms.CheckBox matchCase;
        private System.Windows.Forms.CheckBox wholeWord;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.ListBox filesFound;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.folderLabel = new System.Windows.Forms.Label();
            this.folder = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.findWhatLabel = new System.Windows.Forms.Label();
            this.textToFind = new System.Windows.Forms.TextBox();
            this.matchCase = new System.Windows.Forms.CheckBox();
            this.wholeWord = new System.Windows.Forms.CheckBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.filesFound = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // folderLabel
            // 
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new System.Drawing.Point(12, 15);
            this.folderLabel.Name = "folderLabel";
            this.folderLabel.Text = "Folder:";
            // 
            // folder
            // 
            this.folder.Location = new System.Drawing.Point(80, 12);
            this.folder.Name = "folder";
            this.folder.Size = new System.Drawing.Size(300, 20);
            this.folder.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(386, 10);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "&Browse...";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // findWhatLabel
            // 
            this.findWhatLabel.AutoSize = true;
            this.findWhatLabel.Location = new System.Drawing.Point(12, 44);
            this.findWhatLabel.Name = "findWhatLabel";
            this.findWhatLabel.Text = "Find what:";
            // 
            // textToFind
            // 
            this.textToFind.Location = new System.Drawing.Point(80, 41);
            this.textToFind.Name = "textToFind";
            this.textToFind.Size = new System.Drawing.Size(300, 20);
            this.textToFind.TabIndex = 2;
            // 
            // matchCase
            // 
            this.matchCase.AutoSize = true;
            this.matchCase.Location = new System.Drawing.Point(80, 67);
            this.matchCase.Name = "matchCase";
            this.matchCase.TabIndex = 3;
            this.matchCase.Text = "Match case";
            // 
            // wholeWord
            // 
            this.wholeWord.AutoSize = true;
            this.wholeWord.Location = new System.Drawing.Point(180, 67);
            this.wholeWord.Name = "wholeWord";
            this.wholeWord.TabIndex = 4;
            this.wholeWord.Text = "Whole word";
            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(386, 39);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 5;
            this.searchButton.Text = "&Search";
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // filesFound
            // 
            this.filesFound.HorizontalScrollbar = true;
            this.filesFound.Location = new System.Drawing.Point(12, 96);
            this.filesFound.Name = "filesFound";
            this.filesFound.Size = new System.Drawing.Size(449, 199);
            this.filesFound.TabIndex = 6;
            this.filesFound.DoubleClick += new System.EventHandler(this.filesFound_DoubleClick);
            // 
            // SearchFiles
            // 
            this.AcceptButton = this.searchButton;
            this.ClientSize = new System.Drawing.Size(474, 308);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.folder);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.findWhatLabel);
            this.Controls.Add(this.textToFind);
            this.Controls.Add(this.matchCase);
            this.Controls.Add(this.wholeWord);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.filesFound);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SearchFiles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Find Text In Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

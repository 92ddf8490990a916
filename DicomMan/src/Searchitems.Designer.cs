namespace DicomMan
{
    partial class Searchitems
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label findWhatLabel;
        private System.Windows.Forms.TextBox textToFind;
        private System.Windows.Forms.CheckBox matchCase;
        private System.Windows.Forms.CheckBox wholeWord;
        private System.Windows.Forms.CheckBox clearPrevSearches;
        private System.Windows.Forms.Button findButton;
        private System.Windows.Forms.Button cancelButton;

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
            this.findWhatLabel = new System.Windows.Forms.Label();
            this.textToFind = new System.Windows.Forms.TextBox();
            this.matchCase = new System.Windows.Forms.CheckBox();
            this.wholeWord = new System.Windows.Forms.CheckBox();
            this.clearPrevSearches = new System.Windows.Forms.CheckBox();
            this.findButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // findWhatLabel
            // 
            this.findWhatLabel.AutoSize = true;
            this.findWhatLabel.Location = new System.Drawing.Point(12, 15);
            this.findWhatLabel.Name = "findWhatLabel";
            this.findWhatLabel.Text = "Find what:";
            // 
            // textToFind
            // 
            this.textToFind.Location = new System.Drawing.Point(80, 12);
            this.textToFind.Name = "textToFind";
            this.textToFind.Size = new System.Drawing.Size(220, 20);
            this.textToFind.TabIndex = 0;
            // 
            // matchCase
            // 
            this.matchCase.AutoSize = true;
            this.matchCase.Location = new System.Drawing.Point(15, 45);
            this.matchCase.Name = "matchCase";
            this.matchCase.TabIndex = 1;
            this.matchCase.Text = "Match case";
            // 
            // wholeWord
            // 
            this.wholeWord.AutoSize = true;
            this.wholeWord.Location = new System.Drawing.Point(15, 68);
            this.wholeWord.Name = "wholeWord";
            this.wholeWord.TabIndex = 2;
            this.wholeWord.Text = "Whole word";
            // 
            // clearPrevSearches
            // 
            this.clearPrevSearches.AutoSize = true;
            this.clearPrevSearches.Location = new System.Drawing.Point(15, 91);
            this.clearPrevSearches.Name = "clearPrevSearches";
            this.clearPrevSearches.TabIndex = 3;
            this.clearPrevSearches.Text = "Clear previous searches";
            // 
            // findButton
            // 
            this.findButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.findButton.Location = new System.Drawing.Point(225, 45);
            this.findButton.Name = "findButton";
            this.findButton.Size = new System.Drawing.Size(75, 23);
            this.findButton.TabIndex = 4;
            this.findButton.Text = "&Find";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(225, 74);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // Searchitems
            // 
            this.AcceptButton = this.findButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(314, 122);
            this.Controls.Add(this.findWhatLabel);
            this.Controls.Add(this.textToFind);
            this.Controls.Add(this.matchCase);
            this.Controls.Add(this.wholeWord);
            this.Controls.Add(this.clearPrevSearches);
            this.Controls.Add(this.findButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Searchitems";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Find";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

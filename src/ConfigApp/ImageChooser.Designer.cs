namespace ConfigApp
{
    partial class ImageChooser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChooseImageGroupBox = new System.Windows.Forms.GroupBox();
            this.ChooseImagePreview = new System.Windows.Forms.PictureBox();
            this.ButtonDone = new System.Windows.Forms.Button();
            this.ButtonBrowse = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ChooseImageGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChooseImagePreview)).BeginInit();
            this.SuspendLayout();
            // 
            // ChooseImageGroupBox
            // 
            this.ChooseImageGroupBox.Controls.Add(this.ChooseImagePreview);
            this.ChooseImageGroupBox.Location = new System.Drawing.Point(12, 12);
            this.ChooseImageGroupBox.Name = "ChooseImageGroupBox";
            this.ChooseImageGroupBox.Size = new System.Drawing.Size(260, 215);
            this.ChooseImageGroupBox.TabIndex = 0;
            this.ChooseImageGroupBox.TabStop = false;
            this.ChooseImageGroupBox.Text = "Preview";
            // 
            // ChooseImagePreview
            // 
            this.ChooseImagePreview.Location = new System.Drawing.Point(7, 20);
            this.ChooseImagePreview.Name = "ChooseImagePreview";
            this.ChooseImagePreview.Size = new System.Drawing.Size(247, 189);
            this.ChooseImagePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ChooseImagePreview.TabIndex = 0;
            this.ChooseImagePreview.TabStop = false;
            this.ChooseImagePreview.DoubleClick += new System.EventHandler(this.ButtonBrowse_Click);
            // 
            // ButtonDone
            // 
            this.ButtonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonDone.Location = new System.Drawing.Point(12, 233);
            this.ButtonDone.Name = "ButtonDone";
            this.ButtonDone.Size = new System.Drawing.Size(75, 23);
            this.ButtonDone.TabIndex = 1;
            this.ButtonDone.Text = Locale.GetText("Done");
            this.ButtonDone.UseVisualStyleBackColor = true;
            this.ButtonDone.Click += new System.EventHandler(this.ButtonDone_Click);
            // 
            // ButtonBrowse
            // 
            this.ButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonBrowse.Location = new System.Drawing.Point(174, 233);
            this.ButtonBrowse.Name = "ButtonBrowse";
            this.ButtonBrowse.Size = new System.Drawing.Size(75, 23);
            this.ButtonBrowse.TabIndex = 2;
            this.ButtonBrowse.Text = Locale.GetText("Browse");
            this.ButtonBrowse.UseVisualStyleBackColor = true;
            this.ButtonBrowse.Click += new System.EventHandler(this.ButtonBrowse_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(93, 233);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.TabStop = false;
            this.ButtonCancel.Text = Locale.GetText("Cancel");
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ImageChooser
            // 
            this.AcceptButton = this.ButtonDone;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(284, 268);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonBrowse);
            this.Controls.Add(this.ButtonDone);
            this.Controls.Add(this.ChooseImageGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageChooser";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Locale.GetText("Choose Image");
            this.ChooseImageGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ChooseImagePreview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox ChooseImageGroupBox;
        private System.Windows.Forms.Button ButtonDone;
        private System.Windows.Forms.Button ButtonBrowse;
        private System.Windows.Forms.PictureBox ChooseImagePreview;
        private System.Windows.Forms.Button ButtonCancel;
    }
}

/*
 * Shows a fixed tool window listing log levels: on Load it fills a read-only, disabled rich text
 * box with the plain-text file docs\Log Levels.txt, and the Done button closes the window by
 * disposing the form.
 */
namespace ConfigApp
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class LogLevelList : Form
    {
        private IContainer components;
        private RichTextBox LogLevelsListBox;
        private GroupBox LogLevelsGroupBox;
        private Button BUTTON_DONE;

        // Constructor
        public LogLevelList()
        {
            InitializeComponent();
        }

        // OnForm Load Event
        private void LogLevelList_Load(object sender, EventArgs e)
        {
            SuspendLayout();

            // load Log Levels file
            LogLevelsListBox.LoadFile(
                Application.StartupPath + "\\docs\\Log Levels.txt", RichTextBoxStreamType.PlainText);

            ResumeLayout();
        }

        // Done Button
        private void ButtonDone(object sender, EventArgs e)
        {
            // Done is also the form's CancelButton, so pressing Escape runs this handler too.
            Dispose();
        }

        // Override the Dispose method
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required method for Designer support - do not modify
        //the contents of this method with the code editor

        private void InitializeComponent()
        {
            this.LogLevelsListBox = new System.Windows.Forms.RichTextBox();
            this.LogLevelsGroupBox = new System.Windows.Forms.GroupBox();
            this.BUTTON_DONE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LogLevelsListBox
            // 
            this.LogLevelsListBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((
                System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LogLevelsListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LogLevelsListBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.LogLevelsListBox.Enabled = false;
            this.LogLevelsListBox.Font = new System.Drawing.Font(
                "Courier New", 9F, System.Drawing.FontStyle.Regular, 
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.LogLevelsListBox.Location = new System.Drawing.Point(12, 31);
            this.LogLevelsListBox.Name = "LogLevelsListBox";
            this.LogLevelsListBox.ReadOnly = true;
            this.LogLevelsListBox.Size = new System.Drawing.Size(210, 174);
            this.LogLevelsListBox.TabIndex = 0;
            this.LogLevelsListBox.Text = "";
            // 
            // LogLevelsGroupBox
            // 
            this.LogLevelsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((
                System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.LogLevelsGroupBox.AutoSize = true;
            this.LogLevelsGroupBox.Location = new System.Drawing.Point(5, 12);
            this.LogLevelsGroupBox.Name = "LogLevelsGroupBox";
            this.LogLevelsGroupBox.Size = new System.Drawing.Size(223, 199);
            this.LogLevelsGroupBox.TabIndex = 1;
            this.LogLevelsGroupBox.TabStop = false;
            this.LogLevelsGroupBox.Text = "Log Levels";
            // 
            // BUTTON_DONE
            // 
            this.BUTTON_DONE.Anchor = ((System.Windows.Forms.AnchorStyles) ((
                System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BUTTON_DONE.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BUTTON_DONE.Location = new System.Drawing.Point(5, 217);
            this.BUTTON_DONE.Name = "BUTTON_DONE";
            this.BUTTON_DONE.Size = new System.Drawing.Size(75, 23);
            this.BUTTON_DONE.TabIndex = 2;
            this.BUTTON_DONE.Text = "Done";
            this.BUTTON_DONE.UseVisualStyleBackColor = true;
            this.BUTTON_DONE.Click += new System.EventHandler(this.ButtonDone);
            // 
            // LogLevelList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BUTTON_DONE;
            this.ClientSize = new System.Drawing.Size(240, 245);
            this.Controls.Add(this.BUTTON_DONE);
            this.Controls.Add(this.LogLevelsListBox);
            this.Controls.Add(this.LogLevelsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "LogLevelList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log Levels";
            this.Load += new System.EventHandler(this.LogLevelList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

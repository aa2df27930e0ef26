namespace ConfigApp
{
    partial class MacroList
    {
        private System.ComponentModel.IContainer components = null;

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
            this.MacroListBox = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BUTTON_DONE = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MacroListBox
            // 
            this.MacroListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MacroListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MacroListBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.MacroListBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MacroListBox.Location = new System.Drawing.Point(12, 31);
            this.MacroListBox.Name = "MacroListBox";
            this.MacroListBox.ReadOnly = true;
            this.MacroListBox.Size = new System.Drawing.Size(434, 231);
            this.MacroListBox.TabIndex = 0;
            this.MacroListBox.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.AutoSize = true;
            this.groupBox1.Location = new System.Drawing.Point(5, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(447, 256);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Valid Macros";
            // 
            // BUTTON_DONE
            // 
            this.BUTTON_DONE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BUTTON_DONE.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BUTTON_DONE.Location = new System.Drawing.Point(5, 274);
            this.BUTTON_DONE.Name = "BUTTON_DONE";
            this.BUTTON_DONE.Size = new System.Drawing.Size(75, 23);
            this.BUTTON_DONE.TabIndex = 2;
            this.BUTTON_DONE.Text = "Done";
            this.BUTTON_DONE.UseVisualStyleBackColor = true;
            this.BUTTON_DONE.Click += new System.EventHandler(this.ButtonDone);
            // 
            // MacroList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BUTTON_DONE;
            this.ClientSize = new System.Drawing.Size(464, 302);
            this.Controls.Add(this.BUTTON_DONE);
            this.Controls.Add(this.MacroListBox);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MacroList";
            this.Text = "MacroList";
            this.Load += new System.EventHandler(this.MacroList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RichTextBox MacroListBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button BUTTON_DONE;
    }
}

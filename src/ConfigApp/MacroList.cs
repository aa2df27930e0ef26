/*
 * Shows docs\Macros.txt from the executable's folder as read-only plain text in a small tool
 * window; Done disposes the form.
 */
using System;
using System.Windows.Forms;

namespace ConfigApp
{
    public partial class MacroList : Form
    {
        public MacroList()
        {
            InitializeComponent();
        }

        private void MacroList_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            // LoadFile throws if the file is missing.
            MacroListBox.LoadFile(Application.StartupPath + @"\docs\Macros.txt", RichTextBoxStreamType.PlainText);
            ResumeLayout();
        }
        private void ButtonDone(object sender, EventArgs e)
        {
            this.Dispose();
        }
    }
}

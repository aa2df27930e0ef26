using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ConfigApp
{
	public partial class ImageChooser : Form
	{
		string validExtensions = "";
		public string FileName = "";

		public ImageChooser( string regValueName, string description, string _validExtensions, int width, int height, string fileName )
		{
			InitializeComponent();

			FileName = fileName;

			validExtensions = _validExtensions;

			// If either dimension is zero, both fall back to 128.
			if ( width != 0 && height != 0 )
			{
				ChooseImagePreview.Width = width;
				ChooseImagePreview.Height = height;
			}
			else // if bad data size it all to default
			{
				ChooseImagePreview.Width = 128;
				ChooseImagePreview.Height = 128;
			}

			// Box size is the preview plus its margins and the box padding, plus one font height
			// of height for the caption.
			ChooseImageGroupBox.Width = ChooseImagePreview.Width + ChooseImagePreview.Margin.Horizontal + ChooseImageGroupBox.Padding.Horizontal;
			ChooseImageGroupBox.Height = ChooseImagePreview.Height + ChooseImagePreview.Margin.Vertical + ChooseImageGroupBox.Padding.Vertical + ChooseImageGroupBox.Font.Height;

			int formWidthFromButtons = ( ButtonBrowse.Width + ButtonBrowse.Margin.Horizontal ) +
									   ( ButtonDone.Width + ButtonDone.Margin.Horizontal ) +
									   ( ButtonCancel.Width + ButtonCancel.Margin.Horizontal ) +
									   this.Padding.Horizontal + 20; // +20px to make up for margins on both sides of the buttons, ex borders.
			int formHeightFromButtons = ( ButtonBrowse.Height + ButtonBrowse.Margin.Vertical ) +
										ChooseImageGroupBox.Height + ChooseImageGroupBox.Margin.Vertical +
										this.Padding.Vertical +
										ChooseImageGroupBox.Font.Height + ChooseImageGroupBox.Padding.Vertical;
			// Widen and re-center only when the three buttons need more room than the preview box.
			// For example, a 140px box under 263px of buttons gives a client width of 263 and a
			// left offset of (263-140)/2 = 61.
			if ( ChooseImageGroupBox.Width < formWidthFromButtons )
			{
				this.ClientSize = new Size( formWidthFromButtons, formHeightFromButtons );
				int center = ( formWidthFromButtons - ChooseImageGroupBox.Width ) / 2;
				ChooseImageGroupBox.Location = new Point( center, 12 );
			}
			else // add on some extra space to the form so the buttons have some padding on the bottom, ex borders.
				this.ClientSize = new Size( this.ClientSize.Width + 10, formHeightFromButtons );

			// Make preview pane have boundary border so you can see where image border is.
			ChooseImagePreview.BorderStyle = BorderStyle.FixedSingle;

			ChooseImagePreview.ImageLocation = FileName;

			if ( File.Exists( ChooseImagePreview.ImageLocation ) ) // Can't load if no image selected, or it is gone.
				ChooseImagePreview.Load();

		}

		private void ButtonDone_Click( object sender, EventArgs e )
		{
			Close();
		}

		private void ButtonBrowse_Click( object sender, EventArgs e )
		{
			OpenFileDialog OpenFileDlg = new OpenFileDialog();
			OpenFileDlg.Multiselect = false;
			try
			{
				// An empty or malformed path throws here, so the dialog falls back to C:\ with no
				// file preselected.
				OpenFileDlg.InitialDirectory = Path.GetDirectoryName( ChooseImagePreview.ImageLocation );
				OpenFileDlg.FileName = Path.GetFileName( ChooseImagePreview.ImageLocation );
			}
			catch
			{
				OpenFileDlg.InitialDirectory = "C:\\";
				OpenFileDlg.FileName = "";
			}
			try
			{
				// Filter throws on a string not made of "description|pattern" pairs; the dialog
				// then opens with no filter.
				OpenFileDlg.Filter = validExtensions;
			}
			catch
			{
			}
			OpenFileDlg.ValidateNames = true;
			if ( OpenFileDlg.ShowDialog() == DialogResult.OK )
			{
				this.FileName = OpenFileDlg.FileName;
				ChooseImagePreview.ImageLocation = this.FileName;
			}
			OpenFileDlg.Dispose();

		}

		private void ButtonCancel_Click( object sender, EventArgs e )
		{
			this.Dispose();
		}
	}

}

using System;
using System.Windows.Forms;
using System.Xml;

namespace ConfigApp
{
    /// <summary>
    /// A path row whose button opens ImageChooser on the current path.
    /// </summary>
    public class pGinaImageOption : pGinaStringOption
    {
        public pGinaImageOption(string regValueName, string description, string validExtensions, int width, int height) : base(regValueName, description, false, 0, 20, false)
        {
            TextBox t = BoundControl.Controls[1] as TextBox;
            AddButton(Locale.GetText("Choose Image"), delegate
            {
                using (ImageChooser chooser = new ImageChooser(regValueName, description, validExtensions, width, height, t.Text))
                {
                    chooser.ShowDialog();
                    // Done only closes the chooser; Cancel disposes it.
                    if (!chooser.IsDisposed)
                        t.Text = chooser.FileName;
                }
            });
        }

        /// <summary>
        /// filter is the file dialog's filter; width and height, the preview size.
        /// </summary>
        public static new pGinaOptionInfo CreateOptionFromXML(XmlTextReader reader, string valueName)
        {
            return new pGinaImageOption(valueName, Locale.GetText(valueName), reader.GetAttribute("filter"),
                Convert.ToInt32(reader.GetAttribute("width")), Convert.ToInt32(reader.GetAttribute("height")));
        }
    }
}

using System;
using System.Windows.Forms;
using System.Xml;

namespace ConfigApp
{
    /// <summary>
    /// A text row: the description, then the text box (Controls[1]).
    /// </summary>
    public class pGinaStringOption : pGinaOptionInfo
    {
        /// <summary>
        /// macros: the text takes macros; maxLength: at most that many characters, 0 for no limit;
        /// width: the text box width in characters; integer: the stored value is a DWORD.
        /// </summary>
        public pGinaStringOption(string regValueName, string description, bool macros, int maxLength, int width, bool integer)
        {
            RegValueName = regValueName;

            InnerFlowPanel p = new InnerFlowPanel();
            WrappingLabel label = new WrappingLabel();
            label.Text = description;
            TextBox t = new TextBox();
            t.MaxLength = maxLength;
            t.Width = (int) (t.Font.GetHeight() * width);
            if (integer)
                t.Text = pGina.Settings.GetInteger(regValueName).ToString();
            else
                t.Text = pGina.Settings.GetString(regValueName);
            p.Controls.Add(label);
            p.Controls.Add(t);
            BoundControl = p;
            if (macros)
                AddButton(Locale.GetText("Macros"), delegate { using (MacroList list = new MacroList()) list.ShowDialog(); });
        }

        /// <summary>
        /// Adds a button after the text box that opens the dialog serving this row.
        /// </summary>
        public void AddButton(string text, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.AutoSize = true;
            b.Click += click;
            BoundControl.Controls.Add(b);
        }

        public override void Save()
        {
            pGina.Settings.SetString(RegValueName, ((TextBox)BoundControl.Controls[1]).Text);
        }

        public static pGinaOptionInfo CreateOptionFromXML(XmlTextReader reader, string valueName)
        {
            return new pGinaStringOption(valueName, Locale.GetText(valueName), reader.GetAttribute("macros") == "true", 0, 20, false);
        }
    }
}

/*
 * An integer setting that reuses the string option's text box and edits it with digit-only typing
 * and Up/Down stepping bounded by MinValue and MaxValue. The constructor sizes the box from the
 * upper bound and hooks both key handlers. Save parses and range-checks the text before writing it
 * through pGina.Settings.SetInteger, throwing a message naming the value otherwise.
 * CreateOptionFromXML builds one from the reader's current element attributes.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ConfigApp {
    public class pGinaIntegerOption : pGinaStringOption {
        public int MaxValue, MinValue;
        public pGinaIntegerOption (string regValueName, string description, int min, int max) : base(regValueName, description, false, 0, 5, true) {
            MaxValue = max;
            MinValue = min;

            // Set the max length of the textbox
            // The constructor passes 5 as the base width argument; the text box is the second
            // control in the panel that base builds.
            TextBox t = BoundControl.Controls[1] as TextBox;

            // Calc len in chars for size
            int i;
            // Counts the decimal digits of max by dividing it down. For example, 65535 becomes
            // 6553, 655, 65, then 6, which breaks at i = 5. Any max below 10, negatives included,
            // gives i = 1.
            for (i = 1; i < 10; i++) {  // Ints are not longer than 10 chars
                if (max < 10) {
                    break;
                }
                max /= 10;
            }

            // set textbox len based on font size
            t.Width = (int) (t.Font.GetHeight() * i);

            // Install digit only key press handler
            t.KeyPress += new KeyPressEventHandler(KeyPressHandler);

            // Install arrow key handler (inc/dec numbers)
            t.KeyDown += new KeyEventHandler(KeyDownHandler);            
        }

        private void KeyPressHandler(object sender, KeyPressEventArgs e) {
            // Control characters such as Backspace pass through. Any other non-digit is swallowed
            // by marking the event handled.
            if(!Char.IsDigit(e.KeyChar)  && !Char.IsControl(e.KeyChar)) {
                e.Handled = true;                
            }
        }

        private void KeyDownHandler(object sender, KeyEventArgs e) {
            int val = 0;
            if (e.KeyCode == Keys.Up) {
                try {
                    // Empty or overflowing text throws here, and the empty catch leaves the box as
                    // it was. With MaxValue 10 and text "10", val is 11, so nothing changes.
                    val = Convert.ToInt32(((TextBox)sender).Text) + 1;
                    if (val <= MaxValue) {
                        ((TextBox)sender).Text = val.ToString();
                        e.Handled = true;
                    }
                } catch { }
            } else if(e.KeyCode == Keys.Down) {
                try {
                    val = Convert.ToInt32(((TextBox) sender).Text) - 1;
                    if (val >= MinValue) {
                        ((TextBox)sender).Text = val.ToString();
                        e.Handled = true;
                    }
                } catch { }
            }

        }

        public override void Save() {
            int val = 0;
            try {
                // Only a FormatException is turned into the friendly message; an OverflowException
                // from a very long digit string propagates unchanged.
                val = Convert.ToInt32(((TextBox)BoundControl.Controls[1]).Text);
            } catch (FormatException) {
                throw new Exception(String.Format("{0} must be a valid integer!", RegValueName));
            }

            if(val < MinValue || val > MaxValue) {
                throw new Exception(String.Format("{0} must be in the range of {1}..{2}!", RegValueName, MinValue, MaxValue));
            }

            pGina.Settings.SetInteger(RegValueName, val);
        }

        public static pGinaOptionInfo CreateOptionFromXML(XmlTextReader reader, string valueName) {
            string min = reader.GetAttribute("min");
            string max = reader.GetAttribute("max");
            // Both bounds are required, and the error reports the reader's line and position.
            if(min == null || max == null) {
                throw new Exception(
                    String.Format(
                    "Attribute omitted at Line {0}, Position {1}",
                    reader.LineNumber,
                    reader.LinePosition
                ));
            }

            int minVal = Convert.ToInt32(min);
            int maxVal = Convert.ToInt32(max);
            pGinaIntegerOption option = new pGinaIntegerOption(valueName, Locale.GetText(valueName), minVal, maxVal);
            // Only the exact attribute text "true" adds the Log Levels button.
            if (reader.GetAttribute("logLevels") == "true")
                option.AddButton(Locale.GetText("Log Levels"), delegate { using (LogLevelList list = new LogLevelList()) list.ShowDialog(); });
            return option;
        }
    }
}

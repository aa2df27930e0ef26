/*
 * A check box option bound to a boolean setting: it loads the value when built, writes it back on
 * Save, and keeps its dependents' controls enabled only while it is checked.
 */
using System.Collections;
using System.Windows.Forms;

namespace ConfigApp
{
    /// <summary>
    /// A check box row; the options that depend on it are enabled only while it is checked.
    /// </summary>
    public class pGinaBooleanOption : pGinaOptionInfo
    {
        private CheckBox checkBox = new CheckBox();
        private ArrayList dependents = new ArrayList();

        public pGinaBooleanOption(string regValueName, string description)
        {
            RegValueName = regValueName;
            checkBox.Text = description;
            checkBox.AutoSize = true;
            // The setting is read before the handler is attached, so loading the value touches no
            // dependents.
            checkBox.Checked = pGina.Settings.GetBoolean(regValueName);
            checkBox.CheckedChanged += delegate
            {
                foreach (pGinaOptionInfo info in dependents)
                    info.BoundControl.Enabled = checkBox.Checked;
            };
            BoundControl = checkBox;
        }

        public void AddDependent(pGinaOptionInfo info)
        {
            dependents.Add(info);
            // Syncs a new dependent at once, since the CheckedChanged handler only runs on later
            // toggles.
            info.BoundControl.Enabled = checkBox.Checked;
        }

        public override void Save()
        {
            pGina.Settings.SetBoolean(RegValueName, checkBox.Checked);
        }
    }
}

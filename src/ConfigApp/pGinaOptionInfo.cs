/*
 * Builds the rows of the category pages from options.xml. LoadSettings walks the file's elements
 * in order, remembers the latest category, turns each known option element into a subclass
 * instance and passes it with that category to FormMain.AddOption. Subclasses build BoundControl
 * and write it back in Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ConfigApp
{
    /// <summary>
    /// One option of the options file: its row on a category page and its registry value.
    /// </summary>
    public abstract class pGinaOptionInfo
    {
        public string Category;
        public Control BoundControl;
        public string RegValueName;
        /// <summary>
        /// Stays empty unless the option element has a dependsOn attribute.
        /// </summary>
        public string DependsOn = "";

        public abstract void Save();

        public void Highlight()
        {
            BoundControl.BackColor = Color.Yellow;
        }

        public void Unhighlight()
        {
            // Undoes Highlight, so the row shows its parent's background again.
            BoundControl.ResetBackColor();
        }

        /// <summary>
        /// Reads options.xml beside the exe: each category element names a page, and each option
        /// element in it, by its type, becomes a row on that page.
        /// </summary>
        public static void LoadSettings(FormMain form)
        {
            XmlTextReader reader = new XmlTextReader(Application.StartupPath + @"\options.xml");
            // Options before any category element get an empty category; later ones belong to the
            // most recent category.
            string category = "";
            try
            {
                while (reader.Read())
                {
                    // End tags, text and whitespace nodes are skipped.
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    string name = reader.GetAttribute("name");
                    pGinaOptionInfo info;
                    switch (reader.Name)
                    {
                        case "category":
                            // Pages are keyed by the localized category name, not the raw
                            // attribute.
                            category = Locale.GetText(name);
                            continue;
                        case "boolean":
                            info = new pGinaBooleanOption(name, Locale.GetText(name));
                            break;
                        case "string":
                            info = pGinaStringOption.CreateOptionFromXML(reader, name);
                            break;
                        case "integer":
                            info = pGinaIntegerOption.CreateOptionFromXML(reader, name);
                            break;
                        case "image":
                            info = pGinaImageOption.CreateOptionFromXML(reader, name);
                            break;
                        default:
                            // Any other element, such as the root, adds no row.
                            continue;
                    }
                    info.DependsOn = reader.GetAttribute("dependsOn") ?? "";
                    form.AddOption(category, info);
                }
            }
            finally
            {
                // The file is closed even when building a row or AddOption throws.
                reader.Close();
            }
        }
    }
}

/*
 * Loads interface text from an INI-style locale file chosen by the current culture's two-letter
 * language code, falling back to English. Init must run first because it sets the shared static
 * path; GetText then reads keys from that file, trying the Global section before settings.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;

namespace ConfigApp {
    public sealed class Locale {
        
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        static string localeFile = "";

        public static void Init() {
            bool locale_file_missing = false;
            bool default_is_english = false;
            string path = Application.StartupPath;

            // Under a debugger, this looks two folders above the executable, so the locale folder
            // beside the project is used instead of the build output.
            if (Debugger.IsAttached) path += "\\..\\..";

            // A German culture, for example, gives locale\locale_de.txt.
            localeFile = path + "\\locale\\locale_" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + ".txt";

            if (System.IO.File.Exists(localeFile) == false) {
                localeFile = path + "\\locale\\locale_en.txt";
                default_is_english = true;
                if (System.IO.File.Exists(localeFile) == false) locale_file_missing = true;

            }

            if (locale_file_missing == true) throw new Exception("Error: Could not locate a language file!");
            if (default_is_english == true) MessageBox.Show("Warning: A locale file does not exist for the current locale! English options will be used instead.");

        }

        public static string GetText(string descriptor) {

            StringBuilder returntext = new StringBuilder(1024);

            uint result = GetPrivateProfileString("Global", descriptor, "", returntext, (uint)returntext.Capacity, localeFile);

            // A result of 0 also occurs for an empty value, so such keys fall through as well.
            if (result == 0) result = GetPrivateProfileString("settings", descriptor, "", returntext, (uint)returntext.Capacity, localeFile);

            if (result == 0) {
                MessageBox.Show("Warning: localeFile (" + localeFile + ") does not define \"" + descriptor + "\".", "Error reading string!");
                // The key itself is returned, so the interface still shows some label.
                return descriptor;
            }

            // Turns literal backslash-n sequences into Windows line breaks.
            returntext = returntext.Replace("\\n","\r\n");

            return returntext.ToString();

        }



    }
}

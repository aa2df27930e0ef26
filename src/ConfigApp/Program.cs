/*
 * Runs the main window's message loop until the app exits.
 */
using System.Windows.Forms;

namespace ConfigApp
{
    static class Program
    {
        internal static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace ConfigApp
{
    /// <summary>
    /// A label that breaks its text into lines no wider than a category page.
    /// </summary>
    public class WrappingLabel : Label
    {
        public WrappingLabel()
        {
            AutoSize = true;
            MaximumSize = new Size(400, 0);
        }
    }
}

using System.Windows.Forms;

namespace ConfigApp
{
    /// <summary>
    /// One row of a category page: its controls side by side, sized to fit them.
    /// </summary>
    public class InnerFlowPanel : FlowLayoutPanel
    {
        public InnerFlowPanel()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            WrapContents = false;
        }
    }
}

using System.Windows.Forms;

namespace ObmeNex.Views.Core {
    /// <summary>
    /// Base of the document toolbars: a plain UserControl that hosts the toolbar's ToolStrip.
    /// </summary>
    public class DocumentToolbar : UserControl {
    }
}

using System.Windows.Forms;

namespace BomCalculator.UserControls
{
    /// <summary>
    /// Declares no members; everything comes from UserControl.
    /// </summary>
    public class CtrlListView : UserControl
    {
    }
}

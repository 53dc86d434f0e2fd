using BomCalculator.UserControls;

namespace BomCalculator
{
    internal static class ComponentController
    {
        /// <summary>
        /// Passes a bom's recalculation on to its component rows: each needs the bom's order qty
        /// (its needed qty when none is ordered) times its unit qty.
        /// </summary>
        internal static void RecalculateComponents(TreeItem ti)
        {
            ListItem bom = ti.ListItem;
            decimal? bomQty = (bom.ToOrderQty ?? 0) != 0 ? bom.ToOrderQty : bom.QtyNeeded;
            foreach (ListItem component in CtrlTreeView.Components(ti))
            {
                component.QtyNeeded = bomQty * component.UnitQty;
                component.TreeNode.SetValue(cols.colQtyNeeded, component.QtyNeeded);
                component.SetFlags(true, false, false);
            }
        }
    }
}

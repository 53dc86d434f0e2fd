namespace BomCalculator.UserControls
{
    /// <summary>
    /// The column keys of the parts tree's cells.
    /// </summary>
    internal static class cols
    {
        /// <summary>
        /// Each value is the cell key given to TreeListNode.GetValue and printed by the example, so
        /// changing a value changes both.
        /// </summary>
        internal const string colStockCode = "StockCode";
        internal const string colUnitQty = "UnitQty";
        internal const string colInStock = "InStock";
        internal const string colQtyNeeded = "QtyNeeded";
        internal const string colOnOrderQty = "OnOrderQty";
        internal const string colStockAfter = "StockAfter";
        internal const string colShortage = "Shortage";
        internal const string colToOrderQty = "ToOrderQty";
        internal const string colUnitPrice = "UnitPrice";
        internal const string colTotalPrice = "TotalPrice";
    }
}

/*
 * Carries a part's stock figures, each nullable, into a parts-tree row through AddPart;
 * CtrlTreeView's NewStock and Shortage count a null figure as zero.
 */
namespace BomCalculator.Data
{
    /// <summary>
    /// The stock figures of a part, as a row of the parts tree takes them in.
    /// </summary>
    public class LookupDTO
    {
        private decimal? _inStock;
        private decimal? _qtyNeeded;
        private decimal? _onOrder;
        /// <summary>
        /// In Shortage a back order adds to demand: needed 10, reserved 2, back order 3, in stock 5
        /// and on order null give 10 + 2 + 3 - 5 - 0 = 10.
        /// </summary>
        private decimal? _backOrder;
        private decimal? _reserved;

        public decimal? InStock
        {
            get { return _inStock; }
            set { _inStock = value; }
        }
        public decimal? QtyNeeded
        {
            get { return _qtyNeeded; }
            set { _qtyNeeded = value; }
        }
        public decimal? OnOrder
        {
            get { return _onOrder; }
            set { _onOrder = value; }
        }
        public decimal? BackOrder
        {
            get { return _backOrder; }
            set { _backOrder = value; }
        }
        public decimal? Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
    }
}

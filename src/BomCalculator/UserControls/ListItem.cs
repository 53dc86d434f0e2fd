/*
 * Holds the stock, quantity and price figures for one row of a BOM tree and writes the results
 * back into that row's node columns. When a quantity or price changes, SetFlags first refreshes
 * stock and quantity. That step copies figures from the TreeItems entry with the same stock code
 * and takes stock from the parent row's stock after. It then computes stock after and shortage
 * through CtrlTreeView, and finally adjusts terminal stock or hands non-terminal items to
 * ComponentController. Prices and BOM part-price rows are recalculated afterwards on request.
 * AdjusterValues instead loads figures from a LookupDTO and prices the order with minimum-order
 * rounding. The fields mirror node columns, and a child reads its parent's NewStock, so parents
 * must be recalculated first.
 */
#region Using Directives

using System;
using System.Data;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using BomCalculator;
using BomCalculator.Data;

#endregion

namespace BomCalculator.UserControls
{
    #region class ListItem

    /// <summary>
    /// Most properties are plain accessors; only DisplayQtyNeeded computes, and the derived figures
    /// are written by the internal methods, not by the setters.
    /// </summary>
    public class ListItem
    {
        #region fields

        /// <summary>
        /// Supplies the TreeItems lookup by stock code, the price lookup, the quote build
        /// multiplier and the part-price row methods used below.
        /// </summary>
        private CtrlTreeView _theTreeView;
        private CtrlListView _theListView;
        /// <summary>
        /// The tree row whose columns mirror these fields; the calculation methods write into it
        /// with SetValue, so it must be set before any of them runs.
        /// </summary>
        private TreeListNode _node;
        private PriceDTO _price;
        private decimal? _inStock;
        private string _stockCode;
        private string _description;
        private string _mfgCode;
        private decimal _unitQty;
        private decimal? _qtyNeeded;
        private decimal? _adjustedQtyNeeded;
        private decimal? _onOrder;
        private decimal? _reserved;
        private decimal? _backOrder;
        private decimal? _shortage;
        private decimal? _newStock;
        private decimal? _feedbackQty;
        private decimal? _toOrderQty;
        private decimal? _orderQtyCost;
        private string _supplier;
        private string _supplierCode;
        private int? _leadTime;
        private decimal? _qty;
        private decimal? _unitPrice;
        private decimal? _totalPrice;
        /// <summary>
        /// Stock carried down from the parent row: UpdateStockAndQty sets it, MinOrderQty subtracts
        /// it from the minimum order, and AdjustTerminalStock clears it.
        /// </summary>
        private decimal _parentStock;

        private int _treeLevel;

        #endregion

        #region properties

        internal TreeListNode TreeNode
        {
            get { return _node; }
            set { _node = value; }
        }

        internal PriceDTO Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public string StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string MfgCode
        {
            get { return _mfgCode; }
            set { _mfgCode = value; }
        }
        public decimal UnitQty
        {
            get { return _unitQty; }
            set { _unitQty = value; }
        }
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
        public decimal? AdjustedQtyNeeded
        {
            get { return _adjustedQtyNeeded; }
            set { _adjustedQtyNeeded = value; }
        }
        /// <summary>
        /// Reading this rounds QtyNeeded and AdjustedQtyNeeded to two decimals in place, so the
        /// getter changes stored values. The adjusted figure is returned only when both are set; an
        /// adjusted value with no QtyNeeded yields null. Example: 3.456 and 4.001 become 3.46 and
        /// 4.00, and 4.00 is returned.
        /// </summary>
        public decimal? DisplayQtyNeeded
        {
            get
            {
                if (QtyNeeded.HasValue)
                    QtyNeeded = Math.Round(QtyNeeded.Value, 2);

                if (AdjustedQtyNeeded.HasValue)
                    AdjustedQtyNeeded = Math.Round(AdjustedQtyNeeded.Value, 2);

                if (QtyNeeded.HasValue && AdjustedQtyNeeded.HasValue)
                    return AdjustedQtyNeeded.Value;
                else
                {
                    return _qtyNeeded;
                }
            }
        }
        public decimal? OnOrder
        {
            get { return _onOrder; }
            set { _onOrder = value; }
        }
        public decimal? Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        public decimal? BackOrder
        {
            get { return _backOrder; }
            set { _backOrder = value; }
        }

        public decimal? Shortage
        {
            get { return _shortage; }
            set { _shortage = value; }
        }

        public decimal? NewStock
        {
            get { return _newStock; }
            set { _newStock = value; }
        }
        public decimal? FeedbackQty
        {
            get { return _feedbackQty; }
            set { _feedbackQty = value; }
        }
        public decimal? ToOrderQty
        {
            get { return _toOrderQty; }
            set { _toOrderQty = value; }
        }
        public decimal? OrderQtyCost
        {
            get { return _orderQtyCost; }
            set { _orderQtyCost = value; }
        }
        public string SupplierName
        {
            get { return _supplier; }
            set { _supplier = value; }
        }
        public string SupplierCode
        {
            get { return _supplierCode; }
            set { _supplierCode = value; }
        }
        public int? LeadTime
        {
            get { return _leadTime; }
            set { _leadTime = value; }
        }
        public decimal? Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        public decimal? UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }
        public decimal? TotalPrice
        {
            get { return _totalPrice; }
            set { _totalPrice = value; }
        }



        public decimal ParentStock
        {
            get { return _parentStock; }
            set { _parentStock = value; }
        }
        public int TreeLevel
        {
            get { return _treeLevel; }
            set { _treeLevel = value; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Returns the stock code, which is null until StockCode is set.
        /// </summary>
        public override string ToString()
        {
            return _stockCode;
        }
        #endregion

        /// <summary>
        /// Only stores references; no figure is calculated until SetFlags or AdjusterValues runs.
        /// </summary>
        internal ListItem(CtrlTreeView theTreeView, CtrlListView theListView, TreeListNode treeNode)
        {
            this._theTreeView = theTreeView;
            this._theListView = theListView;
            this._node = treeNode;
        }

        // quantity or price changed
        internal void SetFlags(bool calculatePrice, bool calculateBomPurchasePrices, bool calculateBomTotalPurchasePrices)
        {

            // update stock/newstock/shortage/qty to buy fields
            UpdateStockAndQty();

            // Prices come after UpdateStockAndQty because CalculatePrices falls back to
            // _qtyNeeded, which that call has just refreshed.
            if (calculatePrice)
            {
                CalculatePrices();
            }

            // The BOM part-price rows are rebuilt last, once this row's stock and price fields are
            // current.
            if (calculateBomPurchasePrices)
            {
                BomPurchasePricesChanged(_node);
            }
        }

        /// <summary>
        /// Copies in-stock, needed, on-order, back-order and reserved figures from the lookup,
        /// keeping 0 for any that equal zero. It then derives stock after and shortage and prices
        /// the order. Returns true when the shortage is zero or less, and false once an order cost
        /// has been set.
        /// </summary>
        internal bool AdjusterValues(LookupDTO l)
        {
            bool b = true;

            // Order quantity used for stock after: the existing _toOrderQty when set and non-zero,
            // otherwise 1.
            decimal? dQty = 1;
            // Threshold for CalculateOrderQtyCost; a shortage at or below it needs no order.
            decimal? dZeroCheck = 0;

            decimal? dInStock = 0;
            decimal? dQtyNeeded = 0;
            decimal? dOnOrder = 0;
            decimal? dBackOrder = 0;
            decimal? dReserved = 0;

            if (_toOrderQty != null && _toOrderQty != 0)
            {
                dQty = _toOrderQty;
            }

            if (l.InStock != 0)
            {
                dInStock = l.InStock;
            }
            if (l.QtyNeeded != 0)
            {
                dQtyNeeded = l.QtyNeeded;
            }
            if (l.OnOrder != 0)
            {
                dOnOrder = l.OnOrder;
            }
            if (l.BackOrder != 0)
            {
                dBackOrder = l.BackOrder;
            }
            if (l.Reserved != 0)
            {
                dReserved = l.Reserved;
            }



            _inStock = dInStock;
            _qtyNeeded = dQtyNeeded;
            _onOrder = dOnOrder;
            _backOrder = dBackOrder;
            _reserved = dReserved;

            // Only these three columns are written here; back order and reserved stay in the
            // fields. _qtyNeeded is rounded afterwards, so this column gets the value as loaded.
            _node.SetValue(cols.colInStock, _inStock);
            _node.SetValue(cols.colQtyNeeded, _qtyNeeded);
            _node.SetValue(cols.colOnOrderQty, _onOrder);


            if (b)
            {
                // Stock after is computed from the unrounded needed quantity, and both results are
                // then rounded to two decimals.
                _newStock = CtrlTreeView.NewStock(dQty.Value, _unitQty, _qtyNeeded, _inStock, _onOrder);
                _qtyNeeded = Math.Round(_qtyNeeded.Value, 2);
                _newStock = Math.Round(_newStock.Value, 2);
                _qty = dQty;

                // A negative stock is clamped to 0 by CalculateTotalInStock, which also replaces
                // the stock after just computed.
                if (_inStock < 0)
                {
                    CalculateTotalInStock();
                }
            }

            if (b)
            {
                // Uses _inStock as it stands after any clamping above.
                _shortage = CtrlTreeView.Shortage(
                    _unitQty
                    , _qtyNeeded
                    , _inStock
                    , _backOrder
                    , _onOrder
                    , _reserved);
                _shortage = Math.Round(_shortage.Value, 2);
            }

            if (b)
            {
                return CalculateOrderQtyCost(_shortage, dZeroCheck, _unitQty, _unitPrice);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when shortage is at or below zeroCheck (no order needed); otherwise sets
        /// _orderQtyCost and returns false.
        /// </summary>
        private bool CalculateOrderQtyCost(decimal? shortage, decimal? zeroCheck, decimal? unitQty, decimal? unitPrice)
        {
            // A null shortage makes this comparison false, so the method continues and the .Value
            // in the rounding below throws InvalidOperationException.
            bool b = shortage <= zeroCheck;
            if (b)
                return b;

            // The TreeItem for this stock code supplies the minimum order quantity and the order
            // unit.
            TreeItem ti = _theTreeView.TreeItems[StockCode];

            // Converts the shortage to order units by dividing by the unit quantity; a zero,
            // negative or null unit quantity divides by 1 instead. Example: shortage 25 and
            // UnitQty 2 give 12.5.
            if (unitQty > 0)
            {
                _feedbackQty = (shortage / unitQty);
                _feedbackQty = Math.Round(_feedbackQty.Value, 2);
            }
            else
            {
                _feedbackQty = (shortage / 1);
                _feedbackQty = Math.Round(_feedbackQty.Value, 2);
            }

            // Below the minimum, the cost uses the minimum rather than the shortage. Example: with
            // MinOrderQty 10 and parent stock 0, a feedback of 8 is costed as 10 units while
            // _feedbackQty stays 8.
            if (_feedbackQty < MinOrderQty(ti))
            {
                _orderQtyCost = CostCalc(MinOrderQty(ti), unitPrice);

                return b;
            }

            // Quantities that are not a multiple of MinOrdUnitQty are rounded up to the next
            // multiple.
            if ((_feedbackQty % ti.MinOrdUnitQty) != 0)
            {
                // Example: 12.5 with MinOrdUnitQty 5 leaves a remainder of 2.5, so CalcMoq gives
                // 15 and the cost is 15 times the unit price. A MinOrdUnitQty of 0 makes the
                // remainder throw DivideByZeroException.
                _orderQtyCost = CostCalc(CalcMoq(_feedbackQty, ti), unitPrice);

                return b;
            }
            else
            {
                // An exact multiple is costed as it stands.
                _orderQtyCost = CostCalc(_feedbackQty, unitPrice);

                return b;
            }
        }

        /// <summary>
        /// Lowers the minimum only by positive parent stock; zero or negative parent stock leaves
        /// it unchanged. Example: minimum 10 gives 6 with parent stock 4 and 10 with parent stock
        /// -3. Parent stock above the minimum yields a negative value.
        /// </summary>
        private decimal MinOrderQty(TreeItem ti)
        {
            return (((ti.MinOrderQty - _parentStock) < ti.MinOrderQty)
                    ? (ti.MinOrderQty - _parentStock)
                    : ti.MinOrderQty);
        }

        /// <summary>
        /// Rounds down to a multiple of MinOrdUnitQty and adds one more unit. Its one caller
        /// reaches it only when the quantity is not already a multiple. Null counts as 0 and
        /// returns one unit. Example: 12.5 with unit 5 gives 10 + 5 = 15.
        /// </summary>
        private static decimal CalcMoq(decimal? qty, TreeItem ti)
        {
            return (Math.Floor((qty ?? 0) / ti.MinOrdUnitQty) * ti.MinOrdUnitQty) + ti.MinOrdUnitQty;
        }

        /// <summary>
        /// Clamps a negative stock to 0 in both field and column, then sets stock after from the
        /// stock as it was before clamping. Its only caller reaches it with a negative stock, so a
        /// non-negative needed quantity takes the middle branch. Example: stock -5 and needed 3
        /// give stock after 0.
        /// </summary>
        private void CalculateTotalInStock()
        {
            decimal originalInStock = _inStock.Value;

            if (originalInStock < 0)
            {
                _inStock = 0;
                _node.SetValue(cols.colInStock, 0);
            }

            // Comparisons use the original, possibly negative, stock; a null needed quantity
            // matches no branch and leaves _newStock unchanged.
            if (_qtyNeeded == 0)
            {
                _newStock = _qtyNeeded;
                _node.SetValue(cols.colStockAfter, _qtyNeeded);
            }
            else if (_qtyNeeded >= originalInStock)
            {
                _newStock = 0;
                _node.SetValue(cols.colStockAfter, 0);
            }
            else if (_qtyNeeded < originalInStock)
            {

                // Example: stock 8 and needed 3 give 5.
                _newStock = Math.Abs(originalInStock - _qtyNeeded.Value);
                _node.SetValue(cols.colStockAfter, _newStock);
            }
        }
        /// <summary>
        /// Null if either the quantity or the unit price is null.
        /// </summary>
        private decimal? CostCalc(decimal? qty, decimal? unitPrice)
        {
            return unitPrice * qty;
        }

        /// <summary>
        /// recalc stock and qty to buy fields
        /// </summary>
        private void UpdateStockAndQty()
        {
            // Needed quantity and stock come from the ListItem registered in TreeItems under this
            // stock code, so that entry must exist and hold current figures.
            TreeItem ti = _theTreeView.TreeItems[StockCode];

            _qtyNeeded = ti.ListItem._qtyNeeded;

            _inStock = ti.ListItem.InStock;


            if (ti.TreeLevel == 1)
            {
                // top item with no children will have no components so use UnitQty = 1 (rather than from the parent)
                _parentStock = ti.FirstNode.GetValue(cols.colUnitQty) == DBNull.Value
                    ? 1
                    : (decimal)ti.FirstNode.GetValue(cols.colUnitQty);
                // The ?? applies to the product, so a null Qty gives 0. Example: a UnitQty cell of
                // 2 and Qty 3 give parent stock 6; an empty cell counts as 1.
                _parentStock = _parentStock * ti.ListItem.Qty ?? 0;

            }
            else
            {
                // assign stock and stock after from parent
                TreeItem parentTi = _theTreeView.TreeItems[ti.ListItem.TreeNode.ParentNode.GetValue(cols.colStockCode).ToString()];
                // Only the column shows the parent's stock after; the _inStock field keeps the
                // value copied above. The parent must have been recalculated first for its
                // NewStock to be current.
                _node.SetValue(cols.colInStock, parentTi.ListItem.NewStock);
                _parentStock = parentTi.ListItem.NewStock ?? 0;
            }

            // calculate in stock
            _newStock = CtrlTreeView.NewStock(_toOrderQty ?? 0, _unitQty, _qtyNeeded, _inStock, _onOrder);

            // calculate shortage
            _shortage = CtrlTreeView.Shortage(_unitQty, _qtyNeeded, _inStock, _backOrder, _onOrder, _reserved);

            // These columns are written before terminal stock is handled, and AdjustTerminalStock
            // may overwrite the stock-after column.
            _node.SetValue(cols.colStockAfter, _newStock);
            _node.SetValue(cols.colShortage, _shortage);
            _node.SetValue(cols.colToOrderQty, _toOrderQty);

            // calculate qty needed (for the children)
            if (ti.Terminal)
            {
                // if not children, recalc stock here
                if (ti.TreeLevel != 1)
                    AdjustTerminalStock(ti);
            }
            else
            {
               // Non-terminal items are handed to ComponentController; top-level terminal items
               // get neither step.
               ComponentController.RecalculateComponents(ti);
            }
        }

        /// <summary>
        /// Acts only when the item's parent stock is non-zero and the order quantity is exactly 0;
        /// a null order quantity fails the check and nothing changes. Stock after becomes parent
        /// stock minus UnitQty rounded to two decimals, then parent stock and stock are zeroed.
        /// Example: parent stock 10 and UnitQty 2.345 give 10 - 2.35 = 7.65.
        /// </summary>
        private void AdjustTerminalStock(TreeItem ti)
        {

            decimal parentStock = ti.ListItem.ParentStock;

            // if stock changed but quantity not changed
            if (parentStock != 0 && _toOrderQty == 0)
            {
                _newStock = parentStock;
                _newStock -= Math.Round(ti.ListItem._unitQty, 2);
                _parentStock = 0;
                _inStock = 0;
                // Written from the just-cleared _parentStock, so the stock column shows 0.
                _node.SetValue(cols.colInStock, _parentStock);
                _node.SetValue(cols.colStockAfter, _newStock);
                return;
            }
        }

        /// <summary>
        /// calculate prices
        /// </summary>
        private void CalculatePrices()
        {


            // lookup price for stock code
            _price = _theTreeView.LookupStockCodePrice(_stockCode);
            // The looked-up price goes to both column and field before the totals below use it.
            _node.SetValue(cols.colUnitPrice, _price.UnitPrice);
            _unitPrice = _price.UnitPrice;

            // active fields
            decimal unitPrice = _price.UnitPrice.HasValue ? _price.UnitPrice.Value : 0;
            // A missing multiplier counts as 0, which makes any positive-price total 0.
            decimal qbm = _theTreeView._qbm.HasValue ? _theTreeView._qbm.Value : 0;



            // The order quantity is priced when set and non-zero; otherwise the needed quantity
            // is.
            decimal? qty = ToOrderQty;
            if (qty == null || qty == 0)
            {
                qty = _qtyNeeded;
            }


            // qty * qbm (quote build multiplier) * unitPrice
            if (unitPrice > 0)
            {
                // Example: quantity 4, multiplier 1.5 and unit price 2 give 12.
                _totalPrice = (qty ?? 0) * qbm * unitPrice;
            }
            else
            {
                // With no positive price, the total is the raw unit price, which may be null or
                // zero.
                _totalPrice = _price.UnitPrice;
            }


            // Totals under the minimum cost become 0; for example, 12 against a MinCost of 15
            // gives 0. A null total compares false and stays null.
            if (qty == null || _totalPrice < _price.MinCost)
                _totalPrice = 0;




            _node.SetValue(cols.colTotalPrice, _totalPrice);
        }

        /// <summary>
        /// recalculate the purchase price rows of the node's bom
        /// </summary>
        /// <param name="node"></param>
        private void BomPurchasePricesChanged(TreeListNode node)
        {
            // The item is found by the stock code in the node's column. Its part-price rows are
            // then removed, recalculated and added back, in that order.
            var ti = _theTreeView.TreeItems[node.GetValue(cols.colStockCode).ToString()];
            _theTreeView.RemovePartPriceRows(ti);
            _theTreeView.CalculateBomPurchasePrices(ti);
            _theTreeView.AddPartPriceRows(ti);

        }
    }

    #endregion

}

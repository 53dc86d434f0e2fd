using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using BomCalculator.Data;

namespace BomCalculator.UserControls
{
    /// <summary>
    /// The parts tree: a row (ListItem) per node, a TreeItem per stock code, and under each
    /// recalculated bom one row showing its purchase price.
    /// </summary>
    public class CtrlTreeView : UserControl
    {
        // quote build multiplier: 1 = no mark-up
        internal decimal? _qbm = 1;

        private readonly TreeList _treeList = new TreeList();
        private readonly Dictionary<string, TreeItem> _treeItems = new Dictionary<string, TreeItem>();
        private readonly Dictionary<TreeItem, decimal?> _purchasePrices = new Dictionary<TreeItem, decimal?>();
        private readonly Dictionary<TreeItem, TreeListNode> _priceRows = new Dictionary<TreeItem, TreeListNode>();

        internal Dictionary<string, TreeItem> TreeItems
        {
            get { return _treeItems; }
        }

        internal static decimal NewStock(decimal qty, decimal unitQty, decimal? qtyNeeded, decimal? inStock, decimal? onOrder)
        {
            return (inStock ?? 0) + (onOrder ?? 0) + qty * unitQty - (qtyNeeded ?? 0);
        }

        internal static decimal Shortage(decimal unitQty, decimal? qtyNeeded, decimal? inStock, decimal? backOrder, decimal? onOrder, decimal? reserved)
        {
            return Math.Max(0, (qtyNeeded ?? 0) + (reserved ?? 0) + (backOrder ?? 0) - (inStock ?? 0) - (onOrder ?? 0));
        }

        internal static IEnumerable<ListItem> Components(TreeItem ti)
        {
            return ti.FirstNode.Nodes.Select(n => n.Tag).OfType<ListItem>();
        }

        /// <summary>
        /// Adds a part row under the parent node (null: as a top row) and applies its stock figures.
        /// </summary>
        internal ListItem AddPart(TreeListNode parentNode, string stockCode, decimal unitQty, LookupDTO stock)
        {
            TreeListNode node = _treeList.AppendNode(parentNode);
            node.SetValue(cols.colStockCode, stockCode);
            node.SetValue(cols.colUnitQty, unitQty);

            ListItem item = new ListItem(this, null, node);
            item.StockCode = stockCode;
            item.UnitQty = unitQty;
            item.ToOrderQty = 0;
            item.TreeLevel = parentNode == null ? 1 : ((ListItem)parentNode.Tag).TreeLevel + 1;
            node.Tag = item;

            if (!_treeItems.ContainsKey(stockCode))
            {
                PriceDTO price = PriceDTO.GetByStockCode(stockCode) ?? new PriceDTO();
                TreeItem ti = new TreeItem();
                ti.ListItem = item;
                ti.FirstNode = node;
                ti.TreeLevel = item.TreeLevel;
                ti.Terminal = true;
                ti.MinOrderQty = (decimal)(price.Min ?? 0);
                ti.MinOrdUnitQty = (decimal)(price.PackIncrement > 0 ? price.PackIncrement : 1);
                _treeItems[stockCode] = ti;
            }
            if (parentNode != null)
            {
                _treeItems[parentNode.GetValue(cols.colStockCode).ToString()].Terminal = false;
            }

            item.AdjusterValues(stock);
            return item;
        }

        /// <summary>
        /// The part's price record (or a new one) with its unit price at the row's order qty (its
        /// needed qty when none is ordered) and the cost of its minimum order.
        /// </summary>
        internal PriceDTO LookupStockCodePrice(string stockCode)
        {
            PriceDTO price = PriceDTO.GetByStockCode(stockCode) ?? new PriceDTO();
            ListItem item = _treeItems[stockCode].ListItem;
            price.UnitPrice = price.LookupCost(((item.ToOrderQty ?? 0) != 0 ? item.ToOrderQty : item.QtyNeeded) ?? 0);
            price.MinCost = (decimal?)price.Min * price.LookupCost((decimal)(price.Min ?? 0));
            return price;
        }

        internal void RemovePartPriceRows(TreeItem ti)
        {
            TreeListNode row;
            if (_priceRows.TryGetValue(ti, out row))
            {
                _treeList.DeleteNode(row);
                _priceRows.Remove(ti);
            }
        }

        /// <summary>
        /// A bom's purchase price is the sum of its components' total prices; a part without
        /// components has its own.
        /// </summary>
        internal void CalculateBomPurchasePrices(TreeItem ti)
        {
            _purchasePrices[ti] = ti.Terminal ? ti.ListItem.TotalPrice : Components(ti).Sum(c => c.TotalPrice ?? 0);
        }

        internal void AddPartPriceRows(TreeItem ti)
        {
            TreeListNode row = _treeList.AppendNode(ti.FirstNode);
            row.SetValue(cols.colTotalPrice, _purchasePrices[ti]);
            _priceRows[ti] = row;
        }
    }
}

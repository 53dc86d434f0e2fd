using System;
using System.IO;
using System.Linq;
using BomCalculator.Data;
using BomCalculator.UserControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BomCalculator.Tests
{
    public class PartsTreeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BomCalculatorTests", Guid.NewGuid().ToString());
        private readonly CtrlTreeView _tree = new CtrlTreeView();

        /// <summary>
        /// PriceDTO.FileName is static, which is why the assembly turns off test parallelization.
        /// </summary>
        public PartsTreeTests()
        {
            PriceDTO.FileName = Path.Combine(_folder, "Prices.fdb");
        }

        public void Dispose()
        {
            // The folder exists only when a test saved a price.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        internal static LookupDTO Stock(decimal inStock, decimal qtyNeeded, decimal onOrder)
        {
            return new LookupDTO { InStock = inStock, QtyNeeded = qtyNeeded, OnOrder = onOrder, BackOrder = 0, Reserved = 0 };
        }

        [Fact]
        public void OrderingABomRecalculatesItsComponentsAndPurchasePrice()
        {
            new PriceDTO { StockCode = "R1", SupplierName = "Acme", Qty1 = 1, Cost1 = 0.10m, Qty2 = 50, Cost2 = 0.05m }.Save();
            new PriceDTO { StockCode = "C1", SupplierName = "Acme", Qty1 = 1, Cost1 = 0.50m }.Save();
            ListItem bom = _tree.AddPart(null, "BOM", 1, Stock(2, 0, 0));
            ListItem r1 = _tree.AddPart(bom.TreeNode, "R1", 4, Stock(15, 5, 10));
            ListItem c1 = _tree.AddPart(bom.TreeNode, "C1", 2, Stock(0, 3, 0));

            bom.ToOrderQty = 10;
            bom.SetFlags(true, true, false);

            // 12 is the 2 in stock plus the 10 boms ordered; with no order it is back to 2 below.
            Assert.Equal(12m, bom.TreeNode.GetValue(cols.colStockAfter));
            // 4 per bom times 10 boms.
            Assert.Equal(40m, r1.TreeNode.GetValue(cols.colQtyNeeded));
            Assert.Equal(15m, r1.TreeNode.GetValue(cols.colShortage));
            Assert.Equal(8m, r1.TreeNode.GetValue(cols.colStockAfter));
            // 40 units stay below the 50 break, so 40 × 0.10 = 4.00; C1 needs 2 × 10 = 20 at 0.50
            // = 10.00.
            Assert.Equal(4.00m, r1.TreeNode.GetValue(cols.colTotalPrice));
            Assert.Equal(10.00m, c1.TreeNode.GetValue(cols.colTotalPrice));
            // The price row is the only child without a Tag; it sums 4.00 + 10.00.
            var priceRow = bom.TreeNode.Nodes.Single(n => n.Tag == null);
            Assert.Equal(14.00m, priceRow.GetValue(cols.colTotalPrice));

            bom.ToOrderQty = null;
            bom.SetFlags(true, true, false);
            Assert.Equal(2m, bom.TreeNode.GetValue(cols.colStockAfter));
            // Recalculating again leaves one price row, not a second one.
            Assert.Single(bom.TreeNode.Nodes, n => n.Tag == null);
        }

        [Fact]
        public void NewStockAndShortageRules()
        {
            // Nulls are accepted, and new stock may come out negative.
            Assert.Equal(7m, CtrlTreeView.NewStock(2, 3, 10, 5, 6));
            Assert.Equal(-3m, CtrlTreeView.NewStock(0, 3, 3, null, null));
            Assert.Equal(4m, CtrlTreeView.Shortage(3, 10, 5, 2, 4, 1));
            Assert.Equal(0m, CtrlTreeView.Shortage(3, 1, 5, null, null, null));
        }

        [Fact]
        public void TopRowTakesItsUnitQtyAndComponentsTheirParentsStock()
        {
            ListItem bom = _tree.AddPart(null, "BOM", 2, Stock(4, 1, 0));
            ListItem sub = _tree.AddPart(bom.TreeNode, "SUB", 1, Stock(1, 1, 0));
            _tree.AddPart(sub.TreeNode, "P", 1, Stock(1, 1, 0));

            bom.SetFlags(false, false, false);

            Assert.Equal(2m, bom.ParentStock);
            Assert.Equal(3m, sub.TreeNode.GetValue(cols.colInStock));
            Assert.Equal(3m, sub.ParentStock);
        }

        [Fact]
        public void PartWithoutPriceRecordHasNoPrice()
        {
            ListItem part = _tree.AddPart(null, "P", 1, Stock(0, 4, 0));

            part.SetFlags(true, false, false);

            // A missing price leaves DBNull in the cell but null in TotalPrice, two different
            // empties.
            Assert.Equal(DBNull.Value, part.TreeNode.GetValue(cols.colUnitPrice));
            Assert.Null(part.TotalPrice);
        }

        [Fact]
        public void OrderCostRisesToTheMinimumOrderAndTheNextOrderUnit()
        {
            // P has no cost breaks, only a minimum of 30 and a pack increment of 10, so its unit
            // price is set by hand.
            new PriceDTO { StockCode = "P", SupplierName = "Acme", Min = 30, PackIncrement = 10 }.Save();
            new PriceDTO { StockCode = "Q", SupplierName = "Acme", Qty1 = 1, Cost1 = 2, PackIncrement = 0 }.Save();
            ListItem part = _tree.AddPart(null, "P", 1, Stock(0, 0, 0));
            part.UnitPrice = 2;

            Assert.True(part.AdjusterValues(Stock(5, 0, 0)));
            // Nothing is needed, so there is no order cost.
            Assert.Null(part.OrderQtyCost);
            part.AdjusterValues(Stock(0, 12, 0));
            // 12 rises to the minimum 30: 30 × 2 = 60.
            Assert.Equal(60m, part.OrderQtyCost);
            part.AdjusterValues(Stock(0, 45, 0));
            // 45 rounds up to the next 10, 50: 50 × 2 = 100.
            Assert.Equal(100m, part.OrderQtyCost);
            part.AdjusterValues(Stock(0, 40, 0));
            // 40 is already a multiple of 10: 40 × 2 = 80.
            Assert.Equal(80m, part.OrderQtyCost);

            ListItem unpacked = _tree.AddPart(null, "Q", 1, Stock(0, 12.5m, 0));
            unpacked.SetFlags(true, false, false);
            unpacked.AdjusterValues(Stock(0, 12.5m, 0));
            // With no pack increment, 12.5 still rounds up to 13: 13 × 2 = 26.
            Assert.Equal(26m, unpacked.OrderQtyCost);
        }
    }
}

using System;
using System.IO;
using System.Reflection;

using DevExpress.XtraTreeList.Nodes;

using BomCalculator.Data;
using BomCalculator.UserControls;

namespace BomCalculator.Example
{
    /// <summary>
    /// Prices a bom of two parts: saves their price records, builds the tree, orders 10 boms and
    /// prints every row's cells.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BomCalculatorExample");
            if (Directory.Exists(folder))
            {
                // Starting from an empty folder keeps price records saved by an earlier run out of
                // the file, so only the two below are priced.
                Directory.Delete(folder, true);
            }
            // FileName is static and must point here before the first Save.
            PriceDTO.FileName = Path.Combine(folder, "Prices.fdb");
            new PriceDTO { StockCode = "R100", SupplierName = "Acme", Qty1 = 1, Cost1 = 0.10m, Qty2 = 50, Cost2 = 0.05m }.Save();
            new PriceDTO { StockCode = "C200", SupplierName = "Acme", Qty1 = 1, Cost1 = 0.50m, Min = 30, PackIncrement = 10 }.Save();
            Console.WriteLine("Price file: " + PriceDTO.FileName);

            CtrlTreeView tree = new CtrlTreeView();
            ListItem bom = tree.AddPart(null, "BOM1", 1, Stock(2, 0, 0));
            tree.AddPart(bom.TreeNode, "R100", 4, Stock(15, 5, 10));
            tree.AddPart(bom.TreeNode, "C200", 2, Stock(0, 3, 0));

            bom.ToOrderQty = 10;
            // SetFlags recalculates the tree; the order quantity set above shows only after it
            // runs.
            bom.SetFlags(true, true, false);
            Print(bom.TreeNode, "");
        }

        private static LookupDTO Stock(decimal inStock, decimal qtyNeeded, decimal onOrder)
        {
            return new LookupDTO { InStock = inStock, QtyNeeded = qtyNeeded, OnOrder = onOrder, BackOrder = 0, Reserved = 0 };
        }

        private static void Print(TreeListNode node, string indent)
        {
            Console.Write(indent + "-");
            // The keys in cols are internal constants, which reflection lists as non-public static
            // fields; GetValue(null) gives each key.
            foreach (FieldInfo column in typeof(cols).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                Console.Write(" {0}={1}", column.GetValue(null), node.GetValue(column.GetValue(null)));
            }
            Console.WriteLine();
            // Children, including the price row, print two spaces deeper.
            foreach (TreeListNode child in node.Nodes)
            {
                Print(child, indent + "  ");
            }
        }
    }
}

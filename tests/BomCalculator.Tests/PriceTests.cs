using System;
using System.IO;
using BomCalculator.Data;
using Xunit;

namespace BomCalculator.Tests
{
    public class PriceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BomCalculatorTests", Guid.NewGuid().ToString());

        public PriceTests()
        {
            // Each test uses its own price file, since FileName is static.
            PriceDTO.FileName = Path.Combine(_folder, "Prices.fdb");
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void PricesAreSavedSearchedChangedReloadedAndDeleted()
        {
            PriceDTO r1 = new PriceDTO { StockCode = "R1", SupplierName = "Acme", Qty1 = 10, Cost1 = 0.25m, PriceDate = new DateTime(2026, 1, 2) };
            r1.Save();
            new PriceDTO { StockCode = "C1", SupplierName = "Bolt", Min = 5 }.Save();

            Assert.Equal(new[] { "R1" }, PriceDTO.SearchList("SupplierName = 'Acme'").ConvertAll(p => p.StockCode));
            // Only StockCode is selected, so the other fields read null; index 1 is C1, the second
            // saved.
            Assert.Null(PriceDTO.SearchList(null, new[] { "StockCode" })[1].SupplierName);
            PriceDTO c1 = PriceDTO.GetByStockCode("C1");
            // Min is compared as a float.
            Assert.Equal(5f, c1.Min);
            Assert.True(PriceDTO.GetByStockCode("R1").IsSameAs(r1));

            c1.Min = 8;
            c1.Save();
            c1.Min = 1;
            // Reload drops the unsaved 1 and reads back the saved 8.
            c1.Reload();
            Assert.Equal(8f, c1.Min);
            Assert.Equal(8f, PriceDTO.GetById(c1.ID).Min);

            c1.Delete();
            Assert.Null(PriceDTO.GetByStockCode("C1"));
            Assert.Single(PriceDTO.SearchList());
        }

        [Fact]
        public void LookupCostTakesTheHighestBreakAtOrBelowTheQuantity()
        {
            PriceDTO price = new PriceDTO();
            // With no breaks there is no cost.
            Assert.Null(price.LookupCost(5));

            price.Qty1 = 10;
            price.Cost1 = 1.00m;
            price.Qty2 = 100;
            price.Cost2 = 0.80m;
            Assert.Equal(1.00m, price.LookupCost(5));
            // 99 is still below the 100 break, so the first cost applies.
            Assert.Equal(1.00m, price.LookupCost(99));
            Assert.Equal(0.80m, price.LookupCost(100));
            Assert.Equal(0.80m, price.LookupCost(500));
        }

        [Fact]
        public void QtyCostShowsFullBreaksOnly()
        {
            PriceDTO price = new PriceDTO { Qty1 = 10, Cost1 = 1.5m, Qty2 = 20 };
            Assert.Equal("10@1.5", price.QtyCost1);
            // A break shows only when it has both quantity and cost.
            Assert.Equal("", price.QtyCost2);
            // Ten comma-joined fields with empty ones kept: the first break and nine blanks.
            Assert.Equal("10@1.5,,,,,,,,,", price.ToString());
        }

        [Fact]
        public void ValidateRefusesMissingStockCodeAndDuplicates()
        {
            // Save validates first, so a missing stock code throws.
            Assert.Throws<InvalidOperationException>(() => new PriceDTO { SupplierName = "Acme" }.Save());
            PriceDTO saved = new PriceDTO { StockCode = "R1", SupplierName = "Acme", SupplierPartCode = "A-1" };
            saved.Save();
            saved.Refresh();
            // Saving stamps LastUpdated.
            Assert.NotNull(PriceDTO.GetById(saved.ID).LastUpdated);

            // A record matching the saved one is refused; changing only the supplier part code to
            // A-2 passes.
            Assert.Throws<InvalidOperationException>(() => new PriceDTO { StockCode = "R1", SupplierName = "Acme", SupplierPartCode = "A-1" }.Validate());
            new PriceDTO { StockCode = "R1", SupplierName = "Acme", SupplierPartCode = "A-2" }.Validate();
        }
    }
}

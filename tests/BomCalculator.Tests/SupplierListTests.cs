using System.Linq;
using BomCalculator.Data;
using BomCalculator.UserControls;
using ListFiltering;
using Xunit;

namespace BomCalculator.Tests
{
    public class SupplierListTests
    {
        /// <summary>
        /// Shared by all tests; the unit quantities 10, 3, 1 and 7 are filtered against 3.
        /// </summary>
        private static readonly ListItem[] Rows =
        {
            Row("R1", "Acme", "AC", 10),
            Row("R2", "Bolt", "BO", 3),
            Row("R3", "Acme", "AC", 1),
            Row("R4", "Cog", "CO", 7),
        };

        private static ListItem Row(string stockCode, string supplier, string code, decimal unitQty)
        {
            return new ListItem(null, null, null) { StockCode = stockCode, SupplierName = supplier, SupplierCode = code, UnitQty = unitQty };
        }

        private static string Codes(string block, CompareOpEnum op, string[] names, bool exceptions, bool showAll = false)
        {
            // Every call filters UnitQty against "3", which compares as a number.
            ComponentStorage.SearchFilter[] filters = { new ComponentStorage.SearchFilter("UnitQty", op, "3") };
            return string.Join(",", ListItemFilter.GetSuppliersList(block, Rows, filters, names, exceptions, showAll).Select(i => i.StockCode));
        }

        [Fact]
        public void SuppliersWithinNamesFilterAndBlockAreListed()
        {
            // Only Acme and Bolt rows with UnitQty ≥ 3: R3 has 1 and R4 is Cog.
            Assert.Equal("R1,R2", Codes("", CompareOpEnum.GreaterThanOrEqual, new[] { "Acme", "Bolt" }, false));
            Assert.Equal("R1", Codes("acme (ac) unitqty=10", CompareOpEnum.GreaterThanOrEqual, new[] { "Acme", "Bolt" }, false));
            // With exceptions set, the names are excluded instead, leaving Cog's R4.
            Assert.Equal("R4", Codes("", CompareOpEnum.GreaterThanOrEqual, new[] { "Acme", "Bolt" }, true));
            // showAll lists every row even though Undefined matches nothing.
            Assert.Equal("R1,R2,R3,R4", Codes("", CompareOpEnum.Undefined, null, false, true));
            Assert.Equal("", Codes("Zeta", CompareOpEnum.GreaterThanOrEqual, null, false));
        }

        [Theory]
        [InlineData(CompareOpEnum.Equal, "R2")]
        [InlineData(CompareOpEnum.NotEqual, "R1,R3,R4")]
        [InlineData(CompareOpEnum.LessThan, "R3")]
        [InlineData(CompareOpEnum.LessThanOrEqual, "R2,R3")]
        [InlineData(CompareOpEnum.GreaterThan, "R1,R4")]
        [InlineData(CompareOpEnum.GreaterThanOrEqual, "R1,R2,R4")]
        [InlineData(CompareOpEnum.Undefined, "")]
        public void EachOperatorComparesNumbersAsNumbers(CompareOpEnum op, string expected)
        {
            Assert.Equal(expected, Codes("", op, null, false));
        }

        [Fact]
        public void TextIsComparedIgnoringCase()
        {
            Assert.True(new ComponentStorage.SearchFilter("SupplierName", CompareOpEnum.Equal, "ACME").Matches(Rows[0]));
            // "ACME" sorts before "BOLT" once case is ignored.
            Assert.True(new ComponentStorage.SearchFilter("SupplierName", CompareOpEnum.LessThan, "bolt").Matches(Rows[0]));
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BomCalculator.Data;
using SystemInterop;
using Xunit;

namespace BomCalculator.Tests
{
    public class TextTests
    {
        [Fact]
        public void CsvFieldsWithQuotesCommasAndLineBreaksReadBack()
        {
            // The rows cover a quote, a comma and a CRLF inside one field, a comma in the first
            // field and an empty second field, so every escaping case must read back unchanged.
            string[][] rows = { new[] { "R1", "plain" }, new[] { "R2", "say \"hi\", then\r\nleave" }, new[] { "R,3", "" } };
            string file = Path.GetTempFileName();
            SystemApi.WriteTextFile(file, string.Join("\r\n", rows.Select(r => SystemApi.EscapeCsvField(r[0]) + "," + SystemApi.EscapeCsvField(r[1]))) + "\r\n");

            var read = SystemApi.ReadCsvRows(file);

            File.Delete(file);
            Assert.Equal(rows.Select(r => r[0] + "|" + r[1]), read.Select(r => r.Code + "|" + r.Value));
            // Embedded quotes are doubled and the field is wrapped in quotes.
            Assert.Equal("\"a\"\"b\"", SystemApi.EscapeCsvField("a\"b"));
        }

        [Fact]
        public void DocTypeOptionsCarryTheirResourceTexts()
        {
            var options = SystemApi.GetDocTypeOptions("DocType");

            Assert.Equal(new[] { DocTypeEnum.Design, DocTypeEnum.Production }, options.Select(o => o.Value).ToArray());
            Assert.Equal(SystemApi.GetResourceText("DocTypeProduction"), options[1].Code);
            Assert.StartsWith("Production", options[1].Code);
        }

        [Fact]
        public void FieldValuesAreLoadedFromADocumentAndFormatted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BomCalculator", "fields-doc");
            string file = Path.GetTempPath() + "fields-doc.txt";
            // The line without "=" is dropped, and a value that itself contains "=" stays whole.
            File.WriteAllText(file, "Part=R1\nno field here\nNote=a=b\n");

            FieldValues values = SystemApi.LoadFieldValues(file);

            // Loading creates a temp folder named after the document, and clearing it removes that
            // folder.
            Assert.True(Directory.Exists(folder));
            SystemApi.ClearTempFolder(file);
            File.Delete(file);
            Assert.False(Directory.Exists(folder));
            Assert.Equal("Part=R1" + Environment.NewLine + "Note=a=b", SystemApi.FormatFieldValues(values));
        }

        [Fact]
        public void MatchesTextFollowsTheComparison()
        {
            Assert.True(SystemApi.MatchesText("Resistor 10K", "10k", StringComparison.OrdinalIgnoreCase));
            Assert.False(SystemApi.MatchesText("Resistor 10K", "10k", StringComparison.Ordinal));
        }

        [Fact]
        public void ControlValuesFollowTheCultureOrTheInvariantOne()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, while the invariant string keeps the
            // dot.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            using (NumericUpDown number = new NumericUpDown { DecimalPlaces = 1, Value = 1.5m })
            using (CheckBox check = new CheckBox { Checked = true })
            {
                Assert.Equal("1,5", SystemApi.GetControlValue(number));
                Assert.Equal("1.5", SystemApi.ToInvariantString(number));
                Assert.Equal("True", SystemApi.GetControlValue(check));
            }
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}

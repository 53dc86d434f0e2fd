using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SystemInterop;
using Xunit;

namespace BomCalculator.Tests
{
    public class PrintingTests
    {
        [Fact]
        public void InchesAndMillimetresBecomeTheGraphicsPixels()
        {
            using (Bitmap page = new Bitmap(10, 10))
            {
                // X and Y resolutions differ, so widths use 200 dpi and heights 300: 1.5 in × 200
                // = 300, 2 in × 300 = 600, 254 mm = 10 in × 300 = 3000.
                page.SetResolution(200, 300);
                using (Graphics g = Graphics.FromImage(page))
                {
                    Assert.Equal(300f, SystemApi.MeasureStringWidth(1.5f, g));
                    Assert.Equal(600f, SystemApi.MeasureStringHeight(2, g));
                    Assert.Equal(3000, SystemApi.ConvertMillimetersToPixelsY(254, g));
                    // Line spacing scales linearly; compared to three decimals.
                    Assert.Equal(3 * SystemApi.MeasureLineSpacing(1, g), SystemApi.MeasureLineSpacing(3, g), 3);
                    // Font metrics vary with the installed fonts, so these are checked as ranges.
                    Assert.InRange(SystemApi.MeasureBaseline(1, g), 300f, 300f + SystemApi.MeasureLineSpacing(1, g));
                    // Twice the width gives twice the characters, give or take one from rounding.
                    Assert.InRange(SystemApi.GetCharsPerLine(2, g), 2 * SystemApi.GetCharsPerLine(1, g), 2 * SystemApi.GetCharsPerLine(1, g) + 1);
                    Assert.InRange(SystemApi.GetColumnCount(1, g), 1, SystemApi.GetCharsPerLine(1, g) - 1);
                    Assert.InRange(SystemApi.GetLinesPerPage(1, g), 1, 300);
                }
            }
        }

        [Fact]
        public void FormFocusTitleAndStatus()
        {
            using (Form form = new Form())
            {
                TextBox first = new TextBox { Name = "first" };
                TextBox second = new TextBox { Name = "second" };
                StatusStrip status = new StatusStrip();
                status.Items.Add(new ToolStripStatusLabel());
                form.Controls.AddRange(new Control[] { first, second, status });
                // Shown so the controls get window handles before focus and text are read through
                // them.
                form.Show();
                form.ActiveControl = second;

                Assert.Equal("second", SystemApi.GetFocusedControlName(form));
                SystemApi.SetFormTitle(form, "Bom");
                Assert.Equal("Bom", SystemApi.GetFormText(form));
                SystemApi.SetFormStatus(form, "Ready");
                Assert.Equal("Ready", status.Items[0].Text);
                // Text set through the window handle appears in the TextBox's Text.
                SystemApi.SetWindowText(first.Handle, "R1");
                Assert.Equal("R1", first.Text);
            }
        }

        [Fact]
        public void ReportFolderIsBuiltClearedAndRefusedForAnInvalidName()
        {
            // The prefix ends with a separator, so the folder is prefix + "Bom" + "_Parts" + "_1".
            string prefix = Path.Combine(Path.GetTempPath(), "BomCalculatorTests") + Path.DirectorySeparatorChar;
            string folder = prefix + "Bom_Parts_1";
            string error;

            Assert.True(SystemApi.TryBuildReportPath("Bom", "_Parts", prefix, "_1", false, false, out error));
            File.WriteAllText(Path.Combine(folder, "old.txt"), "");
            // The true argument clears files already in the folder.
            Assert.True(SystemApi.TryBuildReportPath("Bom", "_Parts", prefix, "_1", true, false, out error));
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            // A NUL character makes the path invalid: false, with an error message.
            Assert.False(SystemApi.TryBuildReportPath("Bom\0", "_Parts", prefix, "_1", false, false, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void PrintQueuesAreTheSystemsPrinters()
        {
            string[] printers = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
            // Same printers in the same order as the system's list; an unknown name gives none.
            Assert.Equal(printers, SystemApi.GetPrintQueues().Select(q => q.Name).ToArray());
            Assert.Empty(SystemApi.GetPrintQueues("No such printer"));
            using (ComboBox combo = new ComboBox())
            {
                SystemApi.FillComboBox(combo);
                Assert.Equal(printers, combo.Items.Cast<string>().ToArray());
                SystemApi.ResetComboBox(combo);
                Assert.Empty(combo.Items);
            }
        }
    }
}

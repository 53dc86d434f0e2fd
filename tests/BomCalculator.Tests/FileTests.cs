using System;
using System.Drawing;
using System.IO;
using BomCalculator.Data;
using SystemInterop;
using Xunit;

namespace BomCalculator.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BomCalculatorTests", Guid.NewGuid().ToString());

        public FileTests()
        {
            SystemApi.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            SystemApi.DeleteDirectory(_folder);
            // A folder left behind fails the test here instead of piling up under the temp path.
            Assert.False(Directory.Exists(_folder));
        }

        [Fact]
        public void ComponentImageIsSavedAndLoadedBack()
        {
            byte[] data;
            using (Bitmap drawn = new Bitmap(96, 64))
            {
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    g.Clear(Color.Red);
                }
                data = SystemApi.EncodeImage(drawn, 90);
            }
            ComponentDTO component = new ComponentDTO { ImageLocalPath = Path.Combine(_folder, "part.jpg") };
            DateTime time = new DateTime(2025, 3, 4, 5, 6, 7);

            SystemApi.SaveComponentData(component, data, time);

            DateTime saved;
            Assert.True(SystemApi.TryGetFileTime(component.ImageLocalPath, out saved));
            // The time has whole seconds, so the exact comparison holds only if the file time
            // keeps them.
            Assert.Equal(time, saved);
            Assert.Equal(data, SystemApi.ReadAllBytes(component.ImageLocalPath));
            using (Bitmap image = (Bitmap)SystemApi.LoadImage(component.ImageLocalPath))
            using (Image thumbnail = SystemApi.LoadThumbnail(component.ImageLocalPath))
            {
                Assert.Equal(new Size(96, 64), image.Size);
                // Checked within ranges because the encoded pixels may differ slightly from the
                // drawn red.
                Assert.InRange(image.GetPixel(40, 30).R, 240, 255);
                Assert.InRange(image.GetPixel(40, 30).G, 0, 15);
                // 72 by 48 is three quarters of 96 by 64, keeping the image's proportions.
                Assert.Equal(new Size(72, 48), thumbnail.Size);
            }
            SystemApi.DeleteFile(component.ImageLocalPath);
            // Decoding works from the bytes alone, after the file is gone.
            using (Image decoded = SystemApi.DecodeImage(data))
            {
                Assert.Equal(96, decoded.Width);
            }
        }

        [Fact]
        public void MissingFilesAnswerNothing()
        {
            string missing = Path.Combine(_folder, "missing.jpg");
            DateTime time;
            Assert.False(SystemApi.FileExists(missing));
            Assert.False(SystemApi.TryGetFileTime(missing, out time));
            Assert.Null(SystemApi.ReadAllBytes(missing));
            Assert.Null(SystemApi.LoadImage(missing));
            // Deleting a file that isn't there must not throw.
            SystemApi.DeleteFile(missing);
        }

        [Fact]
        public void TextIsWrittenAndLogLinesAppended()
        {
            string log = Path.Combine(_folder, "run.log");
            SystemApi.WriteTextFile(log, "first" + Environment.NewLine);
            SystemApi.AppendLogLine(log, "second");
            // The text's own newline ends the first line, so the appended one becomes a separate
            // second line.
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(log));
        }

        [Fact]
        public void PathsResolveAgainstABaseAndGiveTheirExtension()
        {
            // The ".." steps out of "a", giving the folder's "b" subfolder.
            Assert.Equal(Path.Combine(_folder, "b", "c.txt"), SystemApi.ResolvePath(Path.Combine(_folder, "a"), Path.Combine("..", "b", "c.txt")));
            Assert.Equal(".txt", SystemApi.GetFileExtension("c.txt"));
        }
    }
}

/*
 * Static helpers that wrap Windows and .NET services for the rest of the program: per-user
 * registry values under one program key, a lazily created XML config store, image file loading and
 * JPEG encoding, report folders, CSV escaping and reading, downloading name=value documents into a
 * temp folder, SMTP mail, and printer and page measurements from a Graphics object's DPI. Every
 * registry read goes through GetWindowsRegistry, which only opens a key and yields null when it is
 * missing, so reads return null, zero or empty arrays instead of failing. Writes create the key
 * first. The image loaders copy each decoded image into a new Bitmap so the source file or stream
 * can be closed right away. The measurement helpers take inches (or millimetres) and return device
 * pixels.
 */
using System;
using BomCalculator;
using BomCalculator.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using System.Drawing;
using System.Drawing.Imaging;
using BomCalculator.Properties;
using BomCalculator.UserControls;
using System.Security;
using DevExpress.XtraTreeList.Nodes;
using ConfigDbNs;
using FileDbNs;
using System.Net.Mail;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Printing;
using System.IO;
using System.Globalization;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SystemInterop
{
    /// <summary>
    /// Holds no state except the cached config database.
    /// </summary>
    internal static class SystemApi
    {
        /// <summary>
        /// GetFocus returns the handle of the window that has keyboard focus for the calling
        /// thread's message queue; SetWindowText accepts such a handle.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetFocus();

        // Config

        private const String ProgramKey = @"Software\BomCalculator\";

        /// <summary>
        /// Filled on the first GetConfigDb call and then reused for the rest of the process.
        /// </summary>
        private static ConfigDb _configDb;

        /// <summary>
        /// Used only by LoadThumbnail; the width follows from the image's aspect ratio.
        /// </summary>
        private const int ThumbnailHeight = 48;

        internal static ConfigDb GetConfigDb()
        {
            // The config file sits in the program's folder under the user's roaming application
            // data folder.
            return _configDb ?? (_configDb = new ConfigDb(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BomCalculator", "Config.xml")));
        }

        // Registry

        private static RegistryKey GetWindowsRegistry(String name, Boolean writable)
        {
            // CreateSubKey makes missing keys and opens them writable; OpenSubKey opens read-only
            // and returns null when the key is absent. The name is relative to ProgramKey, so
            // "Grid" means the key Software\...\Grid under the current user.
            return writable ? Registry.CurrentUser.CreateSubKey(ProgramKey + name) : Registry.CurrentUser.OpenSubKey(ProgramKey + name);
        }

        // Registry - Values

        internal static void SetRegistryValue(String name, String key, Object value)
        {
            using (RegistryKey k = GetWindowsRegistry(name, true))
            {
                k.SetValue(key, value);
            }
        }

        internal static String GetRegistryString(String name, String key)
        {
            // The as-cast gives null both for a missing value and for a value of another kind,
            // such as a DWORD.
            return ReadRegistryValue(name, key) as String;
        }

        internal static int GetRegistryInt(String name, String key)
        {
            // Convert.ToInt32(null) is 0, so a missing value reads as 0; a string value is parsed
            // as a number.
            return Convert.ToInt32(ReadRegistryValue(name, key));
        }

        internal static void SetRegistryValueWithKind(String name, String key, Object value, RegistryValueKind type)
        {
            using (RegistryKey k = GetWindowsRegistry(name, true))
            {
                // The kind is set explicitly (for example DWord or Binary) instead of being
                // inferred from the object's type.
                k.SetValue(key, value, type);
            }
        }

        internal static void StoreRegistryValue(String name, String key, Object value)
        {
            // A null value deletes the entry, because RegistryKey.SetValue rejects null; a later
            // read then returns null.
            if (value == null)
            {
                DeleteRegistryValue(name, key);
            }
            else
            {
                SetRegistryValue(name, key, value);
            }
        }

        internal static Object ReadRegistryValue(String name, String key)
        {
            using (RegistryKey k = GetWindowsRegistry(name, false))
            {
                // A missing key gives null rather than an exception.
                return k == null ? null : k.GetValue(key);
            }
        }

        // Registry - Subkeys

        internal static String[] ListRegistryValueNames(String name)
        {
            using (RegistryKey k = GetWindowsRegistry(name, false))
            {
                // A missing key gives an empty array, so callers can loop over the result without
                // checking it.
                return k == null ? new String[0] : k.GetValueNames();
            }
        }

        internal static String[] ListRegistrySubKeys(string name)
        {
            using (RegistryKey k = GetWindowsRegistry(name, false))
            {
                return k == null ? new String[0] : k.GetSubKeyNames();
            }
        }

        internal static Boolean RegistryKeyExists(String name)
        {
            using (RegistryKey k = GetWindowsRegistry(name, false))
            {
                return k != null;
            }
        }

        internal static void DeleteRegistryKey(String name)
        {
            // Removes the key with all its subkeys; false means an absent key is no error.
            Registry.CurrentUser.DeleteSubKeyTree(ProgramKey + name, false);
        }

        internal static void DeleteRegistryValue(String name, String key)
        {
            // Opens the key directly and writable, so a missing key is not created just to delete
            // a value from it.
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(ProgramKey + name, true))
            {
                if (k != null)
                {
                    // false means an absent value is no error.
                    k.DeleteValue(key, false);
                }
            }
        }

        // Images

        internal static void SaveComponentData(ComponentDTO component, byte[] ImageData, DateTime? ModifyDate)
        {
            // Overwrites any earlier file. Both timestamps are set to ModifyDate so
            // TryGetFileTime, which reads the creation time, later reports the source's
            // modification date.
            File.WriteAllBytes(component.ImageLocalPath, ImageData);
            if (ModifyDate.HasValue)
            {
                File.SetCreationTime(component.ImageLocalPath, ModifyDate.Value);
                File.SetLastWriteTime(component.ImageLocalPath, ModifyDate.Value);
            }
        }

        internal static Boolean FileExists(String name)
        {
            return File.Exists(name);
        }

        internal static Boolean TryGetFileTime(String name, out DateTime creationTime)
        {
            bool exists = FileExists(name);
            // The out value is DateTime's default when the file is absent.
            creationTime = exists ? File.GetCreationTime(name) : default(DateTime);
            return exists;
        }

        internal static void DeleteFile(String FileName)
        {
            if (FileExists(FileName))
            {
                File.Delete(FileName);
            }
        }

        internal static Image LoadImage(string localPath)
        {
            if (!FileExists(localPath))
            {
                return null;
            }
            // Image.FromFile keeps the file locked until the image is disposed, so the pixels are
            // copied into a new Bitmap and the file is released when the using block ends.
            using (Image image = Image.FromFile(localPath))
            {
                return LoadImage(image);
            }
        }

        /// <summary>
        /// Loads the selected file through a copy of it in the temp folder.
        /// </summary>
        internal static Image LoadImageFromFolder(string selectedFile, string tempPath)
        {
            // The copy keeps the selected file's name, so a later pick with the same name
            // overwrites the earlier copy.
            string localPath = Path.Combine(tempPath, Path.GetFileName(selectedFile));
            // The folder is created first because File.Copy fails when the target folder is
            // missing.
            CreateDirectory(tempPath);
            File.Copy(selectedFile, localPath, true);
            return LoadImage(localPath);
        }

        /// <summary>
        /// A copy ThumbnailHeight pixels high, for a grid row.
        /// </summary>
        internal static Image LoadThumbnail(string localPath)
        {
            using (Image image = LoadImage(localPath))
            {
                // Multiplying before dividing keeps the aspect ratio in integer arithmetic:
                // 200x100 pixels gives 200*48/100 = 96 wide at 48 high. Max keeps very narrow
                // images at least one pixel wide. The full-size image is disposed once it has been
                // scaled.
                return image == null ? null : new Bitmap(image, Math.Max(1, image.Width * ThumbnailHeight / image.Height), ThumbnailHeight);
            }
        }

        internal static Image DecodeImage(byte[] ByteData)
        {
            // Image.FromStream needs its stream open for the image's lifetime, so the result is
            // copied into a Bitmap before both are disposed.
            using (MemoryStream stream = new MemoryStream(ByteData))
            using (Image image = Image.FromStream(stream))
            {
                return LoadImage(image);
            }
        }

        private static Image LoadImage(Image image)
        {
            // The new Bitmap no longer depends on the source image, file or stream.
            return new Bitmap(image);
        }

        internal static byte[] ReadAllBytes(string componentImageLocalpath)
        {
            // Returns null instead of throwing when the file is missing.
            return FileExists(componentImageLocalpath) ? File.ReadAllBytes(componentImageLocalpath) : null;
        }

        /// <summary>
        /// JPEG, at the encoder's quality (0 to 100).
        /// </summary>
        internal static byte[] EncodeImage(Image image, long quality)
        {
            using (MemoryStream stream = new MemoryStream())
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                // Quality is passed as a long, the type the Quality encoder parameter takes.
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                // The JPEG codec is found among the installed encoders by its format GUID.
                image.Save(stream, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                return stream.ToArray();
            }
        }

        internal static string GetFocusedControlName(Form f)
        {
            Control control = f.ActiveControl;
            // Steps down through nested container controls to the innermost focused control; the
            // result is null when the form has no active control.
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
            {
                control = ((ContainerControl)control).ActiveControl;
            }
            return control == null ? null : control.Name;
        }

        internal static string GetFormText(Form active)
        {
            return active.Text;
        }

        internal static String GetCurrentUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// Creates the report folder prefix + control + bindings + suffix, emptied first when clear,
        /// opened when invoke; false with the reason in error when that fails.
        /// </summary>
        internal static bool TryBuildReportPath(string control, string bindings, string prefix, string suffix, bool clear, bool invoke, out string error)
        {
            error = default(string);
            // Plain concatenation with no separators added: prefix "C:\R\", control "Grid",
            // bindings "_A" and suffix "\" give "C:\R\Grid_A\". Callers must supply every
            // separator.
            string path = prefix + control + bindings + suffix;
            try
            {
                if (clear)
                {
                    // Removes the folder with all its contents so the report starts from an empty
                    // folder.
                    DeleteDirectory(path);
                }
                CreateDirectory(path);
                if (invoke)
                {
                    // Starting a folder path opens it in the shell's file browser.
                    Process.Start(path);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure (deleting, creating or opening) becomes false with the exception's
                // message.
                error = e.Message;
                return false;
            }
        }

        /// <summary>
        /// "name: value", each cut to its maximum length.
        /// </summary>
        internal static String FormatCellValue(String name, String value, int maxNameLength, int maxValueLength)
        {
            // Min lets shorter strings through whole: ("Quantity", "1250", 3, 2) gives "Qua: 12".
            return name.Substring(0, Math.Min(maxNameLength, name.Length)) + ": " + value.Substring(0, Math.Min(maxValueLength, value.Length));
        }

        internal static void CreateDirectory(String path)
        {
            // Creates any missing parent folders and does nothing when the folder already exists.
            Directory.CreateDirectory(path);
        }

        internal static void DeleteDirectory(String path)
        {
            if (Directory.Exists(path))
            {
                // true deletes recursively, including files and subfolders.
                Directory.Delete(path, true);
            }
        }

        internal static String[] GetDriveNames()
        {
            return Environment.GetLogicalDrives();
        }

        internal static Boolean TryReadSetting(String name, String key, out String value)
        {
            // Read from the per-user section of the config database; a missing entry or one that
            // is not a string gives false.
            value = GetConfigDb().GetValue(ConfigDbKey.CurrentUser, name, key) as String;
            return value != null;
        }

        public static string GetControlValue(Object control)
        {
            // Current culture: a NumericUpDown at 1.5 can read "1,5" here but is always "1.5" in
            // ToInvariantString; a CheckBox gives "True" or "False".
            return Convert.ToString(ValueOf(control), CultureInfo.CurrentCulture);
        }

        public static string ToInvariantString(Object control)
        {
            return Convert.ToString(ValueOf(control), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checked, Value and Value are taken from the three special control types; any other
        /// object is cast to Control, and its Text is used.
        /// </summary>
        private static Object ValueOf(Object control)
        {
            if (control is CheckBox)
            {
                return ((CheckBox)control).Checked;
            }
            if (control is NumericUpDown)
            {
                return ((NumericUpDown)control).Value;
            }
            if (control is DateTimePicker)
            {
                return ((DateTimePicker)control).Value;
            }
            return ((Control)control).Text;
        }

        /// <summary>
        /// The text trimmed, each run of white space made one space.
        /// </summary>
        internal static string NormalizeText(string text)
        {
            // "  a \t b\n c " becomes "a b c".
            return Regex.Replace(text.Trim(), @"\s+", " ");
        }

        internal static void AppendLogLine(string path, string line)
        {
            // Creates the file if missing, otherwise adds the line at its end.
            File.AppendAllText(path, line + Environment.NewLine);
        }

        internal static string EscapeCsvField(string field)
        {
            // A field is left as is unless it holds a quote, comma, CR or LF; then it is wrapped
            // in quotes with inner quotes doubled, so He said "hi" becomes "He said ""hi""".
            return field.IndexOfAny(new[] { '"', ',', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        internal static string UnescapeCsvField(string field)
        {
            // Reverses EscapeCsvField only for a field that both starts and ends with a quote; a
            // lone quote character is returned unchanged.
            return field.Length > 1 && field.StartsWith("\"") && field.EndsWith("\"") ? field.Substring(1, field.Length - 2).Replace("\"\"", "\"") : field;
        }

        internal static string GetAppVersion()
        {
            // The four-part version of this assembly.
            return typeof(SystemApi).Assembly.GetName().Version.ToString();
        }

        internal static string GetResourceText(string name)
        {
            // ResourceManager.GetString returns null when no resource has that name.
            return Resources.ResourceManager.GetString(name);
        }

        internal static void WriteTextFile(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// One option per DocTypeEnum value, its text the resource named name + value.
        /// </summary>
        internal static LookupCollections.AlternateCodes<DocTypeEnum>[] GetDocTypeOptions(string name)
        {
            // The key is name followed by the enum member's name, so each member needs its own
            // resource string.
            return Enum.GetValues(typeof(DocTypeEnum)).Cast<DocTypeEnum>()
                .Select(t => new LookupCollections.AlternateCodes<DocTypeEnum>(GetResourceText(name + t), t))
                .ToArray();
        }

        internal static string ResolvePath(string basePath, string relativePath)
        {
            // Path.Combine drops basePath when relativePath is absolute, and GetFullPath then
            // collapses any "." and ".." segments.
            return Path.GetFullPath(Path.Combine(basePath, relativePath));
        }

        internal static string GetFileExtension(string path)
        {
            return Path.GetExtension(path);
        }

        /// <summary>
        /// Sends through SMTP at host (port 25), logged in as from, and raises the callback when
        /// done, with the error when sending failed.
        /// </summary>
        internal static void SendMailAsync(String from, string[] to, String password, String host, String[] attachments, SendCompletedEventHandler sendCompletedCallBack)
        {
            // The message has an empty body and no subject.
            MailMessage message = new MailMessage();
            message.From = new MailAddress(from);
            message.Body = String.Empty;
            foreach (string address in to)
            {
                message.To.Add(address);
            }
            foreach (String attachment in attachments)
            {
                // Each attachment is opened from its file path when it is added.
                message.Attachments.Add(new Attachment(attachment));
            }
            SmtpClient client = new SmtpClient(host, 25);
            // The sender address doubles as the SMTP user name.
            client.Credentials = new NetworkCredential(from, password);
            // Handlers run in the order they were added, so the message and client are disposed
            // before the caller's callback runs; the callback should rely only on its event
            // arguments.
            client.SendCompleted += (sender, e) =>
            {
                message.Dispose();
                client.Dispose();
            };
            client.SendCompleted += sendCompletedCallBack;
            // Returns at once; success or failure arrives only through SendCompleted.
            client.SendAsync(message, null);
        }

        /// <summary>
        /// The code,value rows of a CSV file.
        /// </summary>
        internal static List<LookupCollections.AlternateCodes<string>> ReadCsvRows(string path)
        {
            List<LookupCollections.AlternateCodes<string>> rows = new List<LookupCollections.AlternateCodes<string>>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            // The added "\n" closes the last row even when the file has no trailing newline.
            foreach (char c in File.ReadAllText(path) + "\n")
            {
                // Toggles on every quote, so an escaped "" toggles twice and stays inside the
                // field; commas and newlines inside quotes go into the field.
                quoted ^= c == '"';
                // Quote characters are kept in the field (the opening quote after the toggle, the
                // closing one because it is neither comma nor newline) and stripped later by
                // UnescapeCsvField.
                if (quoted || (c != ',' && c != '\n'))
                {
                    field.Append(c);
                    continue;
                }
                // TrimEnd handles CRLF line endings. Tracing A1,"x, y" gives the fields A1 and x,
                // y.
                fields.Add(UnescapeCsvField(field.ToString().TrimEnd('\r')));
                field.Clear();
                if (c == '\n')
                {
                    // Lines with fewer than two fields, such as blank lines, yield no row, and
                    // fields after the second are ignored.
                    if (fields.Count > 1)
                    {
                        rows.Add(new LookupCollections.AlternateCodes<string>(fields[0], fields[1]));
                    }
                    fields.Clear();
                }
            }
            return rows;
        }

        private static String GetTempFolder(String link)
        {
            // The temp subfolder is named after the link's file name without its extension: a link
            // ending in parts.txt uses the folder parts in the program's temp directory.
            return Path.Combine(Path.GetTempPath(), "BomCalculator", Path.GetFileNameWithoutExtension(new Uri(link).LocalPath));
        }

        /// <summary>
        /// The local copy of the document at baseUrl (a file or http address) in its temp folder.
        /// </summary>
        private static String GetWebDocLink(String baseUrl)
        {
            string folder = GetTempFolder(baseUrl);
            // The copy keeps the link's file name inside that folder.
            string localPath = Path.Combine(folder, Path.GetFileName(new Uri(baseUrl).LocalPath));
            CreateDirectory(folder);
            using (WebClient client = new WebClient())
            {
                // WebClient handles both file and http addresses and overwrites any earlier copy.
                client.DownloadFile(baseUrl, localPath);
            }
            return localPath;
        }

        /// <summary>
        /// The name=value lines of the linked document.
        /// </summary>
        internal static FieldValues LoadFieldValues( String link)
        {
            FieldValues values = new FieldValues();
            foreach (string line in File.ReadAllLines(GetWebDocLink(link)).Where(l => l.Contains("=")))
            {
                // Splits at the first '=', so "a=b=c" sets key a to "b=c"; lines without '=' were
                // already skipped.
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return values;
        }

        internal static String FormatFieldValues(FieldValues l)
        {
            // Joins each entry back into a name=value line, the form LoadFieldValues reads.
            return String.Join(Environment.NewLine, l.Select(v => v.Key + "=" + v.Value));
        }

        internal static void ClearTempFolder(String link)
        {
            // Removes the link's whole temp folder, including the downloaded copy.
            DeleteDirectory(GetTempFolder(link));
        }

        internal static float MeasureStringWidth(float xIn, Graphics onGraphics)
        {
            // No text is measured; inches are multiplied by the horizontal DPI, so 2 inches at 96
            // DPI give 192 pixels.
            return xIn * onGraphics.DpiX;
        }

        internal static float MeasureStringHeight(float y, Graphics onGraphics)
        {
            // The vertical counterpart: inches times the vertical DPI.
            return y * onGraphics.DpiY;
        }

        /// <summary>
        /// The height of xIn lines of the default font, in pixels.
        /// </summary>
        internal static float MeasureLineSpacing(float xIn, Graphics onGraphics)
        {
            // GetHeight at the given DPI gives the font's line spacing in pixels.
            return xIn * SystemFonts.DefaultFont.GetHeight(onGraphics.DpiY);
        }

        /// <summary>
        /// The baseline of a line of the default font whose top is value inches down, in pixels.
        /// </summary>
        internal static float MeasureBaseline(float value, Graphics onGraphics)
        {
            Font font = SystemFonts.DefaultFont;
            // Points divided by 72 give the em size in inches, and ascent over em height scales
            // that to the ascent; for a 9 pt font with ratio 0.9 that adds 0.1125 inches before
            // the total is converted to pixels.
            return MeasureStringHeight(value + font.SizeInPoints / 72 * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style), onGraphics);
        }

        /// <summary>
        /// Characters of the default font's average width in xIn inches.
        /// </summary>
        internal static int GetCharsPerLine(int xIn, Graphics onGraphics)
        {
            // The width is averaged over all 52 letters: 8 inches at 96 DPI is 768 pixels, and
            // with an average of 6 pixels that gives 128 characters, truncated.
            return (int)(MeasureStringWidth(xIn, onGraphics) / MeasureCharWidth("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ", onGraphics));
        }

        internal static int GetLinesPerPage(int y, Graphics onGraphics)
        {
            // Page height in pixels divided by one line's spacing, truncated toward zero.
            return (int)(MeasureStringHeight(y, onGraphics) / MeasureLineSpacing(1, onGraphics));
        }

        /// <summary>
        /// Columns wide enough for the default font's widest character in xIn inches.
        /// </summary>
        internal static int GetColumnCount(int xIn, Graphics onGraphics)
        {
            // Dividing by the width of "W" gives fewer columns than GetCharsPerLine for the same
            // width.
            return (int)(MeasureStringWidth(xIn, onGraphics) / MeasureCharWidth("W", onGraphics));
        }

        private static float MeasureCharWidth(string text, Graphics onGraphics)
        {
            // GenericTypographic leaves out the extra padding MeasureString adds by default, so
            // dividing by the length gives a per-character width.
            return onGraphics.MeasureString(text, SystemFonts.DefaultFont, PointF.Empty, StringFormat.GenericTypographic).Width / text.Length;
        }

        internal static int ConvertMillimetersToPixelsY(int value, Graphics onGraphics)
        {
            // Millimetres divided by 25.4 give inches; 10 mm at 96 DPI is 37.8 pixels, rounded to
            // 38.
            return (int)Math.Round(MeasureStringHeight(value / 25.4f, onGraphics));
        }

        internal static IList<PrintQueue> GetPrintQueues(string printerName = null)
        {
            // A null printerName keeps every queue on the local print server; otherwise only
            // queues with exactly that name are kept.
            return new LocalPrintServer().GetPrintQueues().Where(q => printerName == null || q.Name == printerName).ToList();
        }

        internal static void FillComboBox(ComboBox control)
        {
            // Adds the names to whatever is already in the list; ResetComboBox empties it first
            // when needed.
            control.Items.AddRange(GetPrintQueues().Select(q => q.Name).ToArray());
        }

        internal static void ResetComboBox(ComboBox control)
        {
            control.Items.Clear();
        }

        // General

        internal static void SetWindowText(IntPtr focused, string controlName)
        {
            // Maps the native handle back to its Windows Forms control and sets that control's
            // Text.
            Control.FromHandle(focused).Text = controlName;
        }

        // Window Management

        internal static void SetFormTitle(Form window, string formName)
        {
            window.Text = formName;
        }

        internal static void SetFormStatus(Form window, string formName)
        {
            // Only strips placed directly on the form are found, and only each strip's first item
            // is changed.
            foreach (StatusStrip strip in window.Controls.OfType<StatusStrip>())
            {
                strip.Items[0].Text = formName;
            }
        }

        // String Comparison

        internal static bool MatchesText(String text, String WordToBeCompared, StringComparison comparison)
        {
            // Matches anywhere in the text; an empty WordToBeCompared matches every text because
            // IndexOf finds it at 0.
            return text.IndexOf(WordToBeCompared, comparison) >= 0;
        }
    }
}

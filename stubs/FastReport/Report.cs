/*
 * Stand-in for FastReport, a report renderer that no registry serves: a plain report with only
 * what PrintHelper calls. Report.FromFile reads the .frx XML; Prepare fills each TextObject's
 * [Parameter] and [Table.Column] (one line a row) and draws the page; Print sends it to a printer
 * through System.Drawing.Printing, and Export writes it as a PDF or an image.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    public class PrintSettings
    {
        public bool ShowDialog { get; set; } = true;
        public string Printer { get; set; } = string.Empty;
        public int Copies { get; set; } = 1;
    }

    public class Report : IDisposable
    {
        private XElement document;
        private readonly List<DataTable> tables = new List<DataTable>();

        public event EventHandler StartReport;
        public event EventHandler FinishReport;

        /// <summary>
        /// Stored but never read, since FromFile loads the XML as it is, unlike FastReport, which
        /// uses Password to open a password-protected report file.
        /// </summary>
        public string Password { get; set; }
        public List<Parameter> Parameters { get; } = new List<Parameter>();
        public PrintSettings PrintSettings { get; } = new PrintSettings();
        /// <summary>The page drawn by Prepare.</summary>
        public Bitmap PreparedPage { get; private set; }

        public static Report FromFile(string fileName)
        {
            var report = new Report { document = XElement.Load(fileName) };
            foreach (var item in report.document.Descendants("Parameter"))
                report.Parameters.Add(new Parameter { Name = (string)item.Attribute("Name") });
            return report;
        }

        public void SetParameterValue(string complexName, object value)
        {
            Parameters.First(p => p.Name == complexName).Value = value;
        }

        public void RegisterData(DataSet data)
        {
            tables.AddRange(data.Tables.Cast<DataTable>());
        }

        /// <summary>
        /// Draws only TextObject elements, stacked as plain 10-point sans-serif text on one bitmap
        /// page, and ignores bands, fonts, other objects and page breaks, unlike FastReport, which
        /// lays out the whole template over as many pages as it needs.
        /// </summary>
        public bool Prepare()
        {
            StartReport?.Invoke(this, EventArgs.Empty);
            var page = document.Descendants("ReportPage").FirstOrDefault() ?? document;
            PreparedPage?.Dispose();
            PreparedPage = new Bitmap(Pixels(page, "PaperWidth", 210), Pixels(page, "PaperHeight", 297));
            using (var graphics = Graphics.FromImage(PreparedPage))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                graphics.Clear(Color.White);
                float y = 10;
                foreach (var item in document.Descendants("TextObject"))
                {
                    float left = Number(item, "Left", 10);
                    float top = Math.Max(Number(item, "Top", y), y);
                    foreach (var line in Fill((string)item.Attribute("Text") ?? string.Empty))
                    {
                        graphics.DrawString(line, font, Brushes.Black, left, top);
                        top += font.GetHeight(graphics);
                    }
                    y = top;
                }
            }
            FinishReport?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>The text with its [Parameter]s filled, repeated a row for each [Table.Column] table.</summary>
        private IEnumerable<string> Fill(string text)
        {
            text = Regex.Replace(text, @"\[([^\[\].]+)\]", m =>
                Convert.ToString(Parameters.FirstOrDefault(p => p.Name == m.Groups[1].Value)?.Value ?? m.Value));
            var table = tables.FirstOrDefault(t => text.Contains("[" + t.TableName + "."));
            if (table == null)
                return new[] { text };
            return table.Rows.Cast<DataRow>().Select(row => Regex.Replace(text, @"\[" + Regex.Escape(table.TableName) + @"\.([^\]]+)\]",
                m => table.Columns.Contains(m.Groups[1].Value) ? Convert.ToString(row[m.Groups[1].Value]) : m.Value));
        }

        private static float Number(XElement item, string name, float fallback)
        {
            var value = (string)item.Attribute(name);
            return value == null ? fallback : float.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A page size in millimetres, as pixels at 96 dpi.</summary>
        private static int Pixels(XElement page, string name, float millimetres)
        {
            return (int)(Number(page, name, millimetres) / 25.4f * 96);
        }

        /// <summary>
        /// PrintSettings.ShowDialog is ignored, so no printer dialog appears, unlike FastReport,
        /// whose Print shows one while ShowDialog is true.
        /// </summary>
        public void Print()
        {
            using (var printDocument = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(PrintSettings.Printer))
                    printDocument.PrinterSettings.PrinterName = PrintSettings.Printer;
                printDocument.PrinterSettings.Copies = (short)PrintSettings.Copies;
                printDocument.PrintPage += (sender, e) => e.Graphics.DrawImage(PreparedPage, 0, 0);
                printDocument.Print();
            }
        }

        public void Export(ExportBase export, string fileName)
        {
            using (var stream = File.Create(fileName))
                export.Export(PreparedPage, stream);
        }

        public void Dispose()
        {
            PreparedPage?.Dispose();
        }
    }
}

namespace FastReport.Data
{
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}

namespace FastReport.Export
{
    public abstract class ExportBase
    {
        public abstract void Export(Bitmap page, Stream stream);
    }
}

namespace FastReport.Export.Image
{
    public enum ImageExportFormat { Bmp, Png, Jpeg, Gif, Tiff, Metafile }

    public class ImageExport : ExportBase
    {
        private static readonly Dictionary<ImageExportFormat, System.Drawing.Imaging.ImageFormat> Formats = new Dictionary<ImageExportFormat, System.Drawing.Imaging.ImageFormat>
        {
            { ImageExportFormat.Bmp, System.Drawing.Imaging.ImageFormat.Bmp },
            { ImageExportFormat.Png, System.Drawing.Imaging.ImageFormat.Png },
            { ImageExportFormat.Jpeg, System.Drawing.Imaging.ImageFormat.Jpeg },
            { ImageExportFormat.Gif, System.Drawing.Imaging.ImageFormat.Gif },
            { ImageExportFormat.Tiff, System.Drawing.Imaging.ImageFormat.Tiff },
            { ImageExportFormat.Metafile, System.Drawing.Imaging.ImageFormat.Emf },
        };

        public ImageExportFormat ImageFormat { get; set; } = ImageExportFormat.Jpeg;

        public override void Export(Bitmap page, Stream stream)
        {
            page.Save(stream, Formats[ImageFormat]);
        }
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>Writes the page as a one-page PDF holding it as a JPEG image.</summary>
    public class PDFExport : ExportBase
    {
        /// <summary>
        /// FastReport's own PDFExport writes text and shapes as PDF objects, while here the whole
        /// page becomes one JPEG, so the text in the PDF can't be selected or searched.
        /// </summary>
        public override void Export(Bitmap page, Stream stream)
        {
            byte[] jpeg;
            using (var image = new MemoryStream())
            {
                page.Save(image, ImageFormat.Jpeg);
                jpeg = image.ToArray();
            }
            string width = (page.Width * 0.75).ToString(CultureInfo.InvariantCulture);
            string height = (page.Height * 0.75).ToString(CultureInfo.InvariantCulture);
            string content = "q " + width + " 0 0 " + height + " 0 0 cm /Im0 Do Q";
            var offsets = new List<long>();
            Action<string> write = text => { var bytes = Encoding.ASCII.GetBytes(text); stream.Write(bytes, 0, bytes.Length); };
            Action<string> begin = text => { offsets.Add(stream.Position); write((offsets.Count) + " 0 obj\n" + text); };
            write("%PDF-1.4\n");
            begin("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            begin("<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
            begin("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>\nendobj\n");
            begin("<< /Type /XObject /Subtype /Image /Width " + page.Width + " /Height " + page.Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>\nstream\n");
            stream.Write(jpeg, 0, jpeg.Length);
            write("\nendstream\nendobj\n");
            begin("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n");
            long xref = stream.Position;
            write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                write(offset.ToString("D10") + " 00000 n \n");
            write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        }
    }
}

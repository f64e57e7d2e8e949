/*
 * Runs xUnit checks over a range of CommUtils helpers. These cover the console entry point, app
 * settings, Excel export and import through NPOI, JSON, DES and RSA, file names, voice tables,
 * fonts, name images and captchas, report export, scanning and local IP addresses. Each test gets
 * its own temporary directory and a two-item Goods list. Results are checked by reading them back:
 * files are reopened, images are identified by their format GUID and encrypted text is decrypted
 * again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using CommUtils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Excel test expects only properties whose IsShow is "Y" to become columns, headed by
    /// their Text. Hidden is marked "N" and must not appear.
    /// </summary>
    public class Goods
    {
        [IsShowandText(IsShow = "Y", Text = "名称")]
        public string Name { get; set; }

        [IsShowandText(IsShow = "Y", Text = "数量")]
        public int Count { get; set; }

        [IsShowandText(IsShow = "N", Text = "内部")]
        public string Hidden { get; set; }
    }

    public class LibraryTests
    {
        private readonly string dir = Data.Dir("lib");
        /// <summary>
        /// The second item leaves Hidden null, and Rows[1] in the Excel test is this item.
        /// </summary>
        private readonly List<Goods> goods = new List<Goods> { new Goods { Name = "苹果", Count = 3, Hidden = "h" }, new Goods { Name = "梨", Count = 5 } };

        [Fact]
        public void ConsoleStartPrintsTheBanner()
        {
            // Runs the built CommUtils.exe under mono with one newline on standard input, and
            // checks its captured output for the banner text.
            var output = Data.Run("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommUtils.exe") + "\"", "\n");
            Assert.Contains("更新日期2022.10.24", output);
        }

        [Fact]
        public void ConfigAddsEditsAndReadsWholeKeysOnly()
        {
            var config = new ConfigHelper();
            // The config file gives "21" for ServerPort. Port gives an empty string, so a key must
            // match as a whole and not as the end of a longer one.
            Assert.Equal("21", config.GetConfigValueByKey("ServerPort"));
            Assert.Equal(string.Empty, config.GetConfigValueByKey("Port"));
            config.AddConfigNameValue("Added", "1");
            config.EditConfigNameValue("Added", "2");
            // Opening the exe configuration again reads what was saved to disk, so the check
            // proves the edit was written and not only held in memory.
            var saved = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            Assert.Equal("2", saved.AppSettings.Settings["Added"].Value);
        }

        [Fact]
        public void ExcelExportsShownColumnsAndReadsThemBack()
        {
            var excel = new ExcelHelper();
            int started = 0, finished = 0;
            excel.StartAction = () => started++;
            excel.FinishAction = () => finished++;
            foreach (var file in new[] { "g.xlsx", "g.xls" })
            {
                // A 100-row export is followed by a 2-row export to the same file. Reading back
                // must show the 2-row data, so the second export replaces the first.
                excel.Export(Path.Combine(dir, file), Enumerable.Repeat(goods, 50).SelectMany(g => g).ToList());
                excel.Export(Path.Combine(dir, file), goods);
                var table = excel.ExcelToDataTable(Path.Combine(dir, file), true);
                Assert.Equal(new[] { "名称", "数量" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // With the header flag true, the first sheet row becomes the column names and
                // Rows[1] is the second item. Count comes back as the string "5", not an int.
                Assert.Equal(new object[] { "梨", "5" }, table.Rows[1].ItemArray);
            }
            using (var zip = new System.IO.Compression.ZipArchive(File.OpenRead(Path.Combine(dir, "g.xlsx"))))
                foreach (var entry in zip.Entries)
                    using (var part = new StreamReader(entry.Open()))
                        Assert.NotEmpty(part.ReadToEnd());
            excel.Export(Path.Combine(dir, "g.txt"), goods);
            // An unsupported extension such as .txt writes no file. started equal to finished
            // shows StartAction and FinishAction ran in pairs, even for that refused export.
            Assert.False(File.Exists(Path.Combine(dir, "g.txt")));
            Assert.Equal(started, finished);

            // data from the second column, a blank header cell, boolean and formula cells; a sheet of one row
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet();
            // The header row has cells only at columns 1 and 3, so column 2 has a blank header.
            // The data row holds true at column 1 and the formula 1+2 at column 3.
            sheet.CreateRow(0).CreateCell(1).SetCellValue("有");
            sheet.GetRow(0).CreateCell(3).SetCellValue("合计");
            sheet.CreateRow(1).CreateCell(1).SetCellValue(true);
            sheet.GetRow(1).CreateCell(3).SetCellFormula("1+2");
            // EvaluateAll stores the formula's cached result, 3, in the file, so a reader can see
            // a value without evaluating.
            book.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
            using (var file = File.Create(Path.Combine(dir, "h.xlsx")))
                book.Write(file);
            var read = excel.ExcelToDataTable(Path.Combine(dir, "h.xlsx"), true);
            // After skipping column 0, the row must read "True" for the boolean, "" for the
            // missing cell and "3" for the formula's result.
            Assert.Equal(new object[] { "True", "", "3" }, read.Rows[0].ItemArray.Skip(1));
            var one = new NPOI.XSSF.UserModel.XSSFWorkbook();
            one.CreateSheet().CreateRow(0).CreateCell(0).SetCellValue("一行");
            using (var file = File.Create(Path.Combine(dir, "one.xlsx")))
                one.Write(file);
            // With the header flag false, the only row of the sheet is read as data rather than
            // taken as column names.
            Assert.Equal("一行", excel.ExcelToDataTable(Path.Combine(dir, "one.xlsx"), false).Rows[0][0]);
        }

        [Fact]
        public void JsonTextAndFilesRoundTrip()
        {
            Assert.Equal("梨", JsonHelper.ToObject<List<Goods>>(JsonHelper.ToJson(goods))[1].Name);
            StreamDataHelper.OBJToData(goods, Path.Combine(dir, "g.json"));
            Assert.Equal(5, StreamDataHelper.DataToOBJ<List<Goods>>(Path.Combine(dir, "g.json"))[1].Count);
            // A file that does not exist gives null instead of throwing.
            Assert.Null(StreamDataHelper.DataToOBJ<List<Goods>>(Path.Combine(dir, "none.json")));
        }

        [Fact]
        public void DesAndRsaRoundTrip()
        {
            // The key "12345678" is eight characters, the eight bytes of a DES key. The cipher
            // text must differ from the input and decrypt back to it.
            var secret = MD5Helper.DesEncrypt("你好 CommUtils", "12345678");
            Assert.NotEqual("你好 CommUtils", secret);
            Assert.Equal("你好 CommUtils", MD5Helper.DesDecrypt(secret, "12345678"));
            var rsa = new RsaHelper(1024);
            // Encrypts with the public key and decrypts with the private key of the same 1024-bit
            // pair.
            Assert.Equal("你好", rsa.RSADecrypt(rsa.GetPrivatekey(), rsa.RSAEncrypt(rsa.GetPublickey(), "你好")));
        }

        [Fact]
        public void FileNamesAndPercentages()
        {
            Assert.Equal("b.txt", NameHelper.GetFileName(@"D:\a\b.txt"));
            Assert.Equal(new[] { "b.txt", "c.mp3" }, NameHelper.GetAllFileName(new[] { @"D:\a\b.txt", @"c.mp3" }));
            // Expects fourteen digits followed by the given extension.
            Assert.Matches(@"^\d{14}\.wav$", NameHelper.CreateFileNameByDateTime("wav"));
            Assert.True(Guid.TryParse(NameHelper.CreateFileNameByGuid(), out _));
            // 50 out of 200 gives "25.00%": the second argument as a share of the first, with two
            // decimals.
            Assert.Equal("25.00%", StringHelper.GetBaifenBi(200, 50));
        }

        [Fact]
        public void VoiceTables()
        {
            Assert.Contains(new SpeakerStyles().Styles, s => s.StyleValue == "cheerful" && s.StyleDisName == "开心");
            Assert.Contains(new SpeakRoles().Roles, r => r.RoleValue == "Girl");
            var model = JsonHelper.ToObject<List<SpeakModel>>("[{\"ShortName\":\"zh-CN-XiaoxiaoNeural\",\"StyleList\":[\"chat\"]}]")[0];
            Assert.Equal("chat", model.StyleList[0]);
            // A new Speaker's speed starts as the string "1.0".
            Assert.Equal("1.0", new Speaker().SpeedValue);
        }

        [Fact]
        public void FontsLoadEmbeddedFromFilesAndStreams()
        {
            var embedded = new FontHelper().GetPrivateFontCollection();
            // The font embedded in the assembly must load by its family name.
            Assert.Contains(embedded.Families, f => f.Name == "叶根友圆趣卡通体");
            var ttf = Path.Combine(dir, "f.ttf");
            // Copies the first .ttf resource of the assembly to a file. Loading it from the file
            // and from a stream must then give the same family as the embedded load.
            using (var resource = typeof(FontHelper).Assembly.GetManifestResourceStream(typeof(FontHelper).Assembly.GetManifestResourceNames().First(n => n.EndsWith(".ttf"))))
            using (var file = File.Create(ttf))
                resource.CopyTo(file);
            Assert.Equal("叶根友圆趣卡通体", new FontHelper().GetFontFamily(ttf).Name);
            using (var stream = File.OpenRead(ttf))
                Assert.Equal("叶根友圆趣卡通体", FontHelper.GetFontFamily(stream, out _).Name);
        }

        /// <summary>
        /// Keeps the response body in memory. HttpResponseBase's own members throw
        /// NotImplementedException, so the members this test relies on are overridden here.
        /// </summary>
        private class Response : System.Web.HttpResponseBase
        {
            public MemoryStream Body = new MemoryStream();
            public override Stream OutputStream => Body;
            public override string ContentType { get; set; }
            public override void ClearContent() => Body.SetLength(0);
        }

        [Fact]
        public void NameImagesAndCaptchas()
        {
            // The colour is "#" followed by three digits, and an empty name throws with the
            // message "name不能为空".
            Assert.Matches("^#[0-9]{3}$", GDIHelper.GetNameColor("张三"));
            Assert.Equal("name不能为空", Assert.Throws<Exception>(() => GDIHelper.GetNameColor("")).Message);
            using (var image = GDIHelper.GetNameImage("张三", 64, 64))
                Assert.Equal(64, image.Width);
            using (var saved = GDIHelper.SaveNameImage("张三", Path.Combine(dir, "n.png"), 80, 80))
                Assert.Equal(80, saved.Width);
            Assert.True(new FileInfo(Path.Combine(dir, "n.png")).Length > 0);

            using (var code = GDIHelper.GetCode(out var text))
                Assert.False(string.IsNullOrEmpty(text));
            var response = new Response();
            // Writing the captcha into a response must set image/png. Body is rewound before
            // reading because writing left its position at the end.
            GDIHelper.GetCode(response, out _);
            Assert.Equal("image/png", response.ContentType);
            response.Body.Position = 0;
            using (var png = Image.FromStream(response.Body))
                Assert.True(png.Width > 0);
        }

        [Fact]
        public void ReportsExportToPdfAndImages()
        {
            // The template is print/label.frx in the test output directory.
            var frx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print", "label.frx");
            var data = new DataSet();
            var table = data.Tables.Add("Goods");
            table.Columns.Add("Name");
            table.Columns.Add("Count");
            table.Rows.Add("苹果", 3);
            var print = new PrintHelper();
            int started = 0;
            print.StartPrint = () => started++;
            print.ExportLabelToPDFByObject(frx, new { Title = "标签", Code = "A1" }, Path.Combine(dir, "label.pdf"));
            print.ExportReportToPDFByDataSet(frx, Path.Combine(dir, "report.pdf"), data, new { Title = "报表" });
            print.ExportLabelToImageByObject(frx, new { Title = "标签" }, Path.Combine(dir, "label.png"));
            // Three exports give started == 3, so StartPrint fires once for each export, whether
            // the source is a PDF label, a data-set report or an image label.
            Assert.Equal(3, started);
            foreach (var pdf in new[] { "label.pdf", "report.pdf" })
                Assert.StartsWith("%PDF-", File.ReadAllText(Path.Combine(dir, pdf)));
            using (var png = Image.FromFile(Path.Combine(dir, "label.png")))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, png.RawFormat.Guid);
        }

        [Fact]
        public void ScansToFilesAndStreams()
        {
            var scaner = new ScanerHelper();
            // Exactly one scanner must be listed.
            Assert.Single(scaner.GetVailbleScaners());
            scaner.ScanerImage(Path.Combine(dir, "scan.png"));
            using (var png = Image.FromFile(Path.Combine(dir, "scan.png")))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, png.RawFormat.Guid);
            scaner.GetImageStream(System.Drawing.Imaging.ImageFormat.Bmp, out var stream);
            // The first byte must be 'B', the start of a BMP signature, which shows the stream is
            // handed back positioned at the file's start.
            Assert.Equal('B', stream.ReadByte());
            using (var bmp = Image.FromStream(stream))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp.Guid, bmp.RawFormat.Guid);
        }

        [Fact]
        public void LocalIpAddresses()
        {
            var sys = new SysHelper();
            var all = sys.GetClientLocalIPv4AddressList();
            Assert.NotEmpty(all);
            // Every listed address must parse as IPv4.
            Assert.All(all, a => Assert.Equal(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.IPAddress.Parse(a).AddressFamily));
            var v6 = sys.GetClientLocalIPv6Address();
            // "unknown" is accepted when the machine has no IPv6 address, and v6 is shown if the
            // check fails.
            Assert.True(v6 == "unknown" || System.Net.IPAddress.Parse(v6).AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6, v6);
        }
    }
}

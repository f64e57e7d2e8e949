/*
 * Checks SysHelper and PrintHelper against the host: the MAC address, all-users folders taken from
 * values the test writes into the registry, the printer list, and PDF output from the print queue.
 * Each test builds its own expected values from the system before calling the helper.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using CommUtils;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>Needs stubs/cmd on PATH, and CUPS with the PDF queue, as .ci/run sets them up.</summary>
    public class SysTests
    {
        [Fact]
        public void MacComesFromIpconfig()
        {
            // The /sys/class/net addresses are lowercase and colon-separated. They are uppercased
            // with colons swapped for dashes to match the form the helper returns.
            var macs = Directory.GetDirectories("/sys/class/net").Select(d => File.ReadAllText(Path.Combine(d, "address")).Trim().ToUpper().Replace(':', '-'));
            Assert.Contains(new SysHelper().GetMacByIpConfig(), macs);
        }

        [Fact]
        public void AllUsersFoldersComeFromTheRegistry()
        {
            // The values are written first, so the helper reads exactly these paths no matter what
            // the key held before.
            using (var key = Registry.LocalMachine.CreateSubKey(@"software\microsoft\windows\currentversion\explorer\shell folders"))
            {
                key.SetValue("Common Desktop", @"C:\Users\Public\Desktop");
                key.SetValue("Common Startup", @"C:\ProgramData\Startup");
            }
            Assert.Equal(@"C:\Users\Public\Desktop", new SysHelper().GetAllUsersDesktopFolderPath());
            Assert.Equal(@"C:\ProgramData\Startup", new SysHelper().GetAllUsersStartupFolderPath());
        }

        [Fact]
        public void PrintsLabelsAndReportsToThePdfQueue()
        {
            Assert.Contains("PDF", new SysHelper().GetLocalPrinters());
            var output = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(output);
            // Existing PDFs are counted first, so output left over from earlier runs does not
            // affect the result.
            int before = Directory.GetFiles(output, "*.pdf").Length;
            var frx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print", "label.frx");
            var print = new PrintHelper { PrinterName = "PDF" };
            print.PrintLabelByObject(frx, new { Title = "标签", Code = "A1" });
            var data = new DataSet();
            // The Goods table has a Name column but no rows.
            data.Tables.Add("Goods").Columns.Add("Name");
            print.PrintReportByDataSet(frx, data);
            // Polls up to 150 times at 200 ms, about 30 seconds, until both new PDFs appear; the
            // assertion after it fails if they do not.
            for (int i = 0; i < 150 && Directory.GetFiles(output, "*.pdf").Length < before + 2; i++)
                Thread.Sleep(200);
            Assert.Equal(before + 2, Directory.GetFiles(output, "*.pdf").Length);
        }
    }
}

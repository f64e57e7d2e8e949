/*
 * Exercises the FTP and HTTP helpers against real local servers. WithFtp starts vsftpd over a
 * fresh root, runs one test body against its address, and kills the server afterwards, even if the
 * body throws. The FTP test runs the whole sequence on one server: upload, size, download with
 * progress, then directory, rename, move, list and delete. It ends with two failure cases. The
 * HTTP test serves a single fixed response from an in-process HttpListener and checks the
 * downloaded bytes and the last progress values.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using CommUtils;
using Xunit;

namespace Tests
{
    public class NetTests
    {
        private readonly string dir = Data.Dir("net");

        /// <summary>Runs vsftpd (tests/ftp/vsftpd.conf) over a fresh root with a writable pub/ while the body runs.</summary>
        private void WithFtp(Action<string> body)
        {
            var root = Data.Dir("ftp-root");
            Directory.CreateDirectory(Path.Combine(root, "pub"));
            // The pub directory is handed to the ftp user so the anonymous session can write into
            // it; the root itself stays as created.
            Data.Run("chown", "ftp \"" + Path.Combine(root, "pub") + "\"");
            // CreateDirectory does nothing if the directory already exists, so repeated runs on
            // the same machine pass through here unchanged.
            Directory.CreateDirectory("/var/run/vsftpd/empty");
            var conf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ftp", "vsftpd.conf");
            // The -oanon_root option points vsftpd's anonymous root at the fresh directory without
            // editing the shared conf file.
            using (var server = Process.Start(new ProcessStartInfo("vsftpd", "\"" + conf + "\" -oanon_root=" + root) { UseShellExecute = false }))
            {
                try
                {
                    // The body is only called after Data.WaitForPort(2121) returns, so the first
                    // FTP command is not sent before the server has started.
                    Data.WaitForPort(2121);
                    body("ftp://127.0.0.1:2121/pub");
                }
                finally
                {
                    // Killing in finally stops a failed assertion from leaving the server alive,
                    // holding port 2121 for the next test.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void FtpUploadDownloadRenameMoveSizeListDelete()
        {
            var ftp = new FtpHelper();
            var local = Path.Combine(dir, "a.txt");
            // 10000 bytes with a 4096-byte buffer take three chunks: 4096, 4096 and 1808. That
            // covers a short final block.
            File.WriteAllText(local, new string('x', 10000));
            long progress = 0;
            // The callback keeps only the latest done count, so after the download it holds the
            // final value.
            ftp.DownLoadState = (total, done) => progress = done;
            WithFtp(address =>
            {
                ftp.UploadFile(address, "anonymous", "", 4096, local);
                Assert.Equal(10000, ftp.GetFileSize(address, "anonymous", "", "a.txt"));
                ftp.Download(address, "anonymous", "", 4096, Path.Combine(dir, "b.txt"), "a.txt");
                Assert.Equal(File.ReadAllText(local), File.ReadAllText(Path.Combine(dir, "b.txt")));
                Assert.Equal(10000, progress);

                ftp.MakeDir(address, "anonymous", "", "sub");
                ftp.ReName(address, "anonymous", "", "a.txt", "c.txt");
                ftp.MovieFile(address, "anonymous", "", "c.txt", "sub/d.txt");
                // At this point c.txt has been moved into sub, so sub is the only entry left at
                // the root.
                Assert.Equal(new[] { "sub" }, ftp.GetFileDirctoryList(address + "/", "anonymous", "", 2, false, ""));
                Assert.Equal(new[] { "d.txt" }, ftp.GetFileDirctoryList(address + "/sub/", "anonymous", "", 1, false, "*.*"));
                ftp.Delete(address + "/sub", "anonymous", "", "d.txt");
                ftp.RemoveDirectory(address, "anonymous", "", "sub");
                // After d.txt and sub are removed, the root listing is expected to be empty.
                Assert.Empty(ftp.GetFileDirctoryList(address + "/", "anonymous", "", 3, false, ""));

                // Detail rows are told apart by their type, not by a dot in the name.
                ftp.MakeDir(address, "anonymous", "", "v1.2");
                var readme = Path.Combine(dir, "README");
                File.WriteAllText(readme, "r");
                ftp.UploadFile(address, "anonymous", "", 4096, readme);
                // The root now holds only the directory v1.2 and the file README. The listing with
                // 2 is expected to return just v1.2, and the listing with 1 just README.
                Assert.EndsWith(" v1.2", Assert.Single(ftp.GetFileDirctoryList(address + "/", "anonymous", "", 2, true, "")));
                Assert.EndsWith(" README", Assert.Single(ftp.GetFileDirctoryList(address + "/", "anonymous", "", 1, true, "")));

                // A refused login leaves the local file closed.
                Assert.ThrowsAny<Exception>(() => ftp.UploadFile(address, "nobody", "x", 4096, local));
                // Opening with FileShare.None would fail if the helper still held a handle on the
                // local file after the refused login.
                File.Open(local, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

                // A failed download leaves no local file behind.
                var missing = Path.Combine(dir, "missing.txt");
                Assert.ThrowsAny<Exception>(() => ftp.Download(address, "anonymous", "", 4096, missing, "missing.txt"));
                Assert.False(File.Exists(missing));
            });
        }

        [Fact]
        public void DownloadsOverHttpWithProgress()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18731/");
            listener.Start();
            var body = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            // BeginGetContext is called only once, so the listener answers exactly one request.
            listener.BeginGetContext(result =>
            {
                var context = listener.EndGetContext(result);
                // Setting ContentLength64 sends the size up front, which lets the client report a
                // total of 5000 before all bytes arrive.
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            try
            {
                var ver = new VerHelper();
                long total = 0, done = 0;
                ver.DownLoadStateUpdate = (t, d) => { total = t; done = d; };
                ver.GetAssemblies("http://127.0.0.1:18731/app.zip", Path.Combine(dir, "app.zip"));
                Assert.Equal(body, File.ReadAllBytes(Path.Combine(dir, "app.zip")));
                Assert.Equal(5000, total);
                Assert.Equal(5000, done);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}

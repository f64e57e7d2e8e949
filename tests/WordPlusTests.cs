using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Office.Tools.Ribbon;
using WordPlus;
using Xunit;

namespace Tests
{
    /// <summary>The add-in as the host joins it, against the TTS stand-in (stubs/tts) on 127.0.0.1.</summary>
    public class WordPlusTests : IDisposable
    {
        /// <summary>
        /// Four levels up from the build output directory is taken as the repository root, where
        /// stubs/tts lives.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        private readonly Process server;
        private readonly List<string> requests = new List<string>();
        private readonly string dir = Data.Dir("wordplus");

        public WordPlusTests()
        {
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "tts", "tts_server.py") + "\" 18732") { UseShellExecute = false, RedirectStandardOutput = true });
            // Output lines arrive on a reader thread, so every access to requests, here and in the
            // tests, takes the lock.
            server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (requests) requests.Add(e.Data); };
            server.BeginOutputReadLine();
            Data.WaitForPort(18732);
            // The address is set before the add-in is built, so the add-in sees it from the start.
            // UnreachableServerFails changes it later, but the next constructor sets it back.
            GlobleManger.serverRa = "http://127.0.0.1:18732/api/azure";
            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.Factory(), new Microsoft.Office.Interop.Word.Application());
            ribbons = addIn.CreateRibbonObjects();
            foreach (var ribbon in ribbons)
                ribbon.PerformLoad();
        }

        private readonly RibbonBase[] ribbons;

        [Fact]
        public void HostLoadsTheAddInAndItsRibbon()
        {
            var tab = Assert.Single(Assert.Single(ribbons).Tabs);
            Assert.Equal("Word阅读", tab.Label);
            Assert.Equal(new[] { "合成", "播放", "结束" }, tab.Groups[0].Items.OfType<RibbonButton>().Select(b => b.Label));
            Assert.Contains("$voice$", GlobleManger.ssmlmodle);
            Assert.True(Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "temp"));
        }

        public void Dispose()
        {
            server.Kill();
        }

        [Fact]
        public void ShortTextGivesOneMp3InTheChosenVoice()
        {
            var mp3 = Path.Combine(dir, "one.mp3");
            Assert.True(new ReadAloud().Manger("你好，世界。", mp3, "zh-CN-XiaoxiaoNeural", 200, "", ""));
            Assert.True(CommUtils.AudioInfor.GetTotalTime(mp3).TotalSeconds > 0.3);
            // This text holds characters that are special in XML; the call must still succeed.
            Assert.True(new ReadAloud().Manger("A&B<C>", Path.Combine(dir, "marks.mp3"), "zh-CN-XiaoxiaoNeural", 200, "", ""));
            // The short pause gives the stdout reader time to record the server's lines before
            // they are checked.
            Thread.Sleep(200);
            lock (requests)
                Assert.Contains("voice=zh-CN-XiaoxiaoNeural length=6", requests);
        }

        [Fact]
        public void LongTextIsSynthesizedInChunksAndJoined()
        {
            var paragraph = string.Concat(Enumerable.Repeat("这是一个用来测试的句子。", 10));
            // Each paragraph is 12 characters repeated 10 times, so 120. Three paragraphs joined
            // with CRLF make 364 characters, which is more than the limit of 200.
            var text = string.Join("\r\n", Enumerable.Repeat(paragraph, 3));
            var mp3 = Path.Combine(dir, "joined.mp3");
            // Pre-filling the target with 4 MiB of zeros makes the size check below show the
            // joined MP3 replaced the old content rather than adding to it.
            File.WriteAllBytes(mp3, new byte[4 << 20]);
            var states = new List<string>();
            var read = new ReadAloud { CreateAudioState = (done, all) => states.Add(done + "/" + all) };
            Assert.True(read.Manger(text, mp3, "zh-CN-YunxiNeural", 200, "", ""));
            Assert.Equal(new[] { "1/2", "2/2" }, states);
            Assert.True(CommUtils.AudioInfor.GetTotalTime(mp3).TotalSeconds > 10);
            Assert.True(new FileInfo(mp3).Length < 4 << 20);
        }

        [Fact]
        public void SplittingRules()
        {
            var read = new ReadAloud();
            // Seven characters with a limit of 3 are expected to give pieces of 3, 3 and 1, so the
            // third piece holds the last character.
            var bySize = read.Chaifen("一二三四五六七", "v", 3, "", "");
            Assert.Equal(3, bySize.Count);
            Assert.Contains("七", bySize[2]);
            Assert.Contains("<voice name=\"v\">", bySize[0]);
            Assert.Single(read.Chaifen("一二", "v", 3, "", ""));
            // Leading spaces must not push the last character out of the final piece.
            Assert.Contains("七", read.Chaifen("  一二三四五六七", "v", 3, "", "").Last());

            // With a limit of 6 the text is expected to form two pieces, and the final
            // single-character line goes only into the second one.
            var byParagraph = read.ChaifenByDuanluo("一二三\n\n四五六\n七", "v", 6, "", "");
            Assert.Equal(2, byParagraph.Count);
            Assert.DoesNotContain("七", byParagraph[0]);
            Assert.Contains("七", byParagraph[1]);
        }

        [Fact]
        public void UnreachableServerFails()
        {
            // Nothing listens on port 1 of the loopback address, so Manger is expected to return
            // false rather than throw.
            GlobleManger.serverRa = "http://127.0.0.1:1/api/azure";
            Assert.False(new ReadAloud().Manger("你好", Path.Combine(dir, "none.mp3"), "v", 200, "", ""));
        }
    }
}

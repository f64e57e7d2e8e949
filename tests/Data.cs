/*
 * Builds test input on the spot and reads results back. It gives fresh temporary directories, sine
 * tones written as 16-bit WAV with NAudio, MP3s made by running the lame program on such a tone,
 * and any program's standard output. It also waits for a local TCP port and reads a WAV's length
 * in seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace Tests
{
    /// <summary>Test data made on the spot: tones as wav, and mp3 through Debian's lame.</summary>
    static class Data
    {
        public static string Dir(string name)
        {
            // The GUID suffix makes every call a new directory, even for the same name.
            var dir = Path.Combine(Path.GetTempPath(), "commutils-tests", name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Wav(string path, double seconds, int rate = 16000, int channels = 2, double frequency = 440)
        {
            // Take cuts the endless generator to the length asked for, and Gain 0.3 keeps the tone
            // well below full scale. For example, 1 s at 16000 Hz in stereo gives 16000 frames of
            // two samples each.
            var tone = new SignalGenerator(rate, channels) { Frequency = frequency, Gain = 0.3 }.Take(TimeSpan.FromSeconds(seconds));
            WaveFileWriter.CreateWaveFile16(path, tone);
            return path;
        }

        public static string Mp3(string path, double seconds)
        {
            // The tone is first written as path + ".wav", in mono at 24000 Hz, and lame encodes it
            // at 64 kbit/s into path.
            Run("lame", "--quiet -b 64 \"" + Wav(path + ".wav", seconds, 24000, 1) + "\" \"" + path + "\"");
            return path;
        }

        public static string Run(string program, string arguments, string input = null)
        {
            // Standard input is redirected only when there is something to send. Reading standard
            // output to the end before WaitForExit keeps a child that fills the pipe from blocking
            // forever.
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = input != null };
            using (var process = Process.Start(start))
            {
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    // Closing standard input tells the child that no more input is coming.
                    process.StandardInput.Close();
                }
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>Waits up to five seconds for a server to listen on this port of 127.0.0.1.</summary>
        public static void WaitForPort(int port)
        {
            // Makes 50 tries, each followed by a 100 ms sleep on failure. After the last failure
            // it returns without error, so a caller can't tell that the port never opened.
            for (int i = 0; i < 50; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); return; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
        }

        public static double Seconds(string wav)
        {
            using (var reader = new WaveFileReader(wav))
                return reader.TotalTime.TotalSeconds;
        }
    }
}

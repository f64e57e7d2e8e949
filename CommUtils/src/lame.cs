/*
 * Converts a WAV file to MP3 by running the encoder executable at lamepath with a 128 kbps
 * bitrate, blocking until the process exits. Optional start and finish callbacks bracket the run.
 */
using System;
using System.Diagnostics;

namespace CommUtils
{

    /// <summary>
    /// lame转换mp3依赖lame.exe,lame是一款很优秀的、完全免费的mp3编码引擎
    /// </summary>
    public class lame
    {
        public Action wavToMp3Start;
        public Action wavToMp3Finish;
        public void wavToMp3(string infile, string outfile, string lamepath)
        {
            try
            {
                wavToMp3Start?.Invoke();
                using (Process lamepro = new Process())
                {
                    lamepro.StartInfo.FileName = lamepath;//lame.exe
                    lamepro.StartInfo.UseShellExecute = false;
                    lamepro.StartInfo.Arguments = string.Format("-b 128 \"{0}\" \"{1}\"", infile, outfile);
                    lamepro.StartInfo.CreateNoWindow = true;
                    lamepro.Start();
                    lamepro.WaitForExit();//等mp3写完
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs from finally, so the finish callback fires even when the executable cannot
                // be started.
                wavToMp3Finish?.Invoke();
            }
        }
    }
}

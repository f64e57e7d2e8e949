using System;
using System.Diagnostics;

namespace CommUtils
{
    public class lame
    {
        public Action wavToMp3Start;
        /// <summary>
        /// wav转mp3格式 
        /// </summary>
        /// <param name="infile">输入文件</param>
        /// <param name="outfile">输出文件</param>
        /// <param name="lamepath">应用程序路径</param>
        public void wavToMp3(string infile, string outfile, string lamepath)
        {
            try
            {
                try
                {
                    wavToMp3Start?.Invoke();
                    Process process = new Process();
                    process.StartInfo.FileName = lamepath;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.Arguments = string.Format("-b 128 \"{0}\" \"{1}\"", infile, outfile);
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            finally
            {
                wavToMp3Finish?.Invoke();
            }
        }
        public Action wavToMp3Finish;
    }
}

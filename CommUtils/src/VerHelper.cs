/*
 * Downloads a file over HTTP to a local path. Optional callbacks report the start, the total and
 * received byte counts after each chunk, and the finish.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows.Forms;

namespace CommUtils
{
    public class VerHelper
    {
        /// <summary>开始下载文件</summary>
        public Action StartDownLoad { get; set; }
        /// <summary>完成下载文件</summary>
        public Action FinishDownLoad { get; set; }
        /// <summary>下载状态更新</summary>
        public Action<long, long> DownLoadStateUpdate { get; set; }

        /// <summary>
        /// 获取程序集
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="savefilepath"></param>
        public void GetAssemblies(string uri, string savefilepath)
        {
            HttpWebResponse httpWebResponse = null;
            Stream HttpStreamResponse = null;
            Stream StreamLocal = null;
            try
            {
                StartDownLoad?.Invoke();

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
                httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                // ContentLength is -1 when the server sends no length, so progress handlers must
                // accept a negative total.
                long FileLength = httpWebResponse.ContentLength;//获取下载文件的大小
                HttpStreamResponse = httpWebResponse.GetResponseStream();//获取相应流
                StreamLocal = new FileStream(savefilepath, FileMode.Create);//创建本地文件写入流  
                long LengthDownloadedData = 0;//已经下载数据大小
                byte[] ByteStream = new byte[1024];//每次写入1024个字节，就是1Kb
                int BufferRead = HttpStreamResponse.Read(ByteStream, 0, ByteStream.Length);//读取流

                while (BufferRead > 0)
                {//如果没有下载结束
                    LengthDownloadedData = LengthDownloadedData + BufferRead;
                    StreamLocal.Write(ByteStream, 0, BufferRead);
                    BufferRead = HttpStreamResponse.Read(ByteStream, 0, ByteStream.Length);
                    // Progress is reported once per chunk on the calling thread, after the next
                    // read. With full 1024-byte reads of a 3000-byte file, the reported counts are
                    // 1024, 2048 and 3000.
                    DownLoadStateUpdate?.Invoke(FileLength, LengthDownloadedData);
                }
                StreamLocal.Close(); HttpStreamResponse.Close();
                FinishDownLoad?.Invoke();
            }
            catch (Exception)
            {
                // The exception is rethrown with its stack intact, and FinishDownLoad is not
                // raised on failure.
                throw;
            }
            finally
            {
                StreamLocal?.Close();
                HttpStreamResponse?.Close();
                httpWebResponse?.Close();
            }
        }

    }
}

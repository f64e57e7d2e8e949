/*
 * Turns text into an MP3 file by posting SSML to the HTTP speech service configured in
 * GlobleManger. Manger is the entry point: it splits the text by paragraphs when it contains a
 * newline, and into fixed-length pieces otherwise. Each piece is wrapped in the shared SSML
 * template by GetSSML and sent through CreatAudio. One piece is written straight to the output
 * file. Several pieces go to numbered temp files, with progress reported through CreateAudioState,
 * and are then joined by CommUtils.AudioMixHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;


namespace WordPlus
{
    /// <summary>
    /// 持文章发音
    /// </summary>
    internal class ReadAloud
    {

        /// <summary>
        /// 朗读文本
        /// </summary>
        /// <param name="outfile"></param>
        /// <param name="ssml"></param>
        public void CreatAudio(string ssml, string outfile)
        {

            // Support TLS connections
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // ContentLength below must be this byte count, not the character count, because a
            // Chinese character takes three bytes in UTF-8.
            byte[] arrBytes = System.Text.Encoding.UTF8.GetBytes(ssml);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GlobleManger.serverRa);
            // The format header asks the service for a 24 kHz mono MP3 stream, which is why the
            // pieces can later be joined as MP3.
            request.Headers.Add("format", "audio-24khz-48kbitrate-mono-mp3");//48kbitrate-mono-mp3

            // An empty token sends the request without an authorization header.
            if (GlobleManger.serverRaToken != "")
            {
                request.Headers.Add("authorization", "Bearer " + GlobleManger.serverRaToken);
            }

            request.Accept = "*/*";
            request.ContentLength = arrBytes.Length;

            request.ContentType = "text/plain";

            // A null proxy bypasses any system proxy settings.
            request.Proxy = null;
            request.Method = "POST";

            //' 开始写数据到服务器
            using (System.IO.Stream se = request.GetRequestStream())
            {
                se.Write(arrBytes, 0, arrBytes.Length);
                se.Close();
            }
            //显示结果 ************************************************************************************************************************************************
            using (System.Net.HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                //写文件
                using (System.IO.FileStream writer = new System.IO.FileStream(outfile, System.IO.FileMode.Create))
                {
                    int buffLength = 1024;
                    byte[] buffer = new byte[buffLength];
                    // HttpWebRequest.GetResponse throws WebException on an error status, so a
                    // failed synthesis never reaches this copy loop and surfaces as an exception
                    // to the caller.
                    System.IO.Stream stream = response.GetResponseStream();

                    int i = 0;
                    i = stream.Read(buffer, 0, buffLength);

                    // Read returns 0 only at end of stream. Only i bytes are written because the
                    // last read may fill less than the buffer.
                    while (i > 0)
                    {
                        writer.Write(buffer, 0, i);
                        i = stream.Read(buffer, 0, buffLength);
                    }

                    stream.Close();
                    writer.Close();
                    response.Close();
                }
            }

        }

        /// <summary>
        /// 持段落拆分,如果循环次数都达不到，则窗分接口
        /// </summary>
        /// <param name="strs">文本内容</param>
        /// <param name="speaker">发音人</param>
        /// <param name="n">分割字符串的个数</param>
        /// <param name="speed">语速暂时不设定</param>
        /// <param name="tone">语调</param>
        /// <returns>分割后的集合</returns>
        public List<string> ChaifenByDuanluo(string strs, string speaker, int n, string speed, string tone)
        {
            List<string> li = new List<string>();
            string[] data = strs.Split('\n');
            StringBuilder build = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // The length check runs before appending, so a chunk closes only after it has
                // reached n characters, counting the newlines AppendLine adds. The line that
                // triggers the flush starts the next chunk. Example with n=5 and lines "abcd",
                // "efgh", "ij": "abcd" plus its newline already reaches 5, so "efgh" flushes it,
                // "ij" flushes "efgh", and the final check emits "ij".
                if (build.Length < n)
                {
                    #region
                    // Blank or whitespace-only lines are dropped, so they never produce an empty
                    // chunk.
                    if (data[i].Trim().Length != 0)
                    {
                        build.AppendLine(data[i].Trim());
                    }
                    #endregion
                }
                else
                {
                    li.Add(GetSSML(build.ToString().Trim(), speaker, speed, tone));
                    build.Clear();
                    if (data[i].Trim().Length != 0)
                    {
                        build.AppendLine(data[i].Trim());
                    }
                }
            }
            // This emits the last partial chunk, which the loop never flushes.
            if (build.Length != 0)
            {
                li.Add(GetSSML(build.ToString().Trim(), speaker, speed, tone));
            }
            return li;
        }

        /// <summary>
        /// 根据文字个数强制拆分成小块发音，用于标题的拼接拆分
        /// </summary>
        /// <param name="strs"></param>
        /// <param name="n">n个文字强制分割</param>
        /// <returns></returns>
        public List<string> Chaifen(string strs, string speaker,int n,string speed,string tone)
        {
            List<string> li = new List<string>();
            strs = strs.Trim();//长度和截取用同一个去掉首尾空白的字符串
            var len = strs.Length;//获取长度
            // Example: 23 characters with n=10 gives cishu=2. The pieces are [0,10) and [10,20),
            // and because 23 != 20 a remainder piece Substring(20,3) follows. With 7 characters
            // cishu is 0 and the whole string becomes one piece.
            var cishu = len / n;
            if (cishu == 0)
            {
                li.Add(GetSSML(strs, speaker, speed, tone));
                return li;
            }
            else
            {
                for (int i = 0; i < cishu; i++)
                {
                    li.Add(GetSSML(strs.Substring(i * n, n), speaker, speed, tone));
                }
                if (len != cishu * n)
                {
                    li.Add(GetSSML(strs.Substring(cishu * n, len - cishu * n), speaker, speed, tone));
                }
            }
            return li;
        }

        /// <summary>
        /// 获取显示字符串
        /// </summary>
        /// <param name="str"></param>
        ///  <param name="speaker">发音人</param>
        /// <param name="speed">语速</param>
        /// <param name="tone">语音</param>
        /// <returns></returns>
        public string GetSSML(string str, string speaker,string speed,string tone)
        {
            // The content is XML-escaped (&, <, >, quotes) so that document text cannot break the
            // SSML markup. The speaker is inserted as given.
            return GlobleManger.ssmlmodle.Replace("$voice$", speaker).Replace("$content$", System.Security.SecurityElement.Escape(str));
        }

        /// <summary>
        /// 创建Audio状态委托
        /// </summary>
        public Action<int, int> CreateAudioState { get; set; }

        /// <summary>
        /// 发音控制(1、如果是超量则要自动完成拆分，拆分成小块，发音后合并并返回)
        /// </summary>
        /// <param name="outfile">输出文件</param>
        /// <param name="strs"></param>
        /// <param name="speaker"></param>
        /// <param name="n"></param>
        /// <param name="speed"></param>
        /// <param name="tone"></param>
        /// <returns></returns>
        public bool Manger( string strs,string outfile, string speaker, int n,string speed,string tone)
        {
            try
            {
                List<string> li = new List<string>();
                //判断执行拆分方式
                if (strs.Contains("\n"))
                {
                    //拆分成小块
                    li= ChaifenByDuanluo(strs, speaker, n, speed, tone);
                }
                else
                {
                    //强拆分
                    li= Chaifen(strs, speaker, n, speed, tone);
                }
                // A single piece is synthesized directly into outfile, skipping the temp files and
                // the merge.
                if (li.Count==1)
                {
                    //直接发音

                    CreatAudio(li[0], outfile);
                    return true;
                }
                List<string> temp = new List<string>();
                //拆分成小块发音
                string path = AppDomain.CurrentDomain.BaseDirectory;
                for (int i = 0; i < li.Count; i++)
                {
                    // Pieces are written to temp\0.data, temp\1.data and so on under the
                    // application base directory. That folder must already exist, because
                    // FileMode.Create creates only the file.
                    CreatAudio( li[i],path+string.Format(@"temp\{0}.data",i));
                    temp.Add(path + string.Format(@"temp\{0}.data", i));
                    // The callback receives the completed count and the total, for example (3, 5)
                    // after the third of five pieces.
                    CreateAudioState(i + 1, li.Count);
                }

                //合并
                using (var output = new System.IO.FileStream(outfile, System.IO.FileMode.Create))
                {
                    Action deleteTemp = () =>
                    {
                        for (int i = 0; i < temp.Count; i++)
                        {
                            if (System.IO.File.Exists(temp[i]))
                            {
                                System.IO.File.Delete(temp[i]);
                            }
                        }
                    };
                    // The handler is attached only around this one combine call and detached
                    // afterwards, so a later raise of the static event does not run this cleanup
                    // again.
                    CommUtils.AudioMixHelper.CombineMp3ToMp3Finish += deleteTemp;
                    CommUtils.AudioMixHelper.CombineMp3ToMp3(temp.ToArray(), output);
                    CommUtils.AudioMixHelper.CombineMp3ToMp3Finish -= deleteTemp;
                }
                return true;
            }
            catch (Exception)
            {

                // Any failure in splitting, synthesis or merging is reported only as false, with
                // no detail kept.
                return false;
            }
        }


        public int n = 0;
    }
}

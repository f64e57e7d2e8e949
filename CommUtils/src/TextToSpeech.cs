/*
 * Client for the speech service's REST endpoints. It gets a bearer token with the subscription
 * key, posts SSML to the synthesis endpoint and saves the returned audio to a file, builds SSML
 * from Speaker objects, and downloads the voice list once. The constructor builds both endpoint
 * URLs from the region and fetches a first token, and CreateWavFile reuses the cached token until
 * its own timer calls for a refresh. The usual order is CreateSpeaker for each speaker, then
 * CreateSSML over the list, then CreateWavFile. StartDownFile and FinishDownFile run around each
 * synthesis call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace CommUtils
{
    public class TextToSpeech
    {
        /// <summary>
        ///  获取token URL
        /// </summary>
        private string TOKEN_URI { get; set; }

        /// <summary>
        /// 语音合成 api-key
        /// </summary>
        private string SUB_KEY { get; set; }

        /// <summary>
        /// 区域
        /// </summary>
        private string REGION { get; set; }

        /// <summary>
        /// host
        /// </summary>
        private string HOST { get; set; }

        /// <summary>
        /// 应用程序名称
        /// </summary>
        private string RESOURCE_NAME { get; set; }

        /// <summary>
        /// 开始下载文件
        /// </summary>
        public Action StartDownFile { get; set; }

        /// <summary>
        /// 完成下载文件
        /// </summary>
        public Action FinishDownFile { get; set; }

        /// <summary>
        /// Holds the last token text from GetTokenAsync; the constructor and CreateWavFile both
        /// update it, and RequestSSML sends it as a Bearer header.
        /// </summary>
        String token = "";

        /// <summary>
        /// 声音列表
        /// </summary>
        public List<SpeakModel> SpeakModels { get; set; } = new List<SpeakModel>();

        /// <summary>
        /// token刷新时间
        /// </summary>
        private DateTime tokenRefreshTime;
        /// <param name="REGION">区域</param>
        /// <param name="_SUB_KEY">key</param>
        /// <param name="_RESOURCE_NAME">调用名称</param>
        /// <param name="kes">私钥</param>
        /// <exception cref="Exception"></exception>
        public TextToSpeech(string REGION, string _SUB_KEY, string _RESOURCE_NAME, string kes=null)
        {
            Assembly _this = System.Reflection.Assembly.GetCallingAssembly();
            // Construction throws a generic Exception unless the full name of the assembly that
            // called the constructor contains "cysazo".
            if (!_this.FullName.Contains("cysazo"))
            {
                throw new Exception("出错了");
            }

            if (kes!=null)
            {
                // When kes is given, data\data under the application base directory is read and
                // decrypted with kes as an XML private key. A missing file or a wrong key throws
                // at this point.
                string data = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory+ "\\data\\data");
                var x = new RsaHelper().RSADecrypt(kes, data);
            }
            // The region string becomes the first host label of both endpoints, so a wrong region
            // fails at the token request below rather than here.
            TOKEN_URI = "https://" + REGION + ".api.cognitive.microsoft.com/sts/v1.0/issuetoken";
            HOST = "https://" + REGION + ".tts.speech.microsoft.com/cognitiveservices/v1";
            SUB_KEY = _SUB_KEY;
            RESOURCE_NAME = _RESOURCE_NAME;
            this.REGION = REGION;
            // tokenRefreshTime is the next refresh time. Setting it to the current moment means the
            // first CreateWavFile call fetches another token, even though one is fetched right here.
            tokenRefreshTime = DateTime.Now;
            GetTokenAsync();
        }
        /// <summary>
        /// 获取token
        /// </summary>
        /// <returns></returns>
        public string GetTokenAsync()
        {
            // This sets TLS 1.2 for the whole process, so it affects every later request, not only
            // this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            try
            {
                var request = WebRequest.Create(TOKEN_URI);

                // The token request is an empty POST authorized by the subscription key, and the
                // response body is the raw token text.
                request.Headers.Add("Ocp-Apim-Subscription-Key", SUB_KEY);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = 0;

                using (var response =(HttpWebResponse)request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        token = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return token;
        }
        /// <summary>
        /// 合成
        /// </summary>
        /// <param name="authToken"></param>
        /// <param name="ssml"></param>
        /// <param name="wavfileName"></param>
        private void RequestSSML(string authToken, string ssml, string wavfileName, string 音频格式)
        {
            try
            {
                // The SSML is sent as UTF-8, and ContentLength is the byte count, not the
                // character count; a Chinese character takes three bytes.
                var body = Encoding.UTF8.GetBytes(ssml);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var request = (HttpWebRequest)WebRequest.Create(HOST);
                // A local function may be called before the line that declares it. It sets the
                // headers and writes the body before GetResponse sends the request.
                WriteRequest(request);
                void WriteRequest(HttpWebRequest httpRequest)
                {
                    // 音频格式 is passed unchanged as the output format header, so it must be a format
                    // name the service accepts; the extension of wavfileName has no effect on it.
                    httpRequest.Headers.Add("X-Microsoft-OutputFormat", 音频格式);
                    httpRequest.Headers.Add("Authorization", "Bearer " + authToken);
                    httpRequest.ContentLength = body.Length;
                    httpRequest.ContentType = "application/ssml+xml";
                    httpRequest.UserAgent = RESOURCE_NAME;
                    httpRequest.Method = "POST";
                    using (var outputStream = httpRequest.GetRequestStream())//开始写入
                    {                    //创建流  //获取请求流 写入 发送
                        outputStream.Write(body, 0, body.Length);
                        outputStream.Close();
                    }
                   
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // FileMode.Create overwrites any existing file. The audio is then copied in
                    // 1024-byte chunks until Read returns 0.
                    using (FileStream FileStream = new FileStream(wavfileName, FileMode.Create))
                    {   //保存到本地文件
                        int BufferSize = 1024;
                        Byte[] ByteStream = new byte[BufferSize];
                        Stream Stream = response.GetResponseStream();//返回数据流
                        int iBufferRead = 0;
                        iBufferRead = Stream.Read(ByteStream, 0, BufferSize);
                        while (iBufferRead > 0)//如果没有下载结束
                        {
                            FileStream.Write(ByteStream, 0, iBufferRead);
                            iBufferRead = Stream.Read(ByteStream, 0, BufferSize);
                        }
                        Stream.Close();
                        FileStream.Close();
                        response.Close();
                    }

                }                   
            
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
        /// <summary>
        /// 音频合成
        /// </summary>
        /// <param name="ssml"></param>
        /// <param name="savefileName"></param>
        public void CreateWavFile(string ssml, string savefileName, string 音频格式)
        {
            try
            {
                // StartDownFile fires before any token refresh. If anything below throws,
                // FinishDownFile is not invoked.
                StartDownFile?.Invoke();
                // When the refresh time has passed, a new token is fetched and the next refresh is
                // set nine minutes later. A call at minute 0 refreshes, and calls before minute 9
                // reuse that token.
                if (tokenRefreshTime <= DateTime.Now)//有时间差
                {
                    GetTokenAsync();//获取token
                    tokenRefreshTime = DateTime.Now.AddMinutes(9);
                }
                RequestSSML(token, ssml, savefileName, 音频格式);
                FinishDownFile?.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 多个发言人合成一次音频
        /// </summary>
        /// <returns></returns>
        public string CreateSSML(List<Speaker> SPss)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The speak tag sets zh-CN as the document language and declares the mstts namespace
            // that the express-as elements need.
            var startname = @"<speak xmlns=""http://www.w3.org/2001/10/synthesis"" xmlns:mstts=""http://www.w3.org/2001/mstts"" version=""1.0"" xml:lang=""zh-CN"">";
            var endname = @"</speak>";
            stringBuilder.Append(startname);
            for (int i = 0; i < SPss.Count; i++)
            {
                // Each SSML must already be filled in by CreateSpeaker; a null SSML adds only a
                // line break.
                stringBuilder.AppendLine(SPss[i].SSML);
            }
            stringBuilder.AppendLine(endname);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 语音的内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Speaker CreateSpeaker(Speaker model)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Attribute values are inserted exactly as given, so they must already be valid XML
            // text; Words is escaped, so a literal & or < in it is spoken as written.
            var voicename = "<voice name=\"" + model.SpeakName + "\">";
            stringBuilder.AppendLine(voicename);
            if (!string.IsNullOrEmpty(model.Style))
            {
                // When Style is set, styledegree is always written, even as an empty attribute.
                // For Style "cheerful", degree "2" and role "Girl" this yields <mstts:express-as
                // style="cheerful" styledegree="2"  role="Girl">.
                var stylename = "<mstts:express-as style=\"" + model.Style + "\" styledegree=\"" + model.styledegree + "\" ";
                if (!string.IsNullOrEmpty(model.role))
                {
                    stylename += " role=\"" + model.role + "\"";
                }
                stylename += @">";
                stringBuilder.AppendLine(stylename);
            }
            // With the defaults this line is <prosody rate="1.0"  pitch="1.0">.
            var prosodyname = "<prosody rate=\"" + model.SpeedValue + "\"  pitch=\"" + model.ToneValue + "\">";
            stringBuilder.AppendLine(prosodyname);
            stringBuilder.AppendLine(System.Security.SecurityElement.Escape(model.Words));
            stringBuilder.AppendLine(@"</prosody>");
            // The same Style test as the opening element keeps express-as balanced, and the
            // closing tags mirror the openings in reverse order.
            if (!string.IsNullOrEmpty(model.Style))
            {
                stringBuilder.AppendLine(@"</mstts:express-as>");
            }
            stringBuilder.AppendLine(@"</voice>");
            // The fragment is stored on the object passed in, which is also the one returned, so
            // the caller's instance is changed.
            model.SSML = stringBuilder.ToString();
            return model;
        }
        /// <summary>
        /// 获取声音列表
        /// </summary>
        /// <returns></returns>
        public List<SpeakModel> GetVideoList()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The list is fetched only while SpeakModels is empty, and later calls return the
                // cached list. If the service returns an empty array, the next call requests it
                // again.
                if (SpeakModels.Count == 0)
                {
                    var request = WebRequest.Create("https://" + REGION + ".tts.speech.microsoft.com/cognitiveservices/voices/list");
                    // The voice list takes the subscription key directly and does not use the
                    // token.
                    request.Headers.Add("Ocp-Apim-Subscription-Key", SUB_KEY);
                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        string data = null;
                        using (var reader = new StreamReader(response.GetResponseStream()))
                        {
                            data = reader.ReadToEnd();
                        }
                        SpeakModels = JsonConvert.DeserializeObject<List<SpeakModel>>(data);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return SpeakModels;
        }


    }
}

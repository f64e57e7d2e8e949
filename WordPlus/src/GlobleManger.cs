using System;

namespace WordPlus
{
    public class GlobleManger
    {
        /// <summary>
        /// TTS的授权key
        /// </summary>
        public static String serverRaToken = "YOUR_TTS_TOKEN";

        /// <summary>
        /// TTS/HTTP POST 合成服务的网址
        /// </summary>
        public static String serverRa = "http://tts.example:3007/api/azure";

        /// <summary>
        /// 用于发音的素材ssml
        /// </summary>
        public static String ssmlmodle = "";
    }
}

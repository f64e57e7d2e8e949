using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CommUtils
{
    public class SpeakModel
    {
        /// <summary>
        /// 音色名称缩写
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 音色名称全称
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 本地化音色名称
        /// </summary>
        public string LocalName { get; set; }

        /// <summary>
        /// 音色小名
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// 地区
        /// </summary>
        public string Locale { get; set; }

        /// <summary>
        /// 地区中文
        /// </summary>
        public string LocaleName { get; set; }

        /// <summary>
        /// 采样率
        /// </summary>
        public string SampleRateHertz { get; set; }

        /// <summary>
        /// 音色类别 标准/神经网络
        /// </summary>
        public string VoiceType { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// 语速
        /// </summary>
        public string WordsPerMinute { get; set; }

        /// <summary>
        /// 是否支持的语言风格
        /// </summary>
        public string[] StyleList { get; set; }

        /// <summary>
        /// 以角色扮演
        /// </summary>
        public string[] RolePlayList { get; set; }

        public extendedPropertyMap ExtendedPropertyMap { get; set; }
    }

    public class extendedPropertyMap
    {

        public string IsHighQuality48K { get; set; } = "true";
    }
    public class Speaker
    {
        public string SpeakName { get; set; }
        public string role { get; set; } = "";

        public string Style { get; set; }
        public string styledegree { get; set; }

        public string Words { get; set; }
        public string SSML { get; set; }

    }
}

using System.Collections.Generic;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CommUtils
{
    public class SpeakerStyles
    {
        /// <summary>
        ///  获取微软支持的语音风格列表
        /// </summary>
        public List<SpeakerStyle> Styles { get; set; } = new List<SpeakerStyle>();
        public SpeakerStyles()
        {
            Styles.Add(new SpeakerStyle { StyleValue = @"assistant", StyleDisName = "助理" });
            Styles.Add(new SpeakerStyle { StyleValue = @"chat", StyleDisName = "聊天" });
            Styles.Add(new SpeakerStyle { StyleValue = @"customerservice", StyleDisName = "客服" });
            Styles.Add(new SpeakerStyle { StyleValue = @"newscast", StyleDisName = "新闻" });
            Styles.Add(new SpeakerStyle { StyleValue = @"affectionate", StyleDisName = "撒娇" });
            Styles.Add(new SpeakerStyle { StyleValue = @"angry", StyleDisName = "生气" });
            Styles.Add(new SpeakerStyle { StyleValue = @"calm", StyleDisName = "平静" });
            Styles.Add(new SpeakerStyle { StyleValue = @"cheerful", StyleDisName = "开心" });
            Styles.Add(new SpeakerStyle { StyleValue = @"disgruntled", StyleDisName = "不满" });
            Styles.Add(new SpeakerStyle { StyleValue = @"fearful", StyleDisName = "害怕" });
            Styles.Add(new SpeakerStyle { StyleValue = @"gentle", StyleDisName = "温柔" });
            Styles.Add(new SpeakerStyle { StyleValue = @"lyrical", StyleDisName = "抒情" });
            Styles.Add(new SpeakerStyle { StyleValue = @"sad", StyleDisName = "悲伤" });
            Styles.Add(new SpeakerStyle { StyleValue = @"serious", StyleDisName = "严肃" });
            Styles.Add(new SpeakerStyle { StyleValue = @"poetry-reading", StyleDisName = "诗歌-阅读" });
            Styles.Add(new SpeakerStyle { StyleValue = @"narration-relaxed", StyleDisName = "旁白-放松" });
            Styles.Add(new SpeakerStyle { StyleValue = @"embarrassed", StyleDisName = "尴尬-犹豫" });
            Styles.Add(new SpeakerStyle { StyleValue = @"depressed", StyleDisName = "沮丧" });
            Styles.Add(new SpeakerStyle { StyleValue = @"narration-professional", StyleDisName = "旁白-专业" });
            Styles.Add(new SpeakerStyle { StyleValue = @"newscast-casual", StyleDisName = "新闻-休闲" });
            Styles.Add(new SpeakerStyle { StyleValue = @"default", StyleDisName = "默认" });
            Styles.Add(new SpeakerStyle { StyleValue = @"envious", StyleDisName = "羡慕" });
            Styles.Add(new SpeakerStyle { StyleValue = @"advertisement_upbeat", StyleDisName = "广告-欢快" });
            Styles.Add(new SpeakerStyle { StyleValue = @"sports_commentary", StyleDisName = "体育评论" });
            Styles.Add(new SpeakerStyle { StyleValue = @"sports_commentary_excited", StyleDisName = "体育评论-兴奋" });
            Styles.Add(new SpeakerStyle { StyleValue = @"documentary-narration", StyleDisName = "纪录片" });
        }
    }
     

    public class SpeakerStyle {
      
        /// <summary>
        /// 语音风格值
        /// </summary>
        public string StyleValue { get; set; }
        /// <summary>
        /// 语音风格 显示名
        /// </summary>
        public string StyleDisName { get; set; }
    
    }
}

/*
 * Data holders for the voice service. SpeakModel mirrors one entry of the voice-list JSON. Speaker
 * carries one speaker's settings and the SSML fragment built from them. SpeakerStyles and
 * SpeakRoles are fixed tables that pair the service's style and role values with Chinese display
 * names for a UI.
 */
using System.Collections.Generic;

namespace CommUtils
{
   /// <summary>
   /// Json.NET fills these properties by matching the voice-list JSON keys to their names. Every
   /// value is kept as a string, including sample rate and words per minute.
   /// </summary>
   public class SpeakModel
    {
      public   string Name { get; set; }
        public string DisplayName { get; set; }
        public string LocalName { get; set; }
        public string ShortName { get; set; }
        public string Gender { get; set; }
        public string Locale { get; set; }
        public string LocaleName { get; set; }
        public string SampleRateHertz { get; set; }
        public string VoiceType { get; set; }
        public string Status { get; set; }
        public string WordsPerMinute { get; set; }
        /// <summary>
        /// StyleList and RolePlayList stay null for voices whose JSON entry has no such array.
        /// </summary>
        public string[] StyleList { get; set; }
        public string[] RolePlayList { get; set; }
        public extendedPropertyMap ExtendedPropertyMap { get; set; }
    }

    public class extendedPropertyMap
    {
        /// <summary>
        /// This default holds only when the JSON omits the key; a value present in the JSON
        /// replaces it.
        /// </summary>
        public string IsHighQuality48K { get; set; } = "true";
    }

    /// <summary>
    /// This is the input to TextToSpeech.CreateSpeaker, which writes the generated voice element
    /// into SSML; CreateSSML then joins the fragments of several speakers.
    /// </summary>
    public class Speaker
    {
        public string SpeakName { get; set; }
        /// <summary>
        /// Style and styledegree produce an express-as element only when Style is non-empty, and
        /// role is added to it only when role is also non-empty.
        /// </summary>
        public string Style { get; set; }
        public string styledegree { get; set; }
        public string Words { get; set; }
        public string SSML { get; set; }
        /// <summary>
        /// role is empty by default, so no role attribute is emitted unless one is set.
        /// </summary>
        public string role { get; set; } = "";
        /// <summary>
        /// ToneValue becomes the prosody pitch and SpeedValue the prosody rate, both written
        /// exactly as given.
        /// </summary>
        public string ToneValue { get; set; } = "1.0";
        public string SpeedValue { get; set; } = "1.0";
    }

    public class SpeakerStyles
    {
        /// <summary>
        /// The list is created during field initialization, before the constructor adds entries, so
        /// Styles is never null.
        /// </summary>
        public List<SpeakerStyle> Styles { get; set; } = new List<SpeakerStyle>();

        public SpeakerStyles()
        {
            // StyleValue is the exact string written into the style attribute, and StyleDisName is
            // the label shown to the user. The entries keep this fixed order.
            Styles.Add(new SpeakerStyle() { StyleValue = "assistant", StyleDisName = "助理" });
            Styles.Add(new SpeakerStyle() { StyleValue = "chat", StyleDisName = "聊天" });
            Styles.Add(new SpeakerStyle() { StyleValue = "customerservice", StyleDisName = "客服" });
            Styles.Add(new SpeakerStyle() { StyleValue = "newscast", StyleDisName ="新闻" });
            Styles.Add(new SpeakerStyle() { StyleValue = "affectionate", StyleDisName = "撒娇" });
            Styles.Add(new SpeakerStyle() { StyleValue = "angry", StyleDisName = "生气" });
            Styles.Add(new SpeakerStyle() { StyleValue = "calm", StyleDisName = "平静" });
            Styles.Add(new SpeakerStyle() { StyleValue = "cheerful", StyleDisName = "开心" });
            Styles.Add(new SpeakerStyle() { StyleValue = "disgruntled", StyleDisName = "不满" });
            Styles.Add(new SpeakerStyle() { StyleValue = "fearful", StyleDisName = "害怕" });
            Styles.Add(new SpeakerStyle() { StyleValue = "gentle", StyleDisName = "温柔" });
            Styles.Add(new SpeakerStyle() { StyleValue = "lyrical", StyleDisName = "抒情" });
            Styles.Add(new SpeakerStyle() { StyleValue = "sad", StyleDisName = "悲伤" });
            Styles.Add(new SpeakerStyle() { StyleValue = "serious", StyleDisName = "严肃" });
            Styles.Add(new SpeakerStyle() { StyleValue = "poetry-reading", StyleDisName = "诗歌-阅读" });
             Styles.Add(new SpeakerStyle() { StyleValue = "narration-relaxed", StyleDisName = "旁白-放松" });
            Styles.Add(new SpeakerStyle() { StyleValue = "embarrassed", StyleDisName = "尴尬-犹豫" });
            Styles.Add(new SpeakerStyle() { StyleValue = "depressed", StyleDisName = "沮丧" });
            Styles.Add(new SpeakerStyle() { StyleValue = "narration-professional", StyleDisName = "旁白-专业" });
            Styles.Add(new SpeakerStyle() { StyleValue = "newscast-casual", StyleDisName = "新闻-休闲" });
            // "default" is an ordinary entry: choosing it still emits an express-as element,
            // because only an empty Style skips that element.
            Styles.Add(new SpeakerStyle() { StyleValue = "default", StyleDisName = "默认" });
            Styles.Add(new SpeakerStyle() { StyleValue = "envious", StyleDisName = "羡慕" });
            Styles.Add(new SpeakerStyle() { StyleValue = "advertisement_upbeat", StyleDisName = "广告-欢快" });
            Styles.Add(new SpeakerStyle() { StyleValue = "sports_commentary", StyleDisName = "体育评论" }); 
            Styles.Add(new SpeakerStyle() { StyleValue = "sports_commentary_excited", StyleDisName = "体育评论-兴奋" }); 
        Styles.Add(new SpeakerStyle() { StyleValue = "documentary-narration", StyleDisName = "纪录片" });
           
        }
      
    }
    

    public class SpeakerStyle
    {
        public string StyleValue { get; set; }
        public string StyleDisName { get; set; }
    }

    public class SpeakRoles
    {
        public List<SpeakRole> Roles { get; set; } = new List<SpeakRole>();

        public SpeakRoles()
        {
            // RoleValue is the exact string written into the role attribute of express-as, and
            // RoleDisName is its display label.
            Roles.Add(new SpeakRole() { RoleValue = "Girl", RoleDisName = "女孩" });
            Roles.Add(new SpeakRole() { RoleValue = "Boy", RoleDisName = "男孩" });
            Roles.Add(new SpeakRole() { RoleValue = "YoungAdultFemale", RoleDisName = "成年女性" });
            Roles.Add(new SpeakRole() { RoleValue = "YoungAdultMale", RoleDisName = "成年男性" });
            Roles.Add(new SpeakRole() { RoleValue = "OlderAdultFemale", RoleDisName = "女性年长" });
            Roles.Add(new SpeakRole() { RoleValue = "OlderAdultMale", RoleDisName = "男性年长" });
            Roles.Add(new SpeakRole() { RoleValue = "SeniorFemale", RoleDisName = "老年女性" });
            Roles.Add(new SpeakRole() { RoleValue = "SeniorMale", RoleDisName = "老年男性" });
        }
    }

    public class SpeakRole
    {
        public string RoleValue { get; set; }
        public string RoleDisName { get; set; }
    }
}

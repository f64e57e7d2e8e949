/*
 * A Word ribbon that reads the active document's text, turns it into an MP3 with a chosen voice on
 * a background thread, and plays, pauses or stops that file. Load finds the base directory, loads
 * the SSML template from embedded resources into GlobleManger.ssmlmodle, fills the speaker list
 * and creates the temp and audio folders. The two fields isSynthesizing and isplay ("", "play" or
 * "pause") guard the buttons against each other. audiopath links synthesis to playback and is
 * cleared when synthesis fails, so play then refuses.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace WordPlus
{
    public partial class RibbPlus
    {

        /// <summary>
        /// 基目录路径
        /// </summary>
        private string basepath="";

        /// <summary>
        /// 当前音频文件路径
        /// </summary>
        private string audiopath="";

        /// <summary>
        /// 发音人
        /// </summary>
        private string spk= "zh-CN-YunxiNeural";


        /// <summary>
        /// Maps display names to voice names; the first and second entries both map to
        /// zh-CN-YunxiNeural, so the default choice and its named twin give the same voice.
        /// </summary>
        private List<Speaker> speakers = new List<Speaker>();
        private class Speaker
        {
            public string DisName { get; set; }
            public string ValueName { get; set; }
        }

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            //初始化展示名字
            com_speaker.Text = "默认";
            // The concatenations below, such as basepath + "temp", expect this path to end in a
            // separator.
            basepath = AppDomain.CurrentDomain.BaseDirectory;
            // Each call appends all eight speakers again, so this must run only once per ribbon.
            InitData();
            if (!System.IO.Directory.Exists(basepath + "temp"))
            {
                System.IO.Directory.CreateDirectory(basepath + "temp");
            }
            if (!System.IO.Directory.Exists(basepath + "audio"))
            {
                System.IO.Directory.CreateDirectory(basepath + "audio");
            }
        }


        /// <summary>
        /// 展示的数据和ssml格式化
        /// </summary>
        private void InitData()
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            string[] res = assem.GetManifestResourceNames();
            foreach (string a in res)
            {
                // Every resource ending in .ssml is read in turn, so with several the last one
                // enumerated becomes the template; with none the template is left as it was.
                if (a.EndsWith(".ssml"))
                {
                    System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(a);
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, (int)stream.Length);
                    stream.Close();
                    GlobleManger.ssmlmodle = Encoding.UTF8.GetString(bytes);
                }
            }
            speakers.Add(new Speaker { DisName = "默认", ValueName = "zh-CN-YunxiNeural" });
            speakers.Add(new Speaker { DisName = "云溪", ValueName = "zh-CN-YunxiNeural" });
            speakers.Add(new Speaker { DisName = "云扬", ValueName = "zh-CN-YunyangNeural" });
            speakers.Add(new Speaker { DisName = "晓双", ValueName = "zh-CN-XiaoshuangNeural" });
            speakers.Add(new Speaker { DisName = "晓北", ValueName = "zh-CN-liaoning-XiaobeiNeural" });
            speakers.Add(new Speaker { DisName = "云野", ValueName ="zh-CN-YunyeNeural" });
            speakers.Add(new Speaker { DisName = "晓晓", ValueName = "zh-CN-XiaoxiaoNeural" });
            speakers.Add(new Speaker { DisName = "云登", ValueName ="zh-CN-henan-YundengNeural" });
        }

        /// <summary>
        /// 是否正在合成语音
        /// </summary>
        bool isSynthesizing = false;
        /// <summary>
        /// 播放状态
        /// </summary>
        string isplay = "";//play pause//
        private void btn_create_Click(object sender, RibbonControlEventArgs e)
        {
            // Checks run in order: synthesis in progress, then audio playing or paused, then an
            // empty document.
            if (isSynthesizing)
            {
                System.Windows.Forms.MessageBox.Show("语音合成中,请勿重复点击！");
                return;
            }
            if (isplay != "")
            {
                System.Windows.Forms.MessageBox.Show("播放中不能进行合成");
                return;
            }

            string docText = ThisAddIn.GetDocStrs();
            if (docText.Trim().Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("文档内容为空,怎么合成呢？");
                return;
            }
            // A fresh GUID per run gives a new file such as audio\<guid>.mp3 under basepath, so
            // earlier results are never overwritten.
            audiopath = basepath + string.Format(@"{0}\{1}.mp3", "audio", Guid.NewGuid());
            ReadAloud read = new ReadAloud();
            isSynthesizing = true;//线程启动前就置为合成中，连续点击不会重复合成
            System.Threading.Thread aloud = new System.Threading.Thread(() =>
            {
                // Subscribed inside the thread before Manger runs, so progress reports such as
                // [3/10] reach the state label while synthesis is under way.
                read.CreateAudioState += (a, b) =>
                {
                    lab_state.Label = $"合成状态:[{a}/{b}]";
                };
                // Blocks this worker thread until synthesis ends; the returned bool picks the
                // message and whether audiopath stays playable.
                bool isok = read.Manger( docText, audiopath, spk, 200, "", "");
                if (isok)
                {
                    System.Windows.Forms.MessageBox.Show("合成完成！");
                    // MessageBox.Show blocks, so the flag stays set until the user closes the
                    // message.
                    isSynthesizing = false;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("合成失败！");
                    audiopath = "";//没有合成出的文件不能播放
                    isSynthesizing = false;
                }
            });
            // The apartment must be set before Start, since SetApartmentState throws on a started
            // thread.
            aloud.SetApartmentState(System.Threading.ApartmentState.STA);
            aloud.Start();
        }

        /// <summary>
        /// Created on the first play and reused afterwards, so the PlayStoped handler is attached
        /// only once.
        /// </summary>
        CommUtils.AudioHelper helper;

        private void btn_play_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                //首先判断当前状态文件是否在合成中没有合成完,不能播放问题
                if (isSynthesizing)
                {
                    System.Windows.Forms.MessageBox.Show("语音合成中,请稍后点击播放。");
                    return;
                }
                // "play" toggles to pause; "pause" or "" falls through and calls PlayAudio again
                // with the same path.
                if (isplay=="play")
                {
                    helper.PauseAudio();
                    btn_play.Label = "播放";
                    isplay = "pause";
                    return;
                }
                else
                {
                    if (audiopath=="")
                    {
                        System.Windows.Forms.MessageBox.Show("请在合成语音后点击播放。");
                        return;
                    }
                    if (helper == null)
                    {
                        helper = new CommUtils.AudioHelper();
                        helper.PlayStoped += () =>
                        {
                            // Puts the buttons back the same way ResetPlayButtons does once
                            // playback ends.
                            btn_play.Label = "播放";
                            isplay = "";
                            btn_create.Enabled = true;
                            btn_close.Enabled = false;
                        };
                    }
                    // Button state is set before PlayAudio so that, if it throws, the catch can
                    // restore it with ResetPlayButtons.
                    btn_play.Label = "暂停";
                    isplay = "play";
                    btn_create.Enabled = false;
                    btn_close.Enabled = true;
                    helper.PlayAudio(audiopath);
                }
            }
            catch (Exception)
            {
                ResetPlayButtons();//按钮恢复到未播放的状态
                System.Windows.Forms.MessageBox.Show("播放出错了,请检查音频输出设备。");
            }
        }

        private void btn_close_Click(object sender, RibbonControlEventArgs e)
        {
            //停止播放
            if (helper != null)
            {
                // The buttons are not reset here; that waits for the PlayStoped event.
                helper?.StopAudio();
            }
        }

        private void com_speaker_TextChanged(object sender, RibbonControlEventArgs e)
        {
            if (com_speaker.Text != "")
            {
                // Text that matches no DisName, such as typed text, leaves spk unchanged.
                var speaker = speakers.FirstOrDefault(a=>a.DisName== com_speaker.Text);
                if (speaker != null)
                {
                    spk = speaker.ValueName;
                }
            }
        }

        private void ResetPlayButtons()
        {
            btn_play.Label = "播放";
            isplay = "";
            btn_create.Enabled = true;
            btn_close.Enabled = false;
        }
    }
}

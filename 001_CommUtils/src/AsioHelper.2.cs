using System;
using NAudio;
using NAudio.Wave;

namespace CommUtils
{
    public class AsioHelper:IDisposable
    {

        /// <summary> 
        /// 获取音频驱动器名称
        /// </summary>
        public string[] DriverNames { get; set; }


        /// <summary>
        /// 音频驱动器名称
        /// </summary>
        public string OutDriverName { get; set; } = "";

        /// <summary>
        /// 通道偏移定位
        /// </summary>
        public int ChannelOffset { get; set; } = 0;

        AsioOut asioOut = null;

        public AsioHelper()
        {
            //获取音频驱动器列表里的所有名称
            DriverNames = AsioOut.GetDriverNames();
        }

        public void PlayAudio(string file)
        {
            asioOut = new AsioOut(OutDriverName == "" ? DriverNames[0] : OutDriverName); //播放音频设备
            int a = asioOut.DriverOutputChannelCount;
            if (ChannelOffset != 0)
            {
                asioOut.ChannelOffset = ChannelOffset;
            }

            AudioFileReader sw = new AudioFileReader(file);//音频流
            asioOut.Init(sw);
            asioOut.Play();//开始播放
        }

        public void Stop()
        {
            asioOut?.Stop();
        }

        public void Pause()
        {
            asioOut?.Pause();
        }

        public void Dispose()
        {
            asioOut?.Dispose();
        }

    }
}

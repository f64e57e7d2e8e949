/*
 * Plays an audio file through an ASIO driver chosen by name, falling back to the first driver the
 * system reports. Each PlayAudio call releases the previous output and reader before opening new
 * ones, and Stop and Pause act on the current output when there is one.
 */
using NAudio.Wave;
using System;

namespace CommUtils
{
    public class AsioHelper:IDisposable
    {
        public string[] DriverNames { get; set; }

        public string OutDriverName { get; set; } = "";
        public int ChannelOffset { get; set; } = 0;

        private AsioOut asioOut = null;
        private AudioFileReader audioFileReader = null;


        public AsioHelper()
        {
            DriverNames=AsioOut.GetDriverNames();
        }

        public void PlayAudio(string file)
        {
            //再次播放时先释放上一次的驱动和文件
            Dispose();
            // An empty OutDriverName selects DriverNames[0], which needs at least one installed
            // ASIO driver.
            asioOut = new AsioOut(OutDriverName == "" ? DriverNames[0] : OutDriverName);

            //设置声道偏移
            if (ChannelOffset != 0)
            {
                asioOut.ChannelOffset = ChannelOffset;
            }
            audioFileReader = new AudioFileReader(file);
            asioOut.Init(audioFileReader);
            asioOut.Play();
        }

        public void Stop()
        {
            asioOut?.Stop();
        }

        public void Pause()
        {
            asioOut?.Pause();
        }

        //记得释放
        public void Dispose()
        {
            asioOut?.Dispose();
            audioFileReader?.Dispose();
        }
    }
}

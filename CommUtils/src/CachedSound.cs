/*
 * Decodes a whole audio file once into an in-memory array of float samples and keeps its wave
 * format with it, so a short sound can be replayed many times without opening the file again.
 */
using NAudio.Wave;
using System.Collections.Generic;
using System.Linq;

namespace CommUtils
{
    /// <summary>
    /// 音频
    /// </summary>
    public class CachedSound
    {

        /// <summary>
        /// 音频数据
        /// </summary>
        public float[] AudioData { get; private set; }

        /// <summary>
        /// 音频格式
        /// </summary>
        public WaveFormat WaveFormat { get; private set; }
        /// <summary>
        /// AudioFileReader yields 32-bit floats, so Length / 4 is the sample count. A
        /// 1,764,000-byte stream preallocates 441,000 samples. The read buffer holds one second of
        /// audio: at 44,100 Hz stereo, that is 88,200 samples per Read.
        /// </summary>
        public CachedSound(string audioFileName)
        {
            //把音频文件加载进来
            using (var audioFileReader = new AudioFileReader(audioFileName))
            {
                //读取文件的格式
                WaveFormat = audioFileReader.WaveFormat;
                //得到文件的长度
                var wholeFile = new List<float>((int)(audioFileReader.Length / 4));
                //音频数据
                var readBuffer = new float[audioFileReader.WaveFormat.SampleRate * audioFileReader.WaveFormat.Channels];
                int samplesRead;
                //开始读取不断地赋值 赋值完毕之后在设置AudioData
                while ((samplesRead = audioFileReader.Read(readBuffer, 0, readBuffer.Length)) > 0)
                {
                    // Only samplesRead values are copied, so a short final read does not add stale
                    // samples from the previous pass.
                    wholeFile.AddRange(readBuffer.Take(samplesRead));
                }
                // AudioData is assigned only after the whole file has been read.
                AudioData = wholeFile.ToArray();
            }
        }
    }
}

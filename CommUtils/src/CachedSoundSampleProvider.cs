/*
 * Serves a CachedSound's samples to NAudio as an ISampleProvider. Each provider keeps its own read
 * position, so several providers can play the same cached array at once without copying it. When
 * the data runs out, Read returns 0, and a mixer or output takes that as the end of this input.
 */
using NAudio.Wave;
using System;
using System.Linq;

namespace CommUtils
{
    /// <summary>
    /// 缓存音频提供程序
    /// ISampleProvider从IWaveProvider原始波形数据陷入了本机浮点格式的基本波形提供程序。
    /// </summary>
    public class CachedSoundSampleProvider : ISampleProvider
    {
        /// <summary>
        /// The cached sound is shared and only read. Its samples are never modified here.
        /// </summary>
        private readonly CachedSound cachedSound;

        /// <summary>
        /// 当前播放位置
        /// </summary>
        private long position;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cachedSound"></param>
        public CachedSoundSampleProvider(CachedSound cachedSound)
        {
            this.cachedSound = cachedSound;
        }


        /// <summary>
        /// 音频播放
        /// </summary>
        /// <param name="buffer">存储音频试样的缓冲区</param>
        /// <param name="offset">存储样本的位置“缓冲”偏移</param>
        /// <param name="count">要阅读的样本数缓冲区</param>
        /// <returns></returns>
        public int Read(float[] buffer, int offset, int count)
        {
            //音频剩余长度
            var availableSamples = cachedSound.AudioData.Length - position;
            //播放音频长度
            var samplesToCopy = Math.Min(availableSamples, count);
            //播放sourceIndex指定的位置开始，
            //复制到destinationIndex指定的位置，
            //复制长度为length。
            Array.Copy(cachedSound.AudioData, position, buffer, offset, samplesToCopy);
            // Example: with 100,000 samples, position at 99,000 and count 4000, only 1000 samples
            // are copied and 1000 is returned. The next Read returns 0. position is never reset,
            // so one provider plays its sound only once.
            position += samplesToCopy;
            return (int)samplesToCopy;
        }

        /// <summary>
        /// 音频格式
        /// </summary>
        public WaveFormat WaveFormat { get { return cachedSound.WaveFormat; } }
    }
}

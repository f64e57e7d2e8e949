/*
 * Mixes any number of audio files into one 16-bit WAV. The method works like the static mixer, but
 * each instance carries its own MixEnd callback, so separate users of this class do not share
 * notifications.
 */
using NAudio.MediaFoundation;
using NAudio.Wave.SampleProviders;
using NAudio.Wave;
using NAudio.Wave.Compression;
using System;
using System.Collections.Generic;
using NLayer.NAudioSupport;
using NAudio.FileFormats.Mp3;

namespace CommUtils
{
    public class AudioMixHelper2
    {
        #region 音频文件混合3

        public Action MixEnd { get; set; }

        /// <summary>
        /// 将任意多的wav音频文件合并在一起
        /// </summary>
        /// <param name="音频文件列表">音频列表</param>
        /// <param name="输出音频路径">输出的音频路径</param>
        /// <param name="音频声音高低">每一个音频文件的声音高低,也可以填null</param>
        public void MixAnyAudio(string[] 音频文件列表, string 输出音频路径, float[] 音频声音高低 = null)
        {
            //用于释放资源
            List<AudioFileReader> files = new List<AudioFileReader>();
            try
            {
                //创建输入音频流
                for (int i = 0; i < 音频文件列表.Length; i++)
                {
                    // Without a volume array each file plays at 0.75; with one, index i must exist
                    // for every file i.
                    files.Add(new AudioFileReader(音频文件列表[i])
                    { Volume = 音频声音高低 == null ? 0.75f : 音频声音高低[i] });//未指定时每个音频的音量是75%
                }
                // All inputs must share sample rate and channel count, and the mix lasts as long
                // as the longest file.
                var mixer = new MixingSampleProvider(files);
                //将合并后音频保存到输出路径
                WaveFileWriter.CreateWaveFile16(输出音频路径, mixer);
                //合成结束时会触发
                MixEnd?.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes every reader opened so far, including after a failed open partway through
                // the list.
                foreach (var item in files)
                {
                    item?.Close();
                }
            }
        }

        #endregion
    }
}

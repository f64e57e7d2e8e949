/*
 * Converts one audio file to WAV through Media Foundation. An instance Start callback is raised
 * before reading, and a Finish callback is raised after a successful write.
 */
using NAudio.MediaFoundation;
using NAudio.Wave;
using NLayer.NAudioSupport;
using System;

namespace CommUtils
{
    /// <summary>
    /// 依赖NAudio音频库+NLayer(源自NAudio)
    /// </summary>
    public class audioTowav
    {
        #region 任意音频格式转wav格式 自动转换

        public Action StartAudioAnyFormatToWAV { get; set; }
        public Action FinishAudioAnyFormatToWAV { get; set; }

        public void AudioAnyFormatToWAV(string infile, string outfile)
        {
            StartAudioAnyFormatToWAV?.Invoke();
            try
            {
                // The reader decodes the input to PCM, and the WAV takes the reader's output
                // format. If reading or writing throws, the exception propagates and Finish is not
                // raised.
                using (var reader = new MediaFoundationReader(infile))
                {
                    WaveFileWriter.CreateWaveFile(outfile, reader);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            FinishAudioAnyFormatToWAV?.Invoke();
        }
        #endregion
    }
}

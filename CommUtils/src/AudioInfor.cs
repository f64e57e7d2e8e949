/*
 * Reads an audio file's total playing time through NAudio's AudioFileReader, which is opened,
 * queried and disposed within one call.
 */
using NAudio.Wave;
using System;

namespace CommUtils
{
    /// <summary>
    /// 依赖NAudio
    /// </summary>
    public class AudioInfor
    {
        private static AudioFileReader fileReader;

        public Action<float> SetVolume { get; set; }
        public Action<long> SetAudioLocation { get; set; }
        public long Length { get; set; }
        public long Position { get; set; }

        /// <summary>
        /// 返回音频的总长度
        /// </summary>
        /// <param name="audiofile">音频文件路径</param>
        /// <returns>音频总时长</returns>
        public static TimeSpan GetTotalTime(string audiofile)
        {
            // The static field holds the reader only during this call; it is disposed and reset to
            // null before returning, so the file is not kept open afterwards.
            fileReader = new AudioFileReader(audiofile);
            var span = fileReader.TotalTime;
            fileReader?.Dispose();
            fileReader = null;
            return span;
        }
    }
}

/*
 * NAudio helpers that read an audio file's duration, join MP3 files frame by frame into a stream,
 * convert a file to WAV through Media Foundation, and mix several files into one 16-bit WAV. Each
 * operation runs on its own and raises optional start, progress or finish callbacks, and any
 * exception goes back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using NLayer.NAudioSupport;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;


namespace CommUtils
{
    public class AudioInfor
    {


        /*
         * 获取音频总长度
         * 
         * 
         * */
        private static AudioFileReader fileReader;
        /// <summary>
        /// Opens the file only long enough to read TotalTime, then disposes the reader and clears
        /// the shared static field.
        /// </summary>
        public static TimeSpan GetTotalTime(string audiofile)
        {
            fileReader = new AudioFileReader(audiofile);
            TimeSpan ts = fileReader.TotalTime;

            fileReader?.Dispose();
            fileReader = null;

            return ts;

        }

        /// <summary>
        /// 设置音量
        /// </summary>
        public Action<float> SetVolume { get; set; }


        /// <summary>
        /// These delegates and the Length and Position values are only stored here and are never
        /// read by this class.
        /// </summary>
        public Action<long> SetAudioLocation { get; set; }

        /// <summary>
        /// 音频文件总长度
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// 音频文件当前位置
        /// </summary>

        public long Position { get; set; }




    }

    public class AudioCombine2
    {

        public Action CombineMp3ToMp3Start { get; set; }
        public Action<int> CombineMp3ToMp3State { get; set; }
        public Action CombineMp3ToMp3Finish { get; set; }

        public void CombineMp3ToMp3(string[] inputFiles, Stream output)
        {
            try
            {
                int i = 0;

                CombineMp3ToMp3Start?.Invoke();

                foreach (string inputFile in inputFiles)
                {

                    using (Mp3FileReader Mp3Reader = new Mp3FileReader(inputFile))
                    {
                        // Only the first file's ID3v2 tag is copied, because later files see a
                        // nonzero Position, so the joined stream has one tag at the start. The
                        // output must support Position.
                        if ((output.Position == 0) && (Mp3Reader.Id3v2Tag != null))
                        {
                            output.Write(Mp3Reader.Id3v2Tag.RawData, 0, Mp3Reader.Id3v2Tag.RawData.Length);
                        }

                        Mp3Frame frame;
                        // Frames are copied raw without decoding, so each part keeps its own
                        // bitrate and sample rate.
                        while ((frame = Mp3Reader.ReadNextFrame()) != null)
                        {
                            output.Write(frame.RawData, 0, frame.RawData.Length);
                        }
                    }
                    // Passes the zero-based index of the file just finished, so for three inputs
                    // it reports 0, 1, then 2.
                    CombineMp3ToMp3State?.Invoke(i); i++;
                }
                output.Flush();
                // The output stream is closed here, so the caller cannot write to it again.
                output.Close();

                CombineMp3ToMp3Finish?.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
    }


    public class audioTowav
    {
        public Action StartAudioAnyFormatToWAV { get; set; }
        public Action FinishAudioAnyFormatToWAV { get; set; }

        public void AudioAnyFormatToWAV(string infile, string outfile)
        {
            StartAudioAnyFormatToWAV?.Invoke();

            try
            {
                using (var mediaFoundationReader = new MediaFoundationReader(infile))
                {
                    WaveFileWriter.CreateWaveFile(outfile, mediaFoundationReader);
                    mediaFoundationReader?.Close();
                }



            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Runs only after a successful conversion, because any error leaves the method first.
            FinishAudioAnyFormatToWAV?.Invoke();

        }
    }

    public class AudioMixHelper2
    {
        public Action MixEnd { get; set; }

        /// <summary>
        /// A volume array, if given, needs at least one entry per file, matched by index. If it is
        /// null, every input gets volume 0.75.
        /// </summary>
        public void MixAnyAudio(string[] 音频文件列表, string 输出音频路径, float[] 音频声音高低 = null)
        {
            List<AudioFileReader> file_lists = new List<AudioFileReader>();
            try
            {
                for (int i = 0; i < 音频文件列表.Length; i++)
                {
                    file_lists.Add(new AudioFileReader(音频文件列表[i]) { Volume = 音频声音高低 == null ? 0.75f : 音频声音高低[i] });
                }

                // NAudio's mixer needs all inputs to share one sample rate and channel count, and
                // it stops when the last input ends.
                var mixer = new MixingSampleProvider(file_lists);
                // Writes the mixer's float samples as 16-bit PCM.
                WaveFileWriter.CreateWaveFile16(输出音频路径, mixer);
                MixEnd?.Invoke();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                // Closes every reader opened so far, even if a later file failed to open.
                foreach (AudioFileReader file in file_lists)
                {
                    file?.Close();
                }
            }

        }
    }

}

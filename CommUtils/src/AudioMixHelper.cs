/*
 * Static NAudio helpers that mix, concatenate and convert audio files. Each operation opens input
 * readers, hands them to an NAudio sample provider or encoder, writes the result, and disposes the
 * readers. Progress is reported through static Action properties that callers assign beforehand;
 * these are shared by every user of the class. Finish callbacks fire only on success, except in
 * the two WAV concatenation methods, where they run in finally. Mixing and concatenation work on
 * float samples and are written as 16-bit PCM WAV.
 */
using NAudio.FileFormats.Mp3;
using NAudio.MediaFoundation;
using NAudio.Wave.SampleProviders;
using NAudio.Wave;
using NAudio.Wave.Compression;
using System;
using System.Collections.Generic;
using System.IO;
using NLayer.NAudioSupport;

namespace CommUtils
{
    public class AudioMixHelper
    {
        #region 音频文件混合3

        /// <summary>
        /// Static, so a handler assigned by one caller fires for every mix made through this class.
        /// </summary>
        public static Action MixEnd { get; set; }

        /// <summary>
        /// 将任意多的wav音频文件合并在一起
        /// </summary>
        /// <param name="音频文件列表">音频列表</param>
        /// <param name="输出音频路径">输出的音频路径</param>
        /// <param name="音频声音高低">每一个音频文件的声音高低,也可以填null</param>
        public static void MixAnyAudio(string[] 音频文件列表, string 输出音频路径, float[] 音频声音高低 = null)
        {
            //用于释放资源
            List<AudioFileReader> files = new List<AudioFileReader>();
            try
            {
                //创建输入音频流
                for (int i = 0; i < 音频文件列表.Length; i++)
                {
                    // Each AudioFileReader yields float samples scaled by Volume, which is 0.75
                    // when no volume array is passed. A supplied array needs an entry at index i
                    // for each file i, or the indexer throws.
                    files.Add(new AudioFileReader(音频文件列表[i])
                    { Volume = 音频声音高低 == null ? 0.75f : 音频声音高低[i] });//未指定时每个音频的音量是75%
                }
                // MixingSampleProvider sums the inputs sample by sample, so all files must share
                // one sample rate and channel count. The mix ends when the longest input ends.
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
                // Readers opened before a failure are still closed here, so a bad file partway
                // through the list does not leave the earlier files open.
                foreach (var item in files)
                {
                    item?.Close();
                }
            }
        }

        #endregion

        #region Mp3文件合并
        /// <summary>
        /// 使mp3文件合并不会出现卡顿
        /// </summary>
        public static Action CombineMp3ToMp3Start { get; set; }
        /// <summary>
        /// Called with the zero-based index of each input once its frames are copied, so three
        /// inputs report 0, 1 and 2.
        /// </summary>
        public static Action<int> CombineMp3ToMp3State { get; set; }
        public static Action CombineMp3ToMp3Finish { get; set; }

        public static void CombineMp3ToMp3(string[] inputFiles, Stream output)
        {
            try
            {
                int i = 0;
                //开始转换
                CombineMp3ToMp3Start?.Invoke();
                foreach (string inputFile in inputFiles)
                {
                    using (Mp3FileReader reader = new Mp3FileReader(inputFile))
                    {
                        // Only the first tagged file's ID3v2 tag is kept, and only when the stream
                        // starts empty.
                        if ((output.Position == 0) && (reader.Id3v2Tag != null))
                        {
                            output.Write(reader.Id3v2Tag.RawData, 0, reader.Id3v2Tag.RawData.Length);
                        }
                        Mp3Frame frame;
                        while ((frame = reader.ReadNextFrame()) != null)
                            output.Write(frame.RawData, 0, frame.RawData.Length);
                    }
                    //转换中
                    CombineMp3ToMp3State?.Invoke(i++);
                }
                output.Flush();//会完成音频文件的创建
                // Closes the caller's stream on success only; after an exception the caller must
                // dispose it.
                output.Close();//记得要Close
                //通知转换完成
                CombineMp3ToMp3Finish?.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 任意音频格式转wav格式 自动转换

        public static Action StartAudioAnyFormatToWAV { get; set; }
        public static Action FinishAudioAnyFormatToWAV { get; set; }

        /// <summary>
        /// MediaFoundationReader decodes whatever formats the machine's Media Foundation codecs can
        /// read, and CreateWaveFile writes that decoded output as WAV. Finish is skipped when an
        /// exception propagates.
        /// </summary>
        public static void AudioAnyFormatToWAV(string infile, string outfile)
        {
            StartAudioAnyFormatToWAV?.Invoke();
            try
            {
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

        #region Mp3转wav格式 自动转换，麻烦
        public static Action AudioMp3FormatToWAVStart { get; set; }
        public static Action AudioMp3FormatToWAVFinish { get; set; }

        public static void AudioMp3FormatToWAV(string infile, string outfile)
        {
            AudioMp3FormatToWAVStart?.Invoke();
            try
            {
                // Mp3FileReader decodes the frames with its default frame decompressor and exposes
                // PCM, which is written unchanged as WAV.
                using (Mp3FileReader reader = new Mp3FileReader(infile))
                {
                    WaveFileWriter.CreateWaveFile(outfile, reader);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            AudioMp3FormatToWAVFinish?.Invoke();
        }
        #endregion

        #region Mp3转Wav格式 使用DMO MP3 Frame解压程序
        public static Action AudioDmoMp3FrameFormatToWAVStart { get; set; }
        public static Action AudioDmoMp3FrameFormatToWAVFinish { get; set; }

        public static void AudioDmoMp3FrameFormatToWAV(string infile, string outfile)
        {
            try
            {
                AudioDmoMp3FrameFormatToWAVStart?.Invoke();
                // The factory lambda receives the MP3 file's frame format and supplies
                // DmoMp3FrameDecompressor in place of the default decoder.
                using (var reader = new Mp3FileReader(infile, wf =>
                new DmoMp3FrameDecompressor(wf)))
                {
                    WaveFileWriter.CreateWaveFile(outfile, reader);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            AudioDmoMp3FrameFormatToWAVFinish?.Invoke();
        }
        #endregion

        #region mp3转wav格式 使用NLayer解码

        public static Action AudioMp3FrameFormatsToWAVStart { get; set; }
        public static Action AudioMp3FrameFormatsToWAVFinish { get; set; }

        public static void AudioMp3FrameFormatsToWAV(string infile, string outfile)
        {
            AudioMp3FrameFormatsToWAVStart?.Invoke();
            try
            {
                // Same conversion, but the frames are decoded by NLayer's managed
                // Mp3FrameDecompressor instead of a system MP3 decoder.
                using (var reader = new Mp3FileReader(
             infile, wf => new Mp3FrameDecompressor(wf)))
                {
                    WaveFileWriter.CreateWaveFile(outfile, reader);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            AudioMp3FrameFormatsToWAVFinish?.Invoke();
        }
        #endregion

        #region wav转Mp3格式(不修改文件信息)

        public static Action AudioWavToMp3Strat { get; set; }
        public static Action AudioWavToMp3Finish { get; set; }
        public static void AudioWavToMp3(string infile, string outfile)
        {
            // Media Foundation must be started before MediaFoundationEncoder is used; unlike
            // AnytoAac, this method never calls Shutdown.
            MediaFoundationApi.Startup();//非常有必要
            AudioWavToMp3Strat?.Invoke();
            using (var reader = new WaveFileReader(infile))
            {
                try
                {
                    // The input must be a WAV file that WaveFileReader can parse.
                    MediaFoundationEncoder.EncodeToMp3(reader, outfile);
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine(e.Message);//在系统中没有启用必要的MP3编码器,使用MediaFoundationEncoder.SelectMediaType
                    // The bare throw keeps the original stack trace after the message is printed;
                    // Finish is not raised.
                    throw;
                }
            }
            AudioWavToMp3Finish?.Invoke();
        }
        #endregion

        #region MediaFoundationEncoder-AudioAnyFormatToAac 音频格式转aac
        public static void AnytoAac(string infile, string outfile)
        {
            try
            {
                MediaFoundationApi.Startup();//非常有必要
                using (var reader = new MediaFoundationReader(infile))
                {
                    // Encodes the reader's decoded output to AAC at outfile.
                    MediaFoundationEncoder.EncodeToAac(reader, outfile);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Pairs with the Startup call above and runs whether or not encoding succeeded.
                MediaFoundationApi.Shutdown();
            }
        }

        #endregion


        #region  aiff转wav都不好使
        public static void ConvertAiffToWav(string aiffFile, string wavFile)
        {
            using (AiffFileReader reader = new AiffFileReader(aiffFile))
            {
                using (WaveFileWriter writer = new WaveFileWriter(wavFile, reader.WaveFormat))
                {
                    // Copies in 4096-byte chunks; the output keeps the AIFF reader's WaveFormat
                    // unchanged.
                    var buffer = new byte[4096];
                    int bytes = 0;
                    do
                    {
                        bytes = reader.Read(buffer, 0, buffer.Length);
                        // On the last pass Read returns 0, the zero-length write adds nothing, and
                        // the loop ends.
                        writer.Write(buffer, 0, bytes);
                    } while (bytes > 0);
                }
            }
        }


        #endregion

        #region 将任意个wav格式首尾相接地合并在一起
        /// <summary>
        /// NAudio.Core.Wave.WaveFormat格式不对应时候会出错
        /// 将任意个wav格式首尾相接地合并在一起
        /// </summary>
        public static Action CombineAudioListToWavStart { get; set; }
        public static Action<int> CombineAudioListToWavState { get; set; }
        public static Action CombineAudioListToWavFinish { get; set; }

        public static void CombineAudioListToWav(string[] inputFiles, string outputwav)
        {
            //音频暂时只能用PCM未压缩的wav格式
            List<AudioFileReader> awl = new List<AudioFileReader>();
            try
            {
                // Start fires inside the try, before any file is opened.
                CombineAudioListToWavStart?.Invoke();
                for (int i = 0; i < inputFiles.Length; i++)
                {
                    awl.Add(new AudioFileReader(inputFiles[i]));
                }
                // ConcatenatingSampleProvider plays the readers one after another in array order,
                // and every reader must share one WaveFormat.
                var con = new ConcatenatingSampleProvider(awl);
                WaveFileWriter.CreateWaveFile16(outputwav, con);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                foreach (var item in awl)
                {
                    item?.Close();
                }
                // Because this is in finally, Finish fires after a failure as well as after
                // success, and always after the readers are closed.
                CombineAudioListToWavFinish?.Invoke();
            }
        }
        #endregion

        #region 将两个wav在合适的位置首尾相接

        /// <summary>
        /// 将两个wav在合适的位置首尾相接
        /// </summary>
        public static Action CombineTwoAudioToWavAddTimeSpanStart { get; set; }
        public static Action CombineTwoAudioToWavAddTimeSpanFinish { get; set; }

        public static void CombineTwoAudioToWavAddTimeSpan(string[] inputFiles, string outputwav, TimeSpan span)
        {
            CombineTwoAudioToWavAddTimeSpanStart?.Invoke();
            // input1 is opened outside the try, so if it fails nothing is closed and Finish is not
            // raised. If input2 fails, input1 is still closed in finally. Only the first two array
            // entries are used.
            AudioFileReader input1 = new AudioFileReader(inputFiles[0]);
            AudioFileReader input2 = null;
            try
            {
                input2 = new AudioFileReader(inputFiles[1]);
                //合并音频
                ISampleProvider finalSong = input1.FollowedBy(span, input2);
                // FollowedBy inserts span of silence between the two files. For example, a 2 s
                // span between a 10 s file and a 5 s file gives about 17 s of 16-bit output.
                WaveFileWriter.CreateWaveFile16(outputwav, finalSong);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                input1?.Close();
                input2?.Close();
                CombineTwoAudioToWavAddTimeSpanFinish?.Invoke();
            }
        }
        #endregion


    }
}

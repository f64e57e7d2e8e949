/*
 * Converts, mixes and trims audio files with NAudio. ConvertwavFormat resamples any file Media
 * Foundation can decode into a 16 kHz stereo WAV. MixAudio adds a voice track and a background
 * track, each with its own volume factor, into a 16-bit WAV. CutMuisc measures the byte length of
 * the main WAV's audio data and copies the mix file only up to that length, leaving the byte copy
 * to TrimWavFile, which also closes both the reader and the writer.
 */
using System;
using System.IO;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace CommUtils
{
   public  class MixMusic
    {
        public void ConvertwavFormat(string inaudio,string outaudio)
        {
            // The whole converted WAV, header included, is built in memory and then written to the
            // output path in one call, so the output file is only created after conversion has
            // succeeded.
            var outputStream = new MemoryStream();
            using (WaveStream waveReader = new MediaFoundationReader(inaudio))
            {
                // The target is 16000 Hz with two channels, and the conversion stream resamples
                // and remixes the decoded input to match it.
                var reFormat1 = new WaveFormat(16000, 2);
                var stream = new WaveFormatConversionStream(reFormat1, waveReader);//格式化  1  N
                WaveFileWriter.WriteWavFileToStream(outputStream, stream);
                File.WriteAllBytes(outaudio, outputStream.ToArray());
                outputStream?.Flush();
                outputStream?.Close();

                stream?.Flush();
                stream?.Close();
                waveReader?.Flush();
                waveReader?.Close();
            }
        }
        /// <summary>
        /// 音频混音
        /// </summary>
        /// <param name="bgmusic">背景</param>
        /// <param name="main">语音</param>
        /// <param name="mixaudio">生成音频</param>
        /// <param name="bglong">背景音量大小</param>
        public void MixAudio(string bgmusic, string main, string mixaudio, float bglong = 0.1f, float mainlong = 1.0f)
        {
            using (var mainReader = new AudioFileReader(main))
            {
                // Volume scales the float samples: 1.0 leaves the voice as it is, and the default
                // 0.1 for the background lowers it to a tenth.
                mainReader.Volume = mainlong;
                using (var bgReader = new AudioFileReader(bgmusic))
                {
                    bgReader.Volume = bglong;//变音 
                    // The mixer adds the two sample streams, so both readers must share sample
                    // rate and channel count or construction fails. The mix lasts until every
                    // input has ended.
                    var mixer = new MixingSampleProvider(new[]{mainReader,
                    bgReader
                });
                    // The float mix is written out as 16-bit PCM.
                    WaveFileWriter.CreateWaveFile16(mixaudio, mixer);
                }
            }

        }
        /// <summary>
        /// 裁剪音乐
        /// </summary>
        /// <param name="mainaudio">主</param>
        /// <param name="mixaudio">被裁剪</param>
        /// <param name="outmusic">输出</param>
        /// <param name="iscut">是否裁剪音频保留最大值</param>
        public void CutMuisc(string mainaudio, string mixaudio, string outmusic, bool ispj = false, bool iscut = false)
        {
            var fr = new WaveFileReader(mainaudio);
            // This is the byte length of the main file's audio data, not a duration, and it
            // becomes the end position of the copy. For example, 640000 bytes of 16 kHz stereo
            // 16-bit audio (64000 bytes per second) is 10 seconds.
            var length = fr.Length;
            fr?.Close();

            var rd = new WaveFileReader(mixaudio);
            // The writer is fixed at 16 kHz stereo 16-bit, and raw bytes are copied without
            // conversion, so the mix file must already be in that format for the output to play
            // correctly.
            var cw = new CueWaveFileWriter(outmusic, new WaveFormat(16000, 2));
            // Copying starts at byte 0 of the data chunk. TrimWavFile closes both rd and cw, so
            // neither can be used afterwards.
            TrimWavFile(rd, cw, 0, length);
        }

        /// <summary>
        /// 裁剪音频
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="writer"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        public void TrimWavFile(WaveFileReader reader, WaveFileWriter writer, long startPos, long endPos)
        {

            // Position counts bytes within the audio data, so startPos and endPos are byte
            // offsets.
            reader.Position = startPos;
            byte[] buffer = new byte[1024];
            while (reader.Position < endPos)
            {
                // This is the number of bytes left before endPos, and each read is capped at the
                // 1024-byte buffer. For example, with 2500 bytes left the reads are 1024, 1024 and
                // 452.
                int bytesRequired = (int)(endPos - reader.Position);
                if (bytesRequired > 0)
                {
                    int bytesToRead = Math.Min(bytesRequired, buffer.Length);//byteReadLen:8192,1024,read:从流中读取字节块并将该数据写入给定缓冲区buffer中
                    int bytesRead = reader.Read(buffer, 0, bytesToRead);
                    if (bytesRead > 0)
                    {
                        writer.Write(buffer, 0, bytesRead);//从buffer 目标,开始写入
                    }
                    else
                    {
                        // A zero-byte read means the source ended before endPos, so the output is
                        // shorter than requested and the loop stops rather than spinning.
                        break;
                    }
                }
            }
            // Both objects are closed here, so callers hand over ownership when they call this
            // method.
            writer?.Flush();
            writer?.Close();
            reader?.Close();

        }
    }
}

/*
 * Joins several MP3 files into one stream by copying their compressed frames end to end, without
 * decoding or re-encoding them. The start callback fires once. The state callback fires after each
 * input file with that file's zero-based index. The finish callback fires only after the output
 * has been flushed and closed without an exception.
 */
using NAudio.Wave;
using System;
using System.IO;

namespace CommUtils
{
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
                //开始转换
                CombineMp3ToMp3Start?.Invoke();
                foreach (string inputFile in inputFiles)
                {
                    using (Mp3FileReader reader = new Mp3FileReader(inputFile))
                    {
                        // The ID3v2 tag is written only while the output is still at position 0,
                        // so with an empty stream only the first file's tag is kept and later tags
                        // are dropped.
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
                // The caller's stream is closed here only on success; if an exception is thrown it
                // stays open for the caller to dispose.
                output.Close();//记得要Close
                //通知转换完成
                CombineMp3ToMp3Finish?.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

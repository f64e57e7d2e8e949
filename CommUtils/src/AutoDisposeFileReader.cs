/*
 * Wraps an AudioFileReader as an ISampleProvider and disposes the reader as soon as a Read returns
 * no samples. A one-shot sound added to a mixer therefore releases its file when it finishes, with
 * no separate cleanup call.
 */
using NAudio.Wave;

namespace CommUtils
{
    /*AudioFileReader包含在Resource里的音效文件播放时会出现游离比较高的噪音，所以使用AutoDisposeFileReader*/
    /// <summary>
    /// 自动废弃文件
    /// </summary>
    public class AutoDisposeFileReader : ISampleProvider
    {
        /// <summary>
        /// 文件读取
        /// </summary>
        private readonly AudioFileReader reader;

        /// <summary>
        /// 是否停止播放
        /// </summary>
        private bool isDisposed;

        public AutoDisposeFileReader(AudioFileReader reader)
        {
            this.reader = reader;
            // The format is copied at construction, so WaveFormat still answers after the reader
            // has been disposed.
            this.WaveFormat = reader.WaveFormat;
        }

        /// <summary>
        /// 读取文件资料
        /// </summary>
        /// <param name="buffer">存储音频试样的缓冲区</param>
        /// <param name="offset">存储样本的位置“缓冲”偏移</param>
        /// <param name="count">要阅读的样本数缓冲区</param>
        /// <returns></returns>
        public int Read(float[] buffer, int offset, int count)
        {
            // After disposal, every later Read returns 0 without touching the disposed reader.
            if (isDisposed)
                return 0;
            int read = reader.Read(buffer, offset, count);
            if (read == 0)
            {
                // The reader is disposed on the first empty read, which marks the end of the
                // stream.
                reader.Dispose();
                isDisposed = true;
            }
            return read;
        }

        /// <summary>
        /// 音频格式
        /// </summary>
        public WaveFormat WaveFormat { get; private set; }
    }
}

/*
 * Plays a local audio file through NAudio and keeps one output device and one file reader alive
 * between calls, so play, pause, stop and seek all act on the same stream. The first PlayAudio
 * call creates both. When playback stops for any reason, OnPlaybackStopped disposes both and
 * clears them, so the next PlayAudio opens the file again from the start. The static
 * PlayAudioByUrl shares none of this state.
 */
using NAudio.Wave;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace CommUtils
{
    /// <summary>
    ///  /*约定UI线程委托*/
    /// </summary>
    public class AudioHelper : IDisposable
    {
        /// <summary>
        /// 音量托管
        /// </summary>
        public Action<float> SetVolume { get; set; }

        /// <summary>
        /// 长度托管
        /// </summary>
        public Action<long> SetAudioLocation { get; set; }

        /// <summary>
        /// 总的时间
        /// </summary>
        public TimeSpan TotalTime
        {
            get { return this.audioFile.TotalTime; }
            set { value = audioFile.TotalTime; }
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        public TimeSpan CurrentTime
        {
            // This property needs a loaded file. audioFile is null before the first PlayAudio call
            // and after playback stops, and get or set then throws.
            get { return this.audioFile.CurrentTime; }
            set { this.audioFile.CurrentTime = value; }
        }

        /// <summary>
        /// 总长度
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// 当前位置
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// 停止播放，给UI线程调用
        /// </summary>
        public Action PlayStoped { get; set; }
        private WaveOutEvent outputDevice;
        private AudioFileReader audioFile;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AudioHelper()
        {
            // GetCallingAssembly returns the assembly that called this constructor. Unless that
            // assembly's full name contains the given literal, construction fails with an
            // exception.
            var call = Assembly.GetCallingAssembly();
            if (!call.FullName.Contains("一点红"))
            {
                throw new Exception("出错了");
            }
            //绑定事件
            SetVolume += UpdateVolume;
            // The public delegates start out bound to private handlers, so SetVolume?.Invoke(v)
            // reaches UpdateVolume. Assigning a new delegate to the property replaces that
            // binding.
            SetAudioLocation += UpdateAudioLocation;
        }

        /// <summary>
        /// 播放音频
        /// </summary>
        /// <param name="音频路径"></param>
        public void PlayAudio(string 音频路径)
        {
            if (outputDevice == null)
            {
                outputDevice = new WaveOutEvent();
                // The stop handler is attached once per device. Each device is created only when
                // the previous one has been cleared.
                outputDevice.PlaybackStopped += OnPlaybackStopped;
            }
            // While a reader is still loaded, for example after PauseAudio, the path argument is
            // ignored and Play resumes the current file.
            if (audioFile == null)
            {
                //本地路径
                audioFile = new AudioFileReader(音频路径);
                // Length and Position are copied once at load time and are not updated as playback
                // moves on.
                Length = audioFile.Length;
                Position = audioFile.Position;
                TotalTime = audioFile.TotalTime;
                CurrentTime = audioFile.CurrentTime;
                //读取音频源
                outputDevice.Init(audioFile);
            }
            //播放音频
            outputDevice.Play();
        }

        /// <summary>
        /// 播放完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPlaybackStopped(object sender, StoppedEventArgs args)
        {
            // The device is disposed before the reader that feeds it, and both fields are set to
            // null so that PlayAudio rebuilds them next time.
            this.outputDevice?.Dispose();
            this.outputDevice = null;
            this.audioFile?.Dispose();
            this.audioFile = null;

            // PlayStoped is raised after cleanup, so a handler already sees no device and no file
            // loaded.
            PlayStoped?.Invoke();
        }

        /// <summary>
        /// 停止播放
        /// 外部调用
        /// </summary>
        public void StopAudio()
        {
            // Stopping raises PlaybackStopped, which releases the device and file through
            // OnPlaybackStopped. With no device loaded, this does nothing.
            outputDevice?.Stop();
        }

        /// <summary>
        /// 暂停播放
        /// 外部调用
        /// </summary>
        public void PauseAudio()
        {
            this.outputDevice?.Pause();
        }
        /// <summary>
        /// 更新音量
        /// </summary>
        /// <param name="v"></param>
        private void UpdateVolume(float v)
        {
            // A device exists only between PlayAudio and the stop cleanup; without one there is
            // nothing to set. WaveOutEvent takes volumes from 0.0 to 1.0.
            if (outputDevice != null)
                outputDevice.Volume = v;
        }

        /// <summary>
        /// 更新播放位置
        /// </summary>
        /// <param name="l"></param>
        private void UpdateAudioLocation(long l)
        {
        }

        /// <summary>
        /// 设置进度条
        /// 根据时间进度调整播放位置
        /// </summary>
        /// <param name="timeSpan"></param>
        public void SetCurrentTime(TimeSpan timeSpan)
        {
            // Seeks the loaded reader by time, and the device plays on from the new position. This
            // needs a loaded file.
            this.audioFile.CurrentTime = timeSpan;
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void Dispose()
        {
            // Dispose only stops playback. Releasing the device and reader is left to the
            // PlaybackStopped handler.
            this.outputDevice?.Stop();
        }

        /// <summary>
        /// 播放远端音频
        /// </summary>
        public static void PlayAudioByUrl(string URL)
        {
            // Opens the URL through Media Foundation and plays it with WASAPI output. Both objects
            // exist only inside these using blocks, which wait while the output plays.
            using (var reader = new MediaFoundationReader(URL))
            using (var waveOut = new WasapiOut())
            {
                waveOut.Init(reader);
                waveOut.Play();
                while (waveOut.PlaybackState == PlaybackState.Playing)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}

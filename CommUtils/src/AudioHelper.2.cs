/*
 * Plays a local audio file with NAudio, keeping one WaveOutEvent device and one AudioFileReader
 * across calls so that pause, resume, volume and seek act on the same stream. PlayAudio creates
 * whichever of the two is missing. When playback stops, OnPlaybackStopped disposes both, clears
 * the fields and raises PlayStoped, so the next PlayAudio reopens the file. The static
 * PlayAudioByUrl uses its own reader and output and blocks until playback ends.
 */
using NAudio.Wave;
using System;
using System.Threading;

namespace CommUtils
{
    /// <summary>
    /// 音频播放类
    /// </summary>
    public class AudioHelper:IDisposable
    {
        /// <summary>
        /// 音频播放设备
        /// </summary>
        private WaveOutEvent outputDevice;
        private AudioFileReader audioFile;
        /// <summary>
        /// 音量调节委托
        /// </summary>
        public Action<float> SetVolume { get; set; }
        /// <summary>
        /// 音频位置委托
        /// </summary>
        public Action<long> SetAudioLocation { get; set; }
        public TimeSpan TotalTime { get => audioFile.TotalTime; set => value = audioFile.TotalTime; }
        /// <summary>
        /// Get and set need a loaded file. audioFile is null before the first PlayAudio and after
        /// playback stops.
        /// </summary>
        public TimeSpan CurrentTime { get => audioFile.CurrentTime; set => audioFile.CurrentTime = value; }
        public long Length { get; set; }
        public long Position { get; set; }
        public Action PlayStoped { get; set; }

        public AudioHelper()
        {
            // SetVolume starts out bound to UpdateVolume, so invoking it sets the device volume.
            // Assigning a new delegate to the property replaces that binding.
            SetVolume += UpdateVolume;
            SetAudioLocation += UpdateAudioLocation;
        }

        /// <summary>
        /// 播放音频文件
        /// </summary>
        /// <param name="音频路径">音频文件地址</param>
        public void PlayAudio(string 音频路径)
        {
            if (outputDevice == null)
            {
                outputDevice = new NAudio.Wave.WaveOutEvent();
                outputDevice.PlaybackStopped += OnPlaybackStopped;
            }
            // While a reader is still loaded, for example after PauseAudio, the path argument is
            // ignored and Play resumes the current file.
            if (audioFile == null)
            {
                audioFile = new NAudio.Wave.AudioFileReader(音频路径);
                // Length and Position are copied once at load time and are not updated as playback
                // moves on.
                Length = audioFile.Length;
                Position = audioFile.Position;
                TotalTime = audioFile.TotalTime;
                CurrentTime = audioFile.CurrentTime;
                outputDevice.Init(audioFile);
            }
            outputDevice.Play();
        }

        /// <summary>
        /// Clearing both fields here is what lets PlayAudio rebuild them. PlayStoped runs after
        /// cleanup, so a handler sees nothing loaded.
        /// </summary>
        private void OnPlaybackStopped(object sender, StoppedEventArgs args)
        {
            outputDevice.Dispose();
            outputDevice = null;
            audioFile.Dispose();
            audioFile = null;
            PlayStoped?.Invoke();
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void StopAudio()
        {
            // Stopping raises PlaybackStopped, so the release happens in OnPlaybackStopped rather
            // than here.
            outputDevice?.Stop();
        }

        /// <summary>
        /// 暂停播放音频
        /// </summary>
        public void PauseAudio()
        {
            outputDevice?.Pause();
        }

        /// <summary>
        /// 更新音量大小
        /// </summary>
        /// <param name="v">音量大小</param>
        private void UpdateVolume(float v)
        {
            // WaveOutEvent takes volumes from 0.0 to 1.0. With no device, the value is dropped.
            if (outputDevice != null)
                outputDevice.Volume = v;
        }

        /// <summary>
        /// 音频位置
        /// </summary>
        /// <param name="l">音频位置</param>
        private void UpdateAudioLocation(long l)
        {

        }

        /// <summary>
        /// 设置音频播放时间位置
        /// </summary>
        /// <param name="timeSpan">时间位置</param>
        public void SetCurrentTime(TimeSpan timeSpan)
        {
            // Seeks the loaded reader by time, and the device plays on from the new position.
            audioFile.CurrentTime = timeSpan;
        }

        public void Dispose()
        {
            outputDevice?.Stop();
            outputDevice?.Dispose();
            audioFile?.Close();
        }

        #region 静态方法

        public static void PlayAudioByUrl(string URL)
        {
            using (var mf = new MediaFoundationReader(URL))
            {
                using (var wo = new WasapiOut())
                {
                    wo.Init(mf);
                    wo.Play();
                    // Polls every 100 ms, so the calling thread is blocked until playback leaves
                    // the Playing state.
                    while (wo.PlaybackState == PlaybackState.Playing)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
        }
        #endregion
    }
}

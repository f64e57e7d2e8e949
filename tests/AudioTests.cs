/*
 * Runs xUnit checks on the CommUtils audio helpers against sound made on the spot by Data: sine
 * tones as 16-bit WAV and, through the lame program, MP3. Each test writes into its own fresh
 * temporary directory and mostly judges a result by its length in seconds, read back through
 * NAudio or AudioInfor. Mixing, joining, AIFF conversion, cutting, cached playback, MP3 encoding
 * and MP3 frame joining are covered. The last test compares two MP3 decoders sample by sample.
 */
using System;
using System.IO;
using System.Linq;
using CommUtils;
using NAudio.Wave;
using Xunit;

namespace Tests
{
    public class AudioTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own directory and no
        /// test sees another's files.
        /// </summary>
        private readonly string dir = Data.Dir("audio");

        [Fact]
        public void LicenceChecksRefuseThisAssembly()
        {
            // Assert.Throws<Exception> passes only for that exact type, not a subclass, so each
            // constructor must throw a plain Exception carrying this message.
            Assert.Equal("出错了", Assert.Throws<Exception>(() => new AudioHelper()).Message);
            Assert.Equal("出错了", Assert.Throws<Exception>(() => new DataLog()).Message);
            Assert.Equal("出错了", Assert.Throws<Exception>(() => new TextToSpeech("region", "key", "name")).Message);
        }

        [Fact]
        public void LengthOfWavAndMp3()
        {
            // The precision argument 2 compares both values rounded to two decimals. The MP3 range
            // is open upward because an MP3 holds whole frames, so 2 s of input can come out a
            // little longer.
            Assert.Equal(1.5, AudioInfor.GetTotalTime(Data.Wav(Path.Combine(dir, "a.wav"), 1.5)).TotalSeconds, 2);
            Assert.InRange(AudioInfor.GetTotalTime(Data.Mp3(Path.Combine(dir, "a.mp3"), 2)).TotalSeconds, 2.0, 2.1);
        }

        [Fact]
        public void MixesFilesToTheLongestLength()
        {
            var a = Data.Wav(Path.Combine(dir, "a.wav"), 1, frequency: 300);
            var b = Data.Wav(Path.Combine(dir, "b.wav"), 2, frequency: 500);
            // a lasts 1 s and b 2 s, and all three mixes must come out at 2.0 s, the longer input.
            // MixMusic gets b first, so the longer file leads there.
            AudioMixHelper.MixAnyAudio(new[] { a, b }, Path.Combine(dir, "m1.wav"));
            new AudioMixHelper2().MixAnyAudio(new[] { a, b }, Path.Combine(dir, "m2.wav"), new[] { 1f, 0.5f });
            new MixMusic().MixAudio(b, a, Path.Combine(dir, "m3.wav"));
            foreach (var mix in new[] { "m1.wav", "m2.wav", "m3.wav" })
                Assert.Equal(2.0, Data.Seconds(Path.Combine(dir, mix)), 2);
        }

        [Fact]
        public void JoinsWavEndToEndAndWithAGap()
        {
            var a = Data.Wav(Path.Combine(dir, "a.wav"), 1);
            var b = Data.Wav(Path.Combine(dir, "b.wav"), 0.5);
            AudioMixHelper.CombineAudioListToWav(new[] { a, b, a }, Path.Combine(dir, "list.wav"));
            AudioMixHelper.CombineTwoAudioToWavAddTimeSpan(new[] { a, b }, Path.Combine(dir, "gap.wav"), TimeSpan.FromSeconds(0.25));
            // a, b, a gives 1 + 0.5 + 1 = 2.5 s. The gap file is 1 + 0.25 + 0.5 = 1.75 s, so the
            // gap goes between the files and is not added at the ends.
            Assert.Equal(2.5, Data.Seconds(Path.Combine(dir, "list.wav")), 2);
            Assert.Equal(1.75, Data.Seconds(Path.Combine(dir, "gap.wav")), 2);
        }

        [Fact]
        public void ConvertsAiffToWav()
        {
            var aiff = Path.Combine(dir, "a.aiff");
            // NAudio's AiffFileWriter makes the AIFF from a 1 s WAV, so converting it back must
            // again give 1.0 s.
            using (var reader = new WaveFileReader(Data.Wav(Path.Combine(dir, "a.wav"), 1)))
                AiffFileWriter.CreateAiffFile(aiff, reader);
            AudioMixHelper.ConvertAiffToWav(aiff, Path.Combine(dir, "out.wav"));
            Assert.Equal(1.0, Data.Seconds(Path.Combine(dir, "out.wav")), 2);
        }

        [Fact]
        public void CutsTheMixToTheVoicesLength()
        {
            var voice = Data.Wav(Path.Combine(dir, "voice.wav"), 1);
            var music = Data.Wav(Path.Combine(dir, "music.wav"), 3);
            new MixMusic().CutMuisc(voice, music, Path.Combine(dir, "cut.wav"));
            // The voice lasts 1 s and the music 3 s, and the result must last 1.0 s, so the cut
            // follows the voice.
            Assert.Equal(1.0, Data.Seconds(Path.Combine(dir, "cut.wav")), 2);
        }

        [Fact]
        public void CachedSoundServesAllItsSamplesAndTheReaderFreesItself()
        {
            var wav = Data.Wav(Path.Combine(dir, "a.wav"), 1);
            var sound = new CachedSound(wav);
            // AudioData holds floats, one per channel per frame: 1 s at the default 16000 Hz in
            // stereo is 16000 × 2 = 32000.
            Assert.Equal(16000 * 2, sound.AudioData.Length);
            var provider = new CachedSoundSampleProvider(sound);
            var buffer = new float[50000];
            // A 50000-float buffer takes all 32000 samples in one Read, and the next Read returns
            // 0 once the sound is used up.
            Assert.Equal(32000, provider.Read(buffer, 0, buffer.Length));
            Assert.Equal(0, provider.Read(buffer, 0, buffer.Length));

            var reader = new AutoDisposeFileReader(new AudioFileReader(wav));
            // Reads until Read returns 0 and keeps no reference to close. The file is then
            // deleted, which relies on the reader having let go of it at the end.
            while (reader.Read(buffer, 0, buffer.Length) > 0) { }
            File.Delete(wav);
            Assert.False(File.Exists(wav));
        }

        [Fact]
        public void LameTurnsWavIntoMp3()
        {
            var mp3 = Path.Combine(dir, "out.mp3");
            var encoder = new lame();
            double seconds = 0;
            // The callback stores the MP3's length. If it has not run by the time wavToMp3
            // returns, seconds stays 0 and the range check fails.
            encoder.wavToMp3Finish = () => seconds = AudioInfor.GetTotalTime(mp3).TotalSeconds;
            encoder.wavToMp3(Data.Wav(Path.Combine(dir, "a.wav"), 1), mp3, "lame");
            Assert.InRange(seconds, 1.0, 1.1);
        }

        [Fact]
        public void JoinsMp3FramesOfBothFiles()
        {
            var a = Data.Mp3(Path.Combine(dir, "a.mp3"), 1);
            var b = Data.Mp3(Path.Combine(dir, "b.mp3"), 2);
            AudioMixHelper.CombineMp3ToMp3(new[] { a, b }, File.Create(Path.Combine(dir, "ab.mp3")));
            using (var output = File.Create(Path.Combine(dir, "ba.mp3")))
                new AudioCombine2().CombineMp3ToMp3(new[] { b, a }, output);
            // 1 s + 2 s joined gives about 3 s whichever file comes first, with room above for
            // whole-frame padding.
            Assert.InRange(AudioInfor.GetTotalTime(Path.Combine(dir, "ab.mp3")).TotalSeconds, 3.0, 3.2);
            Assert.InRange(AudioInfor.GetTotalTime(Path.Combine(dir, "ba.mp3")).TotalSeconds, 3.0, 3.2);
        }

        [Fact]
        public void DecodesMp3ToWavThroughAcmAndNLayer()
        {
            var mp3 = Data.Mp3(Path.Combine(dir, "a.mp3"), 1);
            AudioMixHelper.AudioMp3FormatToWAV(mp3, Path.Combine(dir, "acm.wav"));
            AudioMixHelper.AudioMp3FrameFormatsToWAV(mp3, Path.Combine(dir, "nlayer.wav"));
            using (var acm = new WaveFileReader(Path.Combine(dir, "acm.wav")))
            using (var nlayer = new WaveFileReader(Path.Combine(dir, "nlayer.wav")))
            {
                Assert.InRange(acm.TotalTime.TotalSeconds, 1.0, 1.1);
                // Both decoders must give the same number of bytes. Only channel 0 is compared,
                // and Data.Mp3 makes mono files, so that is the whole signal.
                Assert.Equal(acm.Length, nlayer.Length);
                double signal = 0, difference = 0;
                // The loop ends when the ACM reader returns null at its end. Since the lengths are
                // equal, the NLayer reader runs out at the same frame.
                for (float[] a, b; (a = acm.ReadNextSampleFrame()) != null;)
                {
                    b = nlayer.ReadNextSampleFrame();
                    signal += a[0] * a[0];
                    difference += (a[0] - b[0]) * (a[0] - b[0]);
                }
                // signal is the energy of the ACM output, about 24000 × 0.3² / 2 ≈ 1080 for 1 s of
                // the tone. The squared difference must stay below a ten-thousandth of it, that is
                // at least 40 dB under the signal.
                Assert.True(signal > 100 && difference < signal / 10000, "NLayer differs from ACM: " + difference + " against " + signal);
            }
        }
    }
}

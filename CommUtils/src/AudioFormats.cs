/*
 * Names speech-synthesis output formats as static string properties. Each value is a hyphenated
 * token such as "riff-24khz-16bit-mono-pcm", spelling out container or encoding, sample rate, bit
 * depth or bitrate, channel count and codec. Every member is static and has a public setter, so no
 * instance is needed, and an assignment changes the value for all code in the process. For 16-bit
 * mono PCM, the data rate follows from the token as rate × 2 bytes. 8 kHz gives 16,000 bytes per
 * second, 16 kHz 32,000, 22,050 Hz 44,100, 24 kHz 48,000, 44.1 kHz 88,200 and 48 kHz 96,000.
 */
namespace CommUtils
{
    /*azure语音命名空间 Microsoft.CognitiveServices.Speech.Audio*/
    /// <summary>
    /// 格式参考
    /// https://docs.microsoft.com/zh-cn/azure/cognitive-services/speech-service/rest-text-to-speech
    /// </summary>
    public class AudioFormats
    {
        /// <summary>
        /// The constructor does nothing and is never required, because every member is static.
        /// Creating an instance gives no separate copy of the values. For 8-bit alaw and mulaw at 8
        /// kHz, each sample is one byte, so one second of mono audio is 8,000 bytes. That is half
        /// of "raw-8khz-16bit-mono-pcm" at the same rate. The raw and riff tokens share rate and
        /// encoding and differ only in the first word of the value.
        /// </summary>
        public AudioFormats()
        {

        }

        /// <summary>
        /// This is the only member without a doc comment, and its value is the shortest token. For
        /// the compressed formats, the kbitrate or kbps figure in the value gives the data rate in
        /// kilobits per second, regardless of sample rate. "audio-16khz-32kbitrate-mono-mp3" is
        /// 32,000 bits, or 4,000 bytes, per second. "audio-48khz-192kbitrate-mono-mp3" is 24,000
        /// bytes per second. The opus tokens that give no bitrate leave it unstated. Callers pass
        /// these strings wherever a format name is expected, so a changed value changes what is
        /// requested.
        /// </summary>
        public static string amr_wb_16000hz { get; set; } = "amr-wb-16000hz";

        /// <summary>
        /// ogg-16khz-16bit-mono-opus 格式
        /// 文件格式：ogg
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string audio_16khz_16bit_32kbps_mono_opus { get; set; } = "audio-16khz-16bit-32kbps-mono-opus";

        /// <summary>
        /// 文件格式：mp3
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string audio_16khz_32kbitrate_mono_mp3 { get; set; } = "audio-16khz-32kbitrate-mono-mp3";
        /// <summary>
        /// 文件格式：mp3
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string audio_16khz_64kbitrate_mono_mp3 { get; set; } = "audio-16khz-64kbitrate-mono-mp3";
        /// <summary>
        /// 文件格式：mp3
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string audio_16khz_128kbitrate_mono_mp3 { get; set; } = "audio-16khz-128kbitrate-mono-mp3";
        /// <summary>
        /// 文件格式：ogg
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string audio_24khz_16bit_24kbps_mono_opus { get; set; } = "audio-24khz-16bit-24kbps-mono-opus";
        /// <summary>
        /// 文件格式：ogg
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string audio_24khz_16bit_48kbps_mono_opus { get; set; } = "audio-24khz-16bit-48kbps-mono-opus";
        /// <summary>
        /// 文件格式：mp3
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string audio_24khz_48kbitrate_mono_mp3 { get; set; } = "audio-24khz-48kbitrate-mono-mp3";

        /// <summary>
        /// 文件格式：mp3
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string audio_24khz_96kbitrate_mono_mp3 { get; set; } = "audio-24khz-96kbitrate-mono-mp3";

        /// <summary>
        /// 文件格式：mp3
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string audio_24khz_160kbitrate_mono_mp3 { get; set; } = "audio-24khz-160kbitrate-mono-mp3";

        /// <summary>
        /// 文件格式：mp3
        /// 速率：48k
        /// 说话人数：单人
        /// </summary>
        public static string audio_48khz_96kbitrate_mono_mp3 { get; set; } = "audio-48khz-96kbitrate-mono-mp3";


        /// <summary>
        /// 文件格式：mp3
        /// 速率：48k
        /// 说话人数：单人
        /// </summary>
        public static string audio_48khz_192kbitrate_mono_mp3 { get; set; } = "audio-48khz-192kbitrate-mono-mp3";
        /// <summary>
        /// 文件格式：ogg
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string ogg_16khz_16bit_mono_opus { get; set; } = "ogg-16khz-16bit-mono-opus";


        /// <summary>
        /// ogg-24khz-16bit-mono-opus 格式
        /// 文件格式：ogg
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string ogg_24khz_16bit_mono_opus { get; set; } = "ogg-24khz-16bit-mono-opus";


        /// <summary>
        /// ogg-48khz-16bit-mono-opus 格式
        /// 文件格式：ogg
        /// 速率：48k
        /// 说话人数：单人
        /// </summary>
        public static string ogg_48khz_16bit_mono_opus { get; set; } = "ogg-48khz-16bit-mono-opus";

        /// <summary>
        /// raw-8khz-8bit-mono-alaw 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string raw_8khz_8bit_mono_alaw { get; set; } = "raw-8khz-8bit-mono-alaw";


        /// <summary>
        /// raw-8khz-8bit-mono-mulaw 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string raw_8khz_8bit_mono_mulaw { get; set; } = "raw-8khz-8bit-mono-mulaw";

        /// <summary>
        /// raw-8khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string raw_8khz_16bit_mono_pcm { get; set; } = "raw-8khz-16bit-mono-pcm";

        /// <summary>
        /// raw-16khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string raw_16khz_16bit_mono_pcm { get; set; } = "raw-16khz-16bit-mono-pcm";
        /// <summary>
        /// raw-16khz-16bit-mono-truesilk 格式
        /// 文件格式：wav
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string raw_16khz_16bit_mono_truesilk { get; set; } = "raw-16khz-16bit-mono-truesilk";

        /// <summary>
        /// 文件格式：wav
        /// 速率：22.05khz
        /// 说话人数：单人
        /// </summary>
        public static string raw_22050hz_16bit_mono_pcm { get; set; } = "raw-22050hz-16bit-mono-pcm";

        /// <summary>
        /// raw-24khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string raw_24khz_16bit_mono_pcm { get; set; } = "raw-24khz-16bit-mono-pcm";

        /// <summary>
        /// raw-24khz-16bit-mono-truesilk 格式
        /// 文件格式：wav
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string raw_24khz_16bit_mono_truesilk { get; set; } = "raw-24khz-16bit-mono-truesilk";

        /// <summary>
        /// 文件格式：wav
        /// 速率：44.1khz
        /// 说话人数：单人
        /// </summary>
        public static string raw_44100hz_16bit_mono_pcm { get; set; } = "raw-44100hz-16bit-mono-pcm";

        /// <summary>
        /// webm-16khz-16bit-mono-opus 格式
        /// 文件格式：webm
        /// 速率：16k
        /// 说话人数：单人
        /// </summary>
        public static string raw_48k_16khz_16bit_mono_opus { get; set; } = "webm-16khz-16bit-mono-opus";

        /// <summary>
        /// webm-24khz-16bit-24kbps-mono-opus 格式
        /// 文件格式：webm
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string webm_24khz_16bit_24kbps_mono_opus { get; set; } = "webm-24khz-16bit-24kbps-mono-opus";


        /// <summary>
        /// webm-24khz-16bit-mono-opus 格式
        /// 文件格式：webm
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string webm_24khz_16bit_mono_opus { get; set; } = "webm-24khz-16bit-mono-opus";

        /// <summary>
        /// riff-8khz-8bit-mono-alaw 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string riff_8khz_8bit_mono_alaw { get; set; } = "riff-8khz-8bit-mono-alaw";

        /// <summary>
        /// riff-8khz-8bit-mono-mulaw 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string riff_8khz_8bit_mono_mulaw { get; set; } = "riff-8khz-8bit-mono-mulaw";

        /// <summary>
        /// riff-8khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：8k
        /// 说话人数：单人
        /// </summary>
        public static string riff_8khz_16bit_mono_pcm { get; set; } = "riff-8khz-16bit-mono-pcm";

        /// <summary>
        /// riff-22050hz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：22.05khz
        /// 说话人数：单人
        /// </summary>
        public static string riff_22050hz_16bit_mono_pcm { get; set; } = "riff-22050hz-16bit-mono-pcm";

        /// <summary>
        /// riff-24khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：24k
        /// 说话人数：单人
        /// </summary>
        public static string riff_24khz_16bit_mono_pcm { get; set; } = "riff-24khz-16bit-mono-pcm";

        /// <summary>
        /// riff-44100hz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：44.1khz
        /// 说话人数：单人
        /// </summary>
        public static string riff_44100hz_16bit_mono_pcm { get; set; } = "riff-44100hz-16bit-mono-pcm";

        /// <summary>
        /// riff-48khz-16bit-mono-pcm 格式
        /// 文件格式：wav
        /// 速率：48khz
        /// 说话人数：单人
        /// </summary>
        public static string riff_48khz_16bit_mono_pcm { get; set; } = "riff-48khz-16bit-mono-pcm";
    }
}

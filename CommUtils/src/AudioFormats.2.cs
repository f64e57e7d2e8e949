/*
 * Holds a fixed set of audio output format names as static string properties, each set to a
 * hyphenated text. The text gives the container or encoding, the sample rate, the bit depth or bit
 * rate, the channel layout and the codec. Callers read a property to get the format name as a
 * plain string instead of typing the literal. Static initializers assign all values before the
 * type's first use. Every property has a public setter, so an assignment anywhere changes the
 * value that all later readers in the process see. Nothing here checks that a string names a real
 * format.
 */
namespace CommUtils
{
    /// <summary>
    /// Every member that holds a value is static, so callers read the names through the type, as in
    /// AudioFormats.raw_16khz_16bit_mono_pcm, and never need an instance. For most properties the
    /// name is the stored string with hyphens turned into underscores, because C# identifiers
    /// cannot contain hyphens. For example, riff_24khz_16bit_mono_pcm reads
    /// "riff-24khz-16bit-mono-pcm". Since the values are set, not computed, a changed property
    /// keeps its new text until reassigned, and nothing restores the initial value.
    /// </summary>
    public class AudioFormats
    {
        /// <summary>
        /// The public empty constructor only lets the type be instantiated. An instance carries no
        /// state of its own, and every read goes to the shared static values.
        /// </summary>
        public AudioFormats() { }
        //
        // 摘要:
        //     amr-wb-16000hz
        public static string amr_wb_16000hz { get; set; } = "amr-wb-16000hz";
        //
        // 摘要:
        //     audio-16khz-16bit-32kbps-mono-opus
        public static string audio_16khz_16bit_32kbps_mono_opus { get; set; } = "audio-16khz-16bit-32kbps-mono-opus";
        //
        // 摘要:
        //     audio-16khz-32kbitrate-mono-mp3
        public static string audio_16khz_32kbitrate_mono_mp3 { get; set; } = "audio-16khz-32kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-16khz-64kbitrate-mono-mp3
        public static string audio_16khz_64kbitrate_mono_mp3 { get; set; } = "audio-16khz-64kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-16khz-128kbitrate-mono-mp3
        public static string audio_16khz_128kbitrate_mono_mp3 { get; set; } = "audio-16khz-128kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-24khz-16bit-24kbps-mono-opus
        public static string audio_24khz_16bit_24kbps_mono_opus { get; set; } = "audio-24khz-16bit-24kbps-mono-opus";
        //
        // 摘要:
        //     audio-24khz-16bit-48kbps-mono-opus
        public static string audio_24khz_16bit_48kbps_mono_opus { get; set; } = "audio-24khz-16bit-48kbps-mono-opus";
        //
        // 摘要:
        //     audio-24khz-48kbitrate-mono-mp3
        public static string audio_24khz_48kbitrate_mono_mp3 { get; set; } = "audio-24khz-48kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-24khz-96kbitrate-mono-mp3
        public static string audio_24khz_96kbitrate_mono_mp3 { get; set; } = "audio-24khz-96kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-24khz-160kbitrate-mono-mp3
        public static string audio_24khz_160kbitrate_mono_mp3 { get; set; } = "audio-24khz-160kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-48khz-96kbitrate-mono-mp3
        public static string audio_48khz_96kbitrate_mono_mp3 { get; set; } = "audio-48khz-96kbitrate-mono-mp3";
        //
        // 摘要:
        //     audio-48khz-192kbitrate-mono-mp3
        public static string audio_48khz_192kbitrate_mono_mp3 { get; set; } = "audio-48khz-192kbitrate-mono-mp3";
        //
        // 摘要:
        //     ogg-16khz-16bit-mono-opus
        public static string ogg_16khz_16bit_mono_opus { get; set; } = "ogg-16khz-16bit-mono-opus";
        //
        // 摘要:
        //     ogg-24khz-16bit-mono-opus
        public static string ogg_24khz_16bit_mono_opus { get; set; } = "ogg-24khz-16bit-mono-opus";
        //
        // 摘要:
        //     ogg-48khz-16bit-mono-opus
        public static string ogg_48khz_16bit_mono_opus { get; set; } = "ogg-48khz-16bit-mono-opus";
        //
        // 摘要:
        //     raw-8khz-8bit-mono-alaw
        public static string raw_8khz_8bit_mono_alaw { get; set; } = "raw-8khz-8bit-mono-alaw";
        //
        // 摘要:
        //     raw-8khz-8bit-mono-mulaw
        public static string raw_8khz_8bit_mono_mulaw { get; set; } = "raw-8khz-8bit-mono-mulaw";
        //
        // 摘要:
        //     raw-8khz-16bit-mono-pcm
        public static string raw_8khz_16bit_mono_pcm { get; set; } = "raw-8khz-16bit-mono-pcm";
        //
        // 摘要:
        //     raw-16khz-16bit-mono-pcm
        public static string raw_16khz_16bit_mono_pcm { get; set; } = "raw-16khz-16bit-mono-pcm";
        //
        // 摘要:
        //     raw-16khz-16bit-mono-truesilk
        public static string raw_16khz_16bit_mono_truesilk { get; set; } = "raw-16khz-16bit-mono-truesilk";
        //
        // 摘要:
        //     raw-22050hz-16bit-mono-pcm
        public static string raw_22050hz_16bit_mono_pcm { get; set; } = "raw-22050hz-16bit-mono-pcm";
        //
        // 摘要:
        //     raw-24khz-16bit-mono-pcm
        public static string raw_24khz_16bit_mono_pcm { get; set; } = "raw-24khz-16bit-mono-pcm";
        //
        // 摘要:
        //     raw-24khz-16bit-mono-truesilk
        public static string raw_24khz_16bit_mono_truesilk { get; set; } = "raw-24khz-16bit-mono-truesilk";
        //
        // 摘要:
        //     raw-44100hz-16bit-mono-pcm
        public static string raw_44100hz_16bit_mono_pcm { get; set; } = "raw-44100hz-16bit-mono-pcm";
        //
        // 摘要:
        //     webm-16khz-16bit-mono-opus
        public static string raw_48k_16khz_16bit_mono_opus { get; set; } = "webm-16khz-16bit-mono-opus";
        //
        // 摘要:
        //     webm-24khz-16bit-24kbps-mono-opus
        public static string webm_24khz_16bit_24kbps_mono_opus { get; set; } = "webm-24khz-16bit-24kbps-mono-opus";
        //
        // 摘要:
        //     webm-24khz-16bit-mono-opus
        public static string webm_24khz_16bit_mono_opus { get; set; } = "webm-24khz-16bit-mono-opus";
        //
        // 摘要:
        //     riff-8khz-8bit-mono-alaw
        public static string riff_8khz_8bit_mono_alaw { get; set; } = "riff-8khz-8bit-mono-alaw";
        //
        // 摘要:
        //     riff-8khz-8bit-mono-mulaw
        public static string riff_8khz_8bit_mono_mulaw { get; set; } = "riff-8khz-8bit-mono-mulaw";
        //
        // 摘要:
        //     riff-8khz-16bit-mono-pcm
        public static string riff_8khz_16bit_mono_pcm { get; set; } = "riff-8khz-16bit-mono-pcm";
        //
        // 摘要:
        //     riff-22050hz-16bit-mono-pcm
        public static string riff_22050hz_16bit_mono_pcm { get; set; } = "riff-22050hz-16bit-mono-pcm";
        //
        // 摘要:
        //     riff-24khz-16bit-mono-pcm
        public static string riff_24khz_16bit_mono_pcm { get; set; } = "riff-24khz-16bit-mono-pcm";
        //
        // 摘要:
        //     riff-44100hz-16bit-mono-pcm
        public static string riff_44100hz_16bit_mono_pcm { get; set; } = "riff-44100hz-16bit-mono-pcm";
        //
        // 摘要:
        //     riff-48khz-16bit-mono-pcm
        public static string riff_48khz_16bit_mono_pcm { get; set; } = "riff-48khz-16bit-mono-pcm";
    }
}

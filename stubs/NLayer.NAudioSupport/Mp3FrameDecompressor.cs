/*
 * Stand-in for NLayer.NAudioSupport, which no registry serves: an NAudio IMp3FrameDecompressor
 * that decodes each MP3 frame with the served NLayer package and hands out 16-bit PCM.
 */
using System;
using NAudio.Wave;

namespace NLayer.NAudioSupport
{
    public class Mp3FrameDecompressor : IMp3FrameDecompressor
    {
        private readonly MpegFrameDecoder decoder = new MpegFrameDecoder();
        private readonly float[] samples = new float[1152 * 2];

        public Mp3FrameDecompressor(WaveFormat waveFormat)
        {
            OutputFormat = new WaveFormat(waveFormat.SampleRate, 16, waveFormat.Channels);
        }

        public WaveFormat OutputFormat { get; private set; }

        /// <summary>
        /// Unlike NLayer.NAudioSupport, whose decompressor outputs 32-bit IEEE float samples, each
        /// sample here is clamped to -1..1, scaled (0.5 gives 16383) and written as two
        /// little-endian bytes.
        /// </summary>
        public int DecompressFrame(Mp3Frame frame, byte[] dest, int destOffset)
        {
            int count = decoder.DecodeFrame(new FrameBits(frame), samples, 0);
            for (int i = 0; i < count; i++)
            {
                short value = (short)(Math.Max(-1f, Math.Min(1f, samples[i])) * short.MaxValue);
                dest[destOffset + i * 2] = (byte)value;
                dest[destOffset + i * 2 + 1] = (byte)(value >> 8);
            }
            return count * 2;
        }

        public void Reset()
        {
            decoder.Reset();
        }

        public void Dispose()
        {
        }

        /// <summary>An NAudio frame seen as NLayer's frame: header fields and a bit reader over the data after the header.</summary>
        private class FrameBits : IMpegFrame
        {
            private readonly Mp3Frame frame;
            private readonly byte[] raw;
            private int bitPosition;

            public FrameBits(Mp3Frame frame)
            {
                this.frame = frame;
                raw = frame.RawData;
                Reset();
            }

            public int SampleRate { get { return frame.SampleRate; } }
            public int SampleRateIndex { get { return (raw[2] >> 2) & 3; } }
            public int FrameLength { get { return frame.FrameLength; } }
            public int BitRate { get { return frame.BitRate; } }
            public MpegVersion Version
            {
                get
                {
                    switch ((raw[1] >> 3) & 3)
                    {
                        case 3: return MpegVersion.Version1;
                        case 2: return MpegVersion.Version2;
                        case 0: return MpegVersion.Version25;
                        default: return MpegVersion.Unknown;
                    }
                }
            }
            public MpegLayer Layer { get { int bits = (raw[1] >> 1) & 3; return bits == 0 ? MpegLayer.Unknown : (MpegLayer)(4 - bits); } }
            public MpegChannelMode ChannelMode { get { return (MpegChannelMode)(raw[3] >> 6); } }
            public int ChannelModeExtension { get { return (raw[3] >> 4) & 3; } }
            public int SampleCount { get { return frame.SampleCount; } }
            public int BitRateIndex { get { return raw[2] >> 4; } }
            public bool IsCopyrighted { get { return (raw[3] & 8) != 0; } }
            public bool HasCrc { get { return (raw[1] & 1) == 0; } }
            public bool IsCorrupted { get { return false; } }

            public void Reset()
            {
                bitPosition = (HasCrc ? 6 : 4) * 8;
            }

            public int ReadBits(int bitCount)
            {
                int value = 0;
                for (int i = 0; i < bitCount; i++, bitPosition++)
                {
                    int index = bitPosition >> 3;
                    int bit = index < raw.Length ? (raw[index] >> (7 - (bitPosition & 7))) & 1 : 0;
                    value = (value << 1) | bit;
                }
                return value;
            }
        }
    }
}

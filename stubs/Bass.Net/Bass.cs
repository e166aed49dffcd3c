// Stand-in for the BASS audio library's .NET wrapper (Un4seen.Bass): decode streams of WAV files,
// read through NAudio as 32-bit float samples. Lengths and positions are in bytes of those samples
// (frames x channels x 4). An unknown handle, such as 0 for a file that could not be opened, reads
// as length 0 and fails every other call.
using System;
using System.Collections.Generic;
using NAudio.Wave;

namespace Un4seen.Bass
{
    [Flags]
    public enum BASSFlag
    {
        BASS_DEFAULT = 0,
        BASS_SAMPLE_FLOAT = 1,
        BASS_STREAM_PRESCAN = 2,
        BASS_STREAM_DECODE = 4
    }

    public enum BASSMode
    {
        BASS_POS_BYTES = 0
    }

    public static class Bass
    {
        private class Channel
        {
            public WaveFileReader Reader;
            public ISampleProvider Samples;
            public int Channels;
            public int Rate;
            public long Frames;
            public long Frame;

            public long BytesPerFrame
            {
                get { return Channels * 4L; }
            }
        }

        private static readonly Dictionary<int, Channel> Channels = new Dictionary<int, Channel>();
        private static int _lastHandle;

        /// <summary>Opens a WAV file as a float decode stream; 0 when it cannot be read.</summary>
        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            try
            {
                var reader = new WaveFileReader(file);
                var channel = new Channel
                {
                    Reader = reader,
                    Samples = reader.ToSampleProvider(),
                    Channels = reader.WaveFormat.Channels,
                    Rate = reader.WaveFormat.SampleRate,
                    Frames = reader.Length / reader.WaveFormat.BlockAlign
                };
                lock (Channels)
                {
                    Channels.Add(++_lastHandle, channel);
                    return _lastHandle;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool BASS_StreamFree(int handle)
        {
            Channel channel;
            lock (Channels)
            {
                if (!Channels.TryGetValue(handle, out channel)) return false;
                Channels.Remove(handle);
            }
            channel.Reader.Dispose();
            return true;
        }

        public static long BASS_ChannelGetLength(int handle, BASSMode mode)
        {
            var channel = Find(handle);
            return channel == null ? 0 : channel.Frames * channel.BytesPerFrame;
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, double seconds)
        {
            var channel = Find(handle);
            return channel == null ? 0 : (long)(seconds * channel.Rate) * channel.BytesPerFrame;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long position)
        {
            var channel = Find(handle);
            return channel == null ? 0 : (double)(position / channel.BytesPerFrame) / channel.Rate;
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            var channel = Find(handle);
            return channel == null ? 0 : channel.Frame * channel.BytesPerFrame;
        }

        /// <summary>Seeks to the frame holding the given byte position.</summary>
        public static bool BASS_ChannelSetPosition(int handle, long position)
        {
            var channel = Find(handle);
            if (channel == null || position < 0) return false;
            channel.Frame = Math.Min(position / channel.BytesPerFrame, channel.Frames);
            channel.Reader.Position = channel.Frame * channel.Reader.WaveFormat.BlockAlign;
            return true;
        }

        /// <summary>
        /// Reads the next 20 ms from the position on and gives each channel's peak (0..1); entries
        /// beyond the stream's channels are 0. False when nothing is left to read.
        /// </summary>
        public static bool BASS_ChannelGetLevel(int handle, float[] level)
        {
            Array.Clear(level, 0, level.Length);
            var channel = Find(handle);
            if (channel == null) return false;
            var buffer = new float[(int)(0.02 * channel.Rate) * channel.Channels];
            int read = channel.Samples.Read(buffer, 0, buffer.Length);
            read -= read % channel.Channels;
            for (int i = 0; i < read; i++)
            {
                int c = i % channel.Channels;
                if (c < level.Length) level[c] = Math.Min(1f, Math.Max(level[c], Math.Abs(buffer[i])));
            }
            channel.Frame += read / channel.Channels;
            return read > 0;
        }

        private static Channel Find(int handle)
        {
            lock (Channels)
            {
                Channel channel;
                return Channels.TryGetValue(handle, out channel) ? channel : null;
            }
        }
    }
}

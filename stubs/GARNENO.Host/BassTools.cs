// Stand-in for the host program's audio tools (GARNENO.BassTools): the BASS playback engine, a
// device that plays a file by advancing its position over the file's length (WAV files, whose
// length NAudio reads), and the host's prelisten volume.
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;
using Un4seen.Bass;

namespace GARNENO.BassTools
{
    public class BassEngine
    {
        public enum StopReasons
        {
            EndOfFile,
            Software,
            ExternalError,
            DeviceStopped
        }

        public delegate void PositionChangedDelegate(double position, object userData);
        public delegate void PlaybackStoppedDelegate(object userData, StopReasons reason);

        private const int TickMilliseconds = 100;
        private readonly object _lock = new object();
        private Timer _timer;
        private string _file;
        private object _userData;
        private double _length;
        private double _position;

        /// <summary>The flag chooses the host's output device; the stand-in has no output.</summary>
        public BassEngine(bool prelisten)
        {
        }

        public event PositionChangedDelegate PositionChanged;
        public event PlaybackStoppedDelegate PlaybackStopped;

        public bool IsPlaying
        {
            get { return _timer != null; }
        }

        /// <summary>The play position in seconds.</summary>
        public double ChannelPosition
        {
            get { return _position; }
            set { lock (_lock) _position = Math.Max(0, Math.Min(value, _length)); }
        }

        /// <summary>Opens a WAV file; false when it is missing or no WAV.</summary>
        public bool OpenFile(string file, object userData)
        {
            Stop(StopReasons.Software);
            var length = ReadWavLength(file);
            if (length <= 0) return false;
            lock (_lock)
            {
                _file = file;
                _userData = userData;
                _length = length;
                _position = 0;
            }
            return true;
        }

        public void Play()
        {
            lock (_lock)
            {
                if (_file != null && _timer == null) _timer = new Timer(OnTick, null, TickMilliseconds, TickMilliseconds);
            }
        }

        public void Stop(StopReasons reason)
        {
            lock (_lock)
            {
                if (_timer == null) return;
                _timer.Dispose();
                _timer = null;
            }
            if (PlaybackStopped != null) PlaybackStopped(_userData, reason);
        }

        public void CloseAndDeleteFile()
        {
            Stop(StopReasons.Software);
            lock (_lock)
            {
                if (_file != null && File.Exists(_file)) File.Delete(_file);
                _file = null;
                _length = _position = 0;
            }
        }

        /// <summary>The stand-in has no sound output: attributes such as the volume are accepted only.</summary>
        public void SetAttribute(BASSAttribute attribute, float value)
        {
        }

        private void OnTick(object state)
        {
            double position;
            bool ended;
            lock (_lock)
            {
                if (_timer == null) return;
                _position = Math.Min(_position + TickMilliseconds / 1000d, _length);
                position = _position;
                ended = _position >= _length;
            }
            if (PositionChanged != null) PositionChanged(position, _userData);
            if (ended) Stop(StopReasons.EndOfFile);
        }

        /// <summary>The length in seconds of a WAV file, or 0.</summary>
        private static double ReadWavLength(string file)
        {
            try
            {
                using (var reader = new WaveFileReader(file))
                {
                    return reader.TotalTime.TotalSeconds;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    /// <summary>A control whose prelisten volume the plug-ins follow.</summary>
    public interface ISupportPreviewVolume
    {
        float PrelistenVolume { get; }
        event EventHandler PrelistenVolumeChanged;
    }

    /// <summary>The host's prelisten volume (0..1).</summary>
    public class PreviewVolumeControl : ISupportPreviewVolume
    {
        private float _prelistenVolume = 1f;

        public float PrelistenVolume
        {
            get { return _prelistenVolume; }
            set
            {
                _prelistenVolume = value;
                if (PrelistenVolumeChanged != null) PrelistenVolumeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler PrelistenVolumeChanged;
    }
}

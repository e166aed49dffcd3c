// Stand-in for the host program's song data and stream (GARNENO.RadioStreaming). Songs, playlists
// and the song database are read from plain text: one song a line, its fields separated by tabs
// (path, artist, title, genre, category, duration in seconds, cue in, cue out); a relative path is
// taken from the list's folder. The stream is a device: it plays by advancing a position.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GARNENO.RadioStreaming
{
    [Serializable]
    public class Song : INotifyPropertyChanged
    {
        private double _cueIn;
        private double _cueOut;

        public string FullPath { get; set; }
        public string Artist { get; set; }
        public string Title { get; set; }
        public string Genre { get; set; }
        public string Category { get; set; }
        public double DurationSeconds { get; set; }

        public double CueIn
        {
            get { return _cueIn; }
            set { _cueIn = value; NotifyPropertyChanged("CueIn"); }
        }

        public double CueOut
        {
            get { return _cueOut; }
            set { _cueOut = value; NotifyPropertyChanged("CueOut"); }
        }

        public string LongTitel
        {
            get { return Artist + " - " + Title; }
        }

        public static Song Parse(string line, string folder)
        {
            var f = line.Split('\t');
            if (f.Length < 6) return null;
            var song = new Song
            {
                FullPath = Path.Combine(folder ?? "", f[0]),
                Artist = f[1],
                Title = f[2],
                Genre = f[3],
                Category = f[4],
                DurationSeconds = double.Parse(f[5], CultureInfo.InvariantCulture)
            };
            if (f.Length > 7)
            {
                song.CueIn = double.Parse(f[6], CultureInfo.InvariantCulture);
                song.CueOut = double.Parse(f[7], CultureInfo.InvariantCulture);
            }
            return song;
        }

        public static List<Song> ReadAll(string file)
        {
            if (!File.Exists(file)) return new List<Song>();
            var folder = Path.GetDirectoryName(Path.GetFullPath(file));
            return File.ReadAllLines(file).Select(l => Parse(l, folder)).Where(s => s != null).ToList();
        }

        public override string ToString()
        {
            return LongTitel;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    /// <summary>
    /// The song's cover, kept outside Song so that songs serialize where WPF is missing.
    /// </summary>
    public static class SongCover
    {
        extension(Song song)
        {
            /// <summary>The picture beside the song file with the same name and .jpg or .png, or null.</summary>
            public ImageSource CoverImage
            {
                get
                {
                    if (string.IsNullOrEmpty(song.FullPath)) return null;
                    var cover = new[] { ".jpg", ".png" }.Select(e => Path.ChangeExtension(song.FullPath, e)).FirstOrDefault(File.Exists);
                    return cover == null ? null : new BitmapImage(new Uri(Path.GetFullPath(cover)));
                }
            }
        }
    }

    /// <summary>Tells whether an artist is taken already.</summary>
    public interface IContainsArtist
    {
        bool ContainsArtist(Song song);
    }

    [Serializable]
    public class PlayList : Collection<Song>
    {
        public PlayList()
        {
            PositionCounter = -1;
            CreationTime = LastModificationTime = DateTime.Now;
        }

        /// <summary>The length in seconds.</summary>
        public double Duration
        {
            get { return this.Sum(s => s.DurationSeconds); }
        }

        public DateTime CreationTime { get; set; }
        public DateTime LastModificationTime { get; set; }

        /// <summary>The songs, one "artist - title" a line.</summary>
        public string Songlist
        {
            get { return string.Join(Environment.NewLine, this.Select(s => s.LongTitel)); }
        }

        /// <summary>The index of the current song; -1 before the first.</summary>
        public int PositionCounter { get; private set; }

        public void Reset()
        {
            PositionCounter = -1;
        }

        public Song GetNextItem()
        {
            if (PositionCounter + 1 >= Count) return null;
            return this[++PositionCounter];
        }

        public Song GetPreviousItem()
        {
            if (Count == 0) return null;
            PositionCounter = Math.Max(0, PositionCounter - 1);
            return this[PositionCounter];
        }

        /// <summary>Reads a playlist file; a missing file gives an empty list.</summary>
        public static PlayList StaticLoad(string path)
        {
            var list = new PlayList();
            foreach (var song in Song.ReadAll(path)) list.Add(song);
            if (File.Exists(path))
            {
                list.CreationTime = File.GetCreationTime(path);
                list.LastModificationTime = File.GetLastWriteTime(path);
            }
            return list;
        }
    }

    /// <summary>The songs of the database folder, read from its songs.txt.</summary>
    public class SongDatabase
    {
        public delegate SongDatabase GetSongdatabaseDelegate();

        public const string SongFileName = "songs.txt";

        public SongDatabase(string folder)
        {
            Folder = folder;
            Songs = new ObservableCollection<Song>(Song.ReadAll(Path.Combine(folder, SongFileName)));
            TheGenrePool = new Collection<string>(Songs.Select(s => s.Genre).Distinct().ToList());
            TheCategoryPool = new Collection<string>(Songs.Select(s => s.Category).Distinct().ToList());
        }

        public string Folder { get; private set; }
        public ObservableCollection<Song> Songs { get; private set; }
        public Collection<string> TheGenrePool { get; private set; }
        public Collection<string> TheCategoryPool { get; private set; }
    }

    /// <summary>The songs selected in the host's database editor.</summary>
    public class SelectedSongItemCollection : ObservableCollection<Song>
    {
    }

    /// <summary>
    /// The host's on-air stream, a device: it plays its playlist by advancing a position over each
    /// song's length.
    /// </summary>
    public class RadioStreamManager
    {
        public delegate bool IsPlayingDelegate();

        private const int TickMilliseconds = 100;
        private readonly object _lock = new object();
        private Timer _timer;

        public RadioStreamManager()
        {
            Playlist = new PlayList();
        }

        public PlayList Playlist { get; private set; }
        public Song CurrentSong { get; private set; }
        public double Position { get; private set; }

        public bool IsPlaying
        {
            get { return _timer != null; }
        }

        /// <summary>Replaces the playlist and plays it from its first song.</summary>
        public void PlayPlaylist(PlayList playlist)
        {
            lock (_lock)
            {
                Playlist = playlist;
                Playlist.Reset();
                CurrentSong = Playlist.GetNextItem();
                Position = 0;
                if (_timer == null) _timer = new Timer(OnTick, null, TickMilliseconds, TickMilliseconds);
            }
        }

        /// <summary>Appends the songs to the playlist.</summary>
        public void AddPlaylist(PlayList playlist)
        {
            lock (_lock)
            {
                foreach (var song in playlist) Playlist.Add(song);
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_timer != null) _timer.Dispose();
                _timer = null;
                CurrentSong = null;
                Position = 0;
            }
        }

        private void OnTick(object state)
        {
            lock (_lock)
            {
                if (CurrentSong == null) return;
                Position += TickMilliseconds / 1000d;
                if (Position < CurrentSong.DurationSeconds) return;
                Position = 0;
                CurrentSong = Playlist.GetNextItem();
                if (CurrentSong != null) return;
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}

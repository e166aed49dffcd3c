/*
 * A model for one playlist tile in the grid. Its constructor loads the playlist file named by the
 * FileDesc, copies the name, path, item count, duration, dates and song list into properties, and
 * picks the first song cover. The cover flow calls ChangeCover twice per step: first off the UI
 * thread to pick and freeze the next cover, then on the UI thread to raise the notification.
 * Preview playback is handed to a PlaylistPreviewer created on first use.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using IxteRix.GlobalHelper;
using GARNENO.RadioStreaming;
using IxteRix.Diagnostics;
using GARNENO.AutoPlayManager.PreviewManagement;

namespace GARNENO.AutoPlayManager.PlaylistGridItem
{
    public class PlaylistGridItemModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly FileDesc _fileDesc;
        private PlaylistPreviewer _previewer;
        private string _pathname;
        private string _name;
        private int _numItems;
        private TimeSpan _duration;
        private string _previewInfo;
        private PlayList _playlist;
        /// <summary>
        /// Index in _playlist of the cover last picked by ChangeCover; it starts at 0 whichever
        /// song supplied the first cover.
        /// </summary>
        private int _coverIndex;

        #endregion

        #region [Ctors] [Dtor]

        public PlaylistGridItemModel(FileDesc fileDesc)
        {
            _fileDesc = fileDesc;
            Initialize();
        }

        #endregion

        #region Initializing

        private void Initialize()
        {
            EventLogging.Log(string.Format("Initialize {0}", _fileDesc.Path), false);

            // Loaded synchronously, so constructing the model blocks until the file has been read.
            var playlist = _playlist = PlayList.StaticLoad(_fileDesc.Path);
            
            Name = _fileDesc.Name;
            Pathname = _fileDesc.Path;
            NumItems = playlist.Count;
            // The value is taken as seconds and truncated to whole seconds; 125.7 becomes
            // 00:02:05.
            Duration = new TimeSpan(0, 0, 0, (int)playlist.Duration);
            LastModificationTime = playlist.LastModificationTime;
            CreationTime = playlist.CreationTime;

            EventLogging.Log(string.Format("Loading cover for {0}", _fileDesc.Path), false);
            // Only the first song with a cover is used; if no song has one, CoverImage stays null.
            foreach (var song in playlist.Where(song => song.CoverImage != null))
            {
                CoverImage = song.CoverImage;
                break;
            }

            SongList = playlist.Songlist;
            
            EventLogging.Log(string.Format("Successful initialized {0}\r\n", _fileDesc.Path), false);
        }

        #endregion

        #region Methods

        public void PreviewPlaylist()
        {
            // Acts as a toggle. While a started preview is still setting up, IsPreviewActive is
            // still false, so a second call reaches Start, which then returns without effect.
            if (Previewer.IsPreviewActive)
                Previewer.Stop();
            else
                Previewer.Start();
        }

        /// <summary>
        /// One step of the cover flow. The pool-thread call (notify false) moves CoverImage to the
        /// next song of the playlist that has a cover, frozen so the UI thread may use it; the
        /// UI-thread call (notify true) announces it.
        /// </summary>
        public void ChangeCover(bool notify)
        {
            if (notify)
            {
                NotifyPropertyChanged("CoverImage");
                return;
            }

            // Tries the songs after _coverIndex and wraps around, ending on _coverIndex itself;
            // with 4 songs and _coverIndex 2 the order is 3, 0, 1, 2. An empty playlist skips the
            // loop, and a playlist without covers leaves CoverImage as it was.
            for (var i = 1; i <= _playlist.Count; i++)
            {
                var index = (_coverIndex + i) % _playlist.Count;
                var cover = _playlist[index].CoverImage;
                if (cover == null) continue;

                cover.Freeze();
                _coverIndex = index;
                CoverImage = cover;
                return;
            }
        }

        #endregion

        #region Properties

        public PlaylistPreviewer Previewer
        {
            // Created on first access from a fresh load of the file rather than from _playlist.
            get { return _previewer ?? (_previewer = new PlaylistPreviewer(PlayList.StaticLoad(_fileDesc.Path))); }
        }

        public string Pathname
        {
            get { return _pathname; }
            set { _pathname = value; NotifyPropertyChanged("Pathname"); }
        }

        /// <summary>
        /// This, CreationTime and SongList are set once in Initialize and raise no notification.
        /// </summary>
        public DateTime LastModificationTime { get; set; }
        
        public DateTime CreationTime { get; set; }
        
        public string Name
        {
            get { return _name; }
            set { _name = value; NotifyPropertyChanged("Name"); }
        }

        public int NumItems
        {
            get { return _numItems; }
            set { _numItems = value; NotifyPropertyChanged("NumItems"); }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; NotifyPropertyChanged("Duration"); }
        }

        public string PreviewInfo
        {
            get { return _previewInfo; }
            set { _previewInfo = value; NotifyPropertyChanged("PreviewInfo"); }
        }

        /// <summary>
        /// Raises no notification on set; ChangeCover(true) announces the change.
        /// </summary>
        public virtual ImageSource CoverImage { get; set; }

        public string SongList { get; set; }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}

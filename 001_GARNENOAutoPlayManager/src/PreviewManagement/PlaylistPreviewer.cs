/*
 * Plays a playlist song by song on a long-running background task, through a BassEngine that the
 * task itself creates. Callers on other threads steer playback by writing a pending request (Next,
 * Previous, Stop). The task polls that request every 50 ms while a song plays and consumes it when
 * picking the next song. Each song is played from a temporary copy, and progress is published
 * through PropertyChanged properties raised on the preview thread. Start must come before
 * GotoPrelistenPosition, since the engine exists only once DoPreview has run.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GARNENO.BassTools;
using GARNENO.RadioStreaming;
using IxteRix.GlobalHelper;
using System.ComponentModel;
using Un4seen.Bass;

namespace GARNENO.AutoPlayManager.PreviewManagement
{
    public class PlaylistPreviewer : INotifyPropertyChanged
    {
        #region Fields

        private readonly PlayList _playlist;
        private bool _isPreviewActive;
        private int _previewPosition;
        private string _previewInfo;
        private double _previewTime;
        private double _previewLength;
        private Task _previewTask;

        #endregion

        #region Properties

        public PlayList ThePlaylist { get { return _playlist; } }
        
        #endregion

        #region [Ctors] [Dtor]

        public PlaylistPreviewer(PlayList playlist)
        {
            _playlist = playlist;
            PreviewAction = PreviewActionTypes.None;
        }

        #endregion

        #region Previewing

        /// <summary>
        /// This returns at once. IsPreviewActive becomes true only after the task has created the
        /// engine and picked the first item; while a task runs, a further start does nothing.
        /// </summary>
        public void Start()
        {
            // A task that has finished, normally or by an exception, lets a new preview start.
            if (_previewTask != null && !_previewTask.IsCompleted) return;
            // Reset before the task starts, so the previous run's position is not shown.
            PreviewPosition = 0;
            _previewTask = Task.Factory.StartNew(DoPreview, TaskCreationOptions.LongRunning);
        }

        public void Stop()
        {
            // Only records the request. The task notices it within 50 ms, stops the engine and
            // ends, and its finally block clears IsPreviewActive again.
            PreviewAction = PreviewActionTypes.Stop;
            IsPreviewActive = false;
        }

        /// <summary>
        /// Kept as an int so that Interlocked.Exchange in NextItem can read and clear it in one
        /// step, because an enum field cannot be passed there.
        /// </summary>
        private int _previewAction;

        private PreviewActionTypes PreviewAction
        {
            get { return (PreviewActionTypes)_previewAction; }
            set { _previewAction = (int)value; NotifyPropertyChanged("PreviewAction"); }
        }

        public bool IsPreviewActive
        {
            get { return _isPreviewActive; }
            set { _isPreviewActive = value; NotifyPropertyChanged("IsPreviewActive"); }
        }

        #endregion

        #region Control

        public void PreviousPlaylistItem()
        {
            // The playing song is cut off at the next poll, and NextItem then steps back.
            PreviewAction = PreviewActionTypes.Previous;
        }

        public void NextPlaylistItem()
        {
            PreviewAction = PreviewActionTypes.Next;
        }

        #endregion

        #region Properties

        public int PreviewPosition
        {
            get { return _previewPosition; }
            set { _previewPosition = value; NotifyPropertyChanged("PreviewPosition"); }
        }

        public int NumSongs
        {
            get { return _playlist == null ? 0 : _playlist.Count; }
        }

        #endregion

        #region BassEngine

        private BassEngine TheBassEngine { get; set; }

        public void GotoPrelistenPosition(double position)
        {
            TheBassEngine.ChannelPosition = position;
        }

        public string PreviewInfo
        {
            get { return _previewInfo; }
            set { _previewInfo = value; NotifyPropertyChanged("PreviewInfo"); }
        }

        public double PreviewTime
        {
            get { return _previewTime; }
            set { _previewTime = value; NotifyPropertyChanged("PreviewTime"); }
        }

        public double PreviewLength
        {
            get { return _previewLength; }
            set { _previewLength = value; NotifyPropertyChanged("PreviewLength"); }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reads and clears the pending request. Previous steps back, while Next or None step
        /// forward. Stop, or no song from the list, yields null, which ends the preview. Otherwise
        /// the song is copied to a temporary file and that path is returned, so playback uses the
        /// copy.
        /// </summary>
        private string NextItem(PlayList list, out Song song)
        {
            // Exchange returns the request and leaves None in one atomic step, so a request
            // written by another thread in between is neither lost nor applied twice.
            var action = (PreviewActionTypes)Interlocked.Exchange(ref _previewAction, (int)PreviewActionTypes.None);

            song = null;
            // Stop has no case here, so it leaves song null.
            switch (action)
            {
                case PreviewActionTypes.Previous:
                    song = list.GetPreviousItem();
                    break;
                case PreviewActionTypes.Next:
                case PreviewActionTypes.None:
                    song = list.GetNextItem();
                    break;
            }
            if (song == null) return null;

            // The temporary name is given the song's extension, such as .mp3 for an .mp3 file.
            var tmp = FileHelper.CreateTempFileName(Path.GetExtension(song.FullPath));

            File.Copy(song.FullPath, tmp);

            return tmp;
        }

        #endregion

        #region Preview thread

        private enum PreviewActionTypes
        {
            None,
            Next,
            Previous,
            Stop
        }

        private void DoPreview()
        {
            Thread.CurrentThread.Name = "Playlist Preview";
            // Created before the playlist check, so GotoPrelistenPosition has an engine even when
            // no playlist was given.
            TheBassEngine = new BassEngine(true);
            if (_playlist == null) return;
            // A reset followed by the None request makes the first pick a GetNextItem call from
            // the list's reset position.
            _playlist.Reset();

            Song song;
            var file = NextItem(_playlist, out song);

            TheBassEngine.PlaybackStopped += OnBassEnginePlaybackStopped;
            TheBassEngine.PositionChanged += OnBassEnginePositionChanged;
            AutoPlayManagerPl.VolumeControl.PrelistenVolumeChanged += OnVolumeControlPrelistenVolumeChanged;
            // Drops any request written while the first song was being copied, so the first song
            // is not skipped at once.
            PreviewAction = PreviewActionTypes.None;
            IsPreviewActive = true;

            try
            {
                while (file != null)
                {
                    // Refreshed for every song from the list's own counter after the pick.
                    PreviewPosition = _playlist.PositionCounter;
                    PreviewInfo = song.LongTitel;
                    PreviewLength = song.DurationSeconds;

                    // The previewer itself is passed as user data, which
                    // OnBassEnginePlaybackStopped checks. If the file cannot be opened, the song
                    // is skipped and the next one is picked.
                    if (TheBassEngine.OpenFile(file, this))
                    {
                        // Volume is applied for each song, and later changes arrive through
                        // OnVolumeControlPrelistenVolumeChanged.
                        TheBassEngine.SetAttribute(BASSAttribute.BASS_ATTRIB_VOL, AutoPlayManagerPl.VolumeControl.PrelistenVolume);
                        TheBassEngine.Play();

                        while (TheBassEngine.IsPlaying)
                        {
                            Thread.Sleep(50);
                            // The request is left set, so NextItem after the break acts on it:
                            // Previous steps back, Next steps forward and Stop ends the loop.
                            if (PreviewAction != PreviewActionTypes.None)
                            {
                                TheBassEngine.Stop(BassEngine.StopReasons.Software);
                                TheBassEngine.CloseAndDeleteFile();
                                break;
                            }
                        }
                    }
                    // A song that ends by itself leaves the request at None, so playback moves on
                    // to the next item.
                    file = NextItem(_playlist, out song);
                }
            }
            finally
            {
                // The handlers are detached so the engine and the volume control no longer call into
                // this previewer once the loop has ended, also when a song could not be copied.
                TheBassEngine.PlaybackStopped -= OnBassEnginePlaybackStopped;
                TheBassEngine.PositionChanged -= OnBassEnginePositionChanged;
                AutoPlayManagerPl.VolumeControl.PrelistenVolumeChanged -= OnVolumeControlPrelistenVolumeChanged;

                IsPreviewActive = false;
            }
        }

        private void OnVolumeControlPrelistenVolumeChanged(object sender, EventArgs e)
        {
            TheBassEngine.SetAttribute(BASSAttribute.BASS_ATTRIB_VOL, AutoPlayManagerPl.VolumeControl.PrelistenVolume);
        }

        private void OnBassEnginePlaybackStopped(object userData, BassEngine.StopReasons reason)
        {
            // Only errors and device stops on this previewer's own channel become a Stop request;
            // the loop's own Software stop is ignored here.
            if (userData == this)
                if (reason == BassEngine.StopReasons.ExternalError || reason == BassEngine.StopReasons.DeviceStopped)
                    PreviewAction = PreviewActionTypes.Stop;
        }

        private void OnBassEnginePositionChanged(double position, object userData)
        {
            // userData is not checked here, unlike in the stopped handler.
            PreviewTime = position;
        }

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

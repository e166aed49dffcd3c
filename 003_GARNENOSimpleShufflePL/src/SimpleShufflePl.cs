/*
 * Keeps an ordered list of shuffle options, each a genre and category filter, and builds random
 * playlists from the song database by taking the options in turn. Initialize picks the song
 * database delegate and the stream out of the host's init objects, and both toolbar commands open
 * the options window and on OK shuffle, then play or queue the result. Option lists are read from
 * and written to XML files in a folder beside the database. Replacing the list empties
 * SelectedOption, which the options view fills from its grid. The database delegate is static, so
 * every instance and the static helpers use the one set by the latest Initialize.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using GARNENO.PluginManagement;
using GARNENO.RadioStreaming;
using GARNENO.SimpleShufflePL.Dialogs;
using GARNENO.SimpleShufflePL.Properties;

namespace GARNENO.SimpleShufflePL
{
    /// <summary>
    /// Plugin hosted by the main window: edits shuffle documents and shuffles playlists from them
    /// onto the host's stream.
    /// </summary>
    public class SimpleShufflePl : PlugInBase, INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Subfolder of the song database folder that DefaultFolder returns.
        /// </summary>
        private const string ShuffleFolderName = "Shuffles";

        /// <summary>
        /// One generator for every shuffle of every instance.
        /// </summary>
        private static readonly Random Randomizer = new Random();

        /// <summary>
        /// Null until Initialize runs; TheSongDatabase then returns null and CreateMatchingPool
        /// yields empty pools.
        /// </summary>
        private static SongDatabase.GetSongdatabaseDelegate _songDatabaseDelegate;

        private static CommandSet _commandSet;

        /// <summary>
        /// Set by Initialize and needed by ShowShuffleOptions to play or queue the result.
        /// </summary>
        private RadioStreamManager _theStream;

        /// <summary>
        /// Starts empty, so CanStart and ShufflePlaylist have a list before any file is read.
        /// </summary>
        private ShuffleOptionCollection _optionCollection = new ShuffleOptionCollection();

        /// <summary>
        /// Never replaced, only cleared, so the view and the model keep one shared collection.
        /// </summary>
        private readonly ObservableCollection<ShuffleOption> _selectedOption = new ObservableCollection<ShuffleOption>();

        private bool _isEditEnabled;

        #endregion Members

        #region Plugin

        public override string Name
        {
            get { return Resources.str_Shuffle; }
        }

        public override string TargetClassName()
        {
            // The host places this plug-in's UI on its class of this name.
            return "MainWindow";
        }

        public override void Initialize(ArrayList objects)
        {
            base.Initialize(objects);

            // Overwrites the static delegate, so the database of the latest instance initialized
            // serves all of them.
            _songDatabaseDelegate = FindInitObject<SongDatabase.GetSongdatabaseDelegate>();
            _theStream = FindInitObject<RadioStreamManager>();
        }

        /// <summary>
        /// Both commands open the same window; only the create flag differs.
        /// </summary>
        public override void UpdatUI(PluginManager.UiUpdateDelegate updateMethod)
        {
            updateMethod(new ToolbarParameter
            {
                ToolTip = Resources.str_CommandShuffle,
                Handler = OnExecuteShuffle,
                Icon = IxteRix.GlobalHelper.Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/shuffle.ico"),
                UiCommand = SimpleShufflePlCommands.CmdShuffle
            });
            updateMethod(new ToolbarParameter
            {
                ToolTip = Resources.str_CommandCreatePlaylist,
                Handler = OnExecuteCreatePlaylist,
                Icon = IxteRix.GlobalHelper.Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/playlist_add.ico"),
                UiCommand = SimpleShufflePlCommands.CmdCreatePlaylist
            });
        }

        private void OnExecuteShuffle(object sender, ExecutedRoutedEventArgs e)
        {
            ShowShuffleOptions(false);
        }

        private void OnExecuteCreatePlaylist(object sender, ExecutedRoutedEventArgs e)
        {
            ShowShuffleOptions(true);
        }

        /// <summary>
        /// Shows the options window; on OK a playlist is shuffled for the run time and played at
        /// once (Start) or added to the stream's playlist (Create).
        /// </summary>
        private void ShowShuffleOptions(bool create)
        {
            var window = new ShuffleOptionsWindow(this, create) { Owner = Application.Current.MainWindow };
            // ShowDialog gives a nullable bool; cancel and close both end here.
            if (window.ShowDialog() != true) return;

            // Uses the options now in OptionCollection, which the window edits through this
            // instance.
            var playlist = ShufflePlaylist(window.RunTime);
            // Null means no options, or pools that ran dry before the run time.
            if (playlist == null)
            {
                DXMessageBox.Show(Resources.str_NotEnoughItems, Resources.str_Shuffle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (create)
                _theStream.AddPlaylist(playlist);
            else
                _theStream.PlayPlaylist(playlist);
        }

        #endregion Plugin

        #region Static accessors

        public static SongDatabase TheSongDatabase
        {
            // Invoked on each read, so it follows the database the host hands out at that moment.
            get { return _songDatabaseDelegate == null ? null : _songDatabaseDelegate(); }
        }

        /// <summary>
        /// The folder of the shuffle documents beside the song database, created on first use.
        /// </summary>
        public static string DefaultFolder
        {
            get
            {
                // Needs the song database; before Initialize there is none to take the folder
                // from.
                string path = Path.Combine(TheSongDatabase.Folder, ShuffleFolderName);
                // Checked on every read, so a folder deleted meanwhile is made again.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
        }

        public static CommandSet CommandSet
        {
            get { return _commandSet ?? (_commandSet = new CommandSet()); }
        }

        /// <summary>
        /// Asks the host whether the command may run.
        /// </summary>
        public static bool CheckAccess(RoutedUICommand command)
        {
            return CommandSet.CheckAccess(command);
        }

        /// <summary>
        /// The songs whose genre and category equal the option's; an option value of None
        /// matches any. Songs whose artist is in avoid are left out.
        /// </summary>
        public static MatchingPool CreateMatchingPool(ShuffleOption option, IContainsArtist avoid)
        {
            var pool = new MatchingPool();
            if (TheSongDatabase == null) return pool;

            // Genre and category compare as exact, case-sensitive strings: an option genre of
            // "Rock" takes songs of "Rock" but not "rock", while None takes any.
            foreach (var song in TheSongDatabase.Songs.Where(song =>
                (option.Genre == Resources.str_None || option.Genre == song.Genre) &&
                (option.Category == Resources.str_None || option.Category == song.Category) &&
                (avoid == null || !avoid.ContainsArtist(song))))
            {
                pool.Add(song);
            }

            return pool;
        }

        #endregion Static accessors

        #region Option collection

        public ShuffleOptionCollection OptionCollection
        {
            get { return _optionCollection; }
            // Private: the old selection belongs to the old list, so it is emptied with every
            // replacement.
            private set
            {
                _optionCollection = value;
                SelectedOption.Clear();
                NotifyPropertyChanged("OptionCollection");
            }
        }

        public ObservableCollection<ShuffleOption> SelectedOption
        {
            get { return _selectedOption; }
        }

        public bool IsEditEnabled
        {
            get { return _isEditEnabled; }
            set { _isEditEnabled = value; NotifyPropertyChanged("IsEditEnabled"); }
        }

        public bool CanStart
        {
            get { return OptionCollection.CanStart; }
        }

        /// <summary>
        /// Reads a shuffle document; a missing or unreadable file leaves the current options.
        /// </summary>
        public bool LoadOptionCollection(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    // The setter runs only after Deserialize succeeds, so a missing file or bad
                    // XML leaves the list and the selection as they were and returns false.
                    OptionCollection = (ShuffleOptionCollection)new XmlSerializer(typeof(ShuffleOptionCollection)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SaveOptionCollection(string path)
        {
            try
            {
                // File.Create overwrites a file of that name; any exception while writing gives
                // false.
                using (var stream = File.Create(path))
                {
                    new XmlSerializer(typeof(ShuffleOptionCollection)).Serialize(stream, OptionCollection);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void NewOptionCollection()
        {
            OptionCollection = new ShuffleOptionCollection();
        }

        /// <summary>
        /// Adds an option after the selected one, or at the end.
        /// </summary>
        public void AddNewOptionCollectionItem()
        {
            // With exactly one option selected at index 2 the new one goes to index 3; with none
            // or several it is appended. A selected option not in the list gives IndexOf -1 and so
            // index 0.
            int index = SelectedOption.Count == 1 ? OptionCollection.IndexOf(SelectedOption[0]) + 1 : OptionCollection.Count;
            OptionCollection.Insert(index, new ShuffleOption());
        }

        public void DeleteItems(IList items)
        {
            // ToList takes a snapshot before removing; OfType skips entries that are not options.
            foreach (var option in items.OfType<ShuffleOption>().ToList())
            {
                OptionCollection.Remove(option);
            }
        }

        #endregion Option collection

        #region Shuffle

        /// <summary>
        /// Takes the options in turn and adds from each one's matching pool a song at random that
        /// the playlist accepts, until the playlist reaches the run time. Returns null when the
        /// pools run dry before.
        /// </summary>
        public PlayList ShufflePlaylist(TimeSpan runTime)
        {
            var result = new MatchingPool();
            // Without options null comes back even for a zero run time, which would otherwise give
            // an empty playlist.
            if (OptionCollection.Count == 0) return null;

            while (result.GetDuration() < runTime)
            {
                // The count before a round tells whether that round added anything.
                int count = result.Count;
                foreach (var option in OptionCollection)
                {
                    // The result is passed as the artists to avoid, so no two songs share an
                    // artist; the pool is rebuilt from the whole database for every pick.
                    var candidates = CreateMatchingPool(option, result).Where(song => !result.Contains(song)).ToList();
                    if (candidates.Count == 0) continue;

                    // Next(n) returns 0 to n-1, so every candidate is equally likely.
                    result.AddItem(candidates[Randomizer.Next(candidates.Count)]);
                    // The last song may pass the run time: with 9:00 gathered for a 10:00 run, a
                    // 4:00 song ends the list at 13:00.
                    if (result.GetDuration() >= runTime) break;
                }

                // A round in which no option found a candidate means no further progress; the
                // songs gathered so far are dropped.
                if (result.Count == count) return null;
            }

            var playlist = new PlayList();
            // Songs keep the order they were picked in.
            foreach (var song in result) playlist.Add(song);
            return playlist;
        }

        #endregion Shuffle

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion
    }
}

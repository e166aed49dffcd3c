/*
 * Does the host's setup: it builds the database, stream, selected-song set and volume control,
 * packs them into one init list and hands that same list to each plug-in, then places the UI each
 * plug-in reports through Place. Plug-ins are initialized and placed one after another in list
 * order. Closing unloads every plug-in and then saves the options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GARNENO.AutoPlayManager;
using GARNENO.BassTools;
using GARNENO.PluginManagement;
using GARNENO.RadioStreaming;
using GARNENO.AutoTrimPlugin;
using GARNENO.SimpleShufflePL;
using IxteRix.GlobalHelper;
using IxteRix.Options;

namespace Example
{
    /// <summary>
    /// Does the host's part: hands the init objects to the plug-ins, places what they give back
    /// and unloads them on close. The song list stands for the database editor.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly SongDatabase _database;
        private readonly RadioStreamManager _stream = new RadioStreamManager();
        /// <summary>
        /// Mirrors the grid's selection through OnSongSelectionChanged; the plug-ins hold this same
        /// instance.
        /// </summary>
        private readonly SelectedSongItemCollection _selectedSongs = new SelectedSongItemCollection();
        private readonly PreviewVolumeControl _volume = new PreviewVolumeControl();
        private readonly List<PlugInBase> _plugins;

        public MainWindow(string songDatabaseFolder)
        {
            InitializeComponent();
            _database = new SongDatabase(songDatabaseFolder);
            SongList.ItemsSource = _database.Songs;
            SongGrid.ItemsSource = _database.Songs;

            // Needs _database, so it must follow its creation above.
            var objects = CreateInitObjects();
            _plugins = CreatePlugins();
            foreach (var plugin in _plugins)
            {
                // Initialize comes before UpdatUI because placed handlers, such as the shuffle
                // commands, use what Initialize found.
                plugin.Initialize(objects);
                plugin.UpdatUI(Place);
            }
        }

        private ArrayList CreateInitObjects()
        {
            // Playlist files with this extension in a Playlists folder under the database.
            var playlists = new FilePool { Extension = ".playlist" };
            playlists.Initialize(Path.Combine(_database.Folder, "Playlists"));
            return new ArrayList
            {
                new SongDatabase.GetSongdatabaseDelegate(() => _database),
                new RadioStreamManager.IsPlayingDelegate(() => _stream.IsPlaying),
                _stream,
                _selectedSongs,
                playlists,
                new PluginObjectWrapper("Prelisten", new GenericDelegates.FloatDelegate(() => _volume.PrelistenVolume)),
                new PluginObjectWrapper("PlInfoArea", InfoArea),
                new PluginObjectWrapper("SongGrid", SongGrid),
                new PluginObjectWrapper("VolumeControl", _volume)
            };
        }

        private List<PlugInBase> CreatePlugins()
        {
            // This order decides the order of initialization and of their toolbar buttons and
            // tabs.
            return new List<PlugInBase> { new SimpleShufflePl(), new AutoPlayManagerPl(), new AutoTrimPl() };
        }

        /// <summary>Places a tab, a toolbar command with its handlers or a status icon.</summary>
        private void Place(UiParameter parameter)
        {
            // Tried as tab, toolbar command and status icon in turn; any other kind of parameter
            // is placed nowhere.
            var tab = parameter as TabbedParameter;
            if (tab != null)
            {
                Tabs.Items.Add(new TabItem { Header = tab.Header, Content = tab.Content });
                return;
            }

            var tool = parameter as ToolbarParameter;
            if (tool != null)
            {
                // Bound on the window so the command routed from the toolbar button reaches the
                // plug-in's handlers.
                CommandBindings.Add(new CommandBinding(tool.UiCommand, tool.Handler, tool.CanExecuteHandler));
                var content = new StackPanel { Orientation = Orientation.Horizontal };
                content.Children.Add(new Image { Source = tool.Icon, Width = 16, Height = 16 });
                content.Children.Add(new TextBlock { Text = tool.UiCommand.Text });
                Toolbar.Items.Add(new Button { Command = tool.UiCommand, ToolTip = tool.ToolTip, Content = content });
                return;
            }

            var status = parameter as StatusParameter;
            if (status != null)
            {
                var icon = new Image { Source = status.Icon, Width = 16, Height = 16, ToolTip = status.ToolTip };
                // The plug-in's binding drives the icon's opacity, so its state shows as how faint
                // the icon is.
                if (status.DataBinding != null) icon.SetBinding(OpacityProperty, status.DataBinding);
                StatusIcons.Items.Add(icon);
            }
        }

        /// <summary>The host's options dialog: a page for each plug-in's options.</summary>
        private void OnOptionsClick(object sender, RoutedEventArgs e)
        {
            var pages = new TabControl();
            foreach (var options in new[] { OptionManager.Instance.Getoptions<GARNENO.AutoPlayManager.Options.AutoPlayManagerOptions>(), OptionManager.Instance.Getoptions<AutoTrimOptions>() })
                pages.Items.Add(new TabItem { Header = options.GetOptionsTitle(), Content = options.GetOptionsControl() });
            new Window { Title = "Options", Owner = this, Width = 600, Height = 400, Content = pages }.ShowDialog();
            // The plug-ins hand out the same page each time: free it for the next dialog.
            foreach (TabItem page in pages.Items) page.Content = null;
        }

        private void OnSongSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Removed songs go first, then added ones, as the grid reports them.
            foreach (Song song in e.RemovedItems) _selectedSongs.Remove(song);
            foreach (Song song in e.AddedItems) _selectedSongs.Add(song);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unloading before saving lets option changes made while unloading reach the saved
            // options.
            foreach (var plugin in _plugins) plugin.Unload();
            OptionManager.Instance.Save();
            base.OnClosed(e);
        }
    }
}

/*
 * Adds an auto-play scheduling tab to the host's main window. Initialize takes the stream manager,
 * file pool, song database delegate, playing-state delegate, preview volume delegate, status
 * panel, song grid and volume control from the host's initialization list. It stores them in
 * static members, so other code reaches them through static properties without holding the plugin
 * instance. UpdatUI then builds the view over the file pool, publishes its data model as Model,
 * and registers a tab and a status icon bound to Model.IsPlaying. Initialize must run before the
 * static accessors that invoke the stored delegates.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using GARNENO.AutoPlayManager.Properties;
using GARNENO.PluginManagement;
using GARNENO.RadioStreaming;
using IxteRix.GlobalHelper;
using System.Windows;
using GARNENO.BassTools;
using GARNENO.SimpleShufflePL;
using System.Windows.Controls;
using System.Reflection;

namespace GARNENO.AutoPlayManager
{
    public class AutoPlayManagerPl : PlugInBase
    {
        private FilePool _playlistPool;

        private static SongDatabase.GetSongdatabaseDelegate _songDatabaseDelegate;
        private static RadioStreamManager _theStream;

        private static RadioStreamManager.IsPlayingDelegate _isPlayingDelegate;
        private static GenericDelegates.FloatDelegate _getPrelistenVolume;
        private static ISupportPreviewVolume _volumeControl;
        public static AutoPlayManagerModel Model { get; set; }

        public override string Name
        {
            get { return Resources.str_Name; }
        }

        public override string TargetClassName()
        {
            return "MainWindow";
        }

        /// <summary>
        /// Reloads persisted settings before anything else reads them, then creates two separate
        /// SimpleShufflePl instances and initializes each with the same object list.
        /// </summary>
        public override void Initialize(ArrayList objects)
        {
            base.Initialize(objects);
			
			Settings.Default.Reload();
			
            _theStream = FindInitObject<RadioStreamManager>();
            _playlistPool = FindInitObject<FilePool>();
            _songDatabaseDelegate = FindInitObject<SongDatabase.GetSongdatabaseDelegate>();
            _isPlayingDelegate = FindInitObject<RadioStreamManager.IsPlayingDelegate>();
            _getPrelistenVolume = FindInitObject<PluginObjectWrapper>("Prelisten").TheObject as GenericDelegates.FloatDelegate;
            EnhancedStatusControl = FindInitObject<PluginObjectWrapper>("PlInfoArea").TheObject as Grid;

            var o = FindInitObject<PluginObjectWrapper>("SongGrid");
            if (o != null) TheSongGrid = o.TheObject as GridControl;
            // A missing "SongGrid" wrapper and a wrapper whose object is not a GridControl both
            // leave TheSongGrid null, so either one aborts initialization.
            if (TheSongGrid == null) 
                throw new InvalidDataException("You must have the song grid in your initialization list!");

            o = FindInitObject<PluginObjectWrapper>("VolumeControl");

            _volumeControl = o.TheObject as ISupportPreviewVolume;

            SimpleShuffle = new SimpleShufflePl();
			SimpleShuffle.Initialize(objects);
		    SimpleShuffleWorker = new SimpleShufflePl();
		    SimpleShuffleWorker.Initialize(objects);
        }

		/// <summary>
		/// Settings are saved both before and after SimpleShuffle is unloaded, and base.Unload runs
		/// last.
		/// </summary>
		public override void Unload()
		{
			Settings.Default.Save();
			
            if (SimpleShuffle != null) SimpleShuffle.Unload();

			Settings.Default.Save();
			
			base.Unload();
		}
		
        /// <summary>
        /// Invokes the stored delegate on every read, so it returns whatever database the host
        /// supplies at that moment; Initialize must have run first.
        /// </summary>
        private static SongDatabase TheSongDatabase
        {
            get { return _songDatabaseDelegate(); }
        }

        public static float PrelistenVolume
        {
            get
            {
                // Returns 0 when the host supplied no "Prelisten" float delegate.
                if (_getPrelistenVolume == null) return 0;
                return _getPrelistenVolume();
            }
        }
        private static Panel EnhancedStatusControl { get; set; }

        public static void SetEnhancedStatusVisibility(Visibility vis)
        {
            if (EnhancedStatusControl == null) return;
            // Off the UI thread the change is queued on the control's dispatcher rather than set directly.
            if (EnhancedStatusControl.CheckAccess())
            {
                EnhancedStatusControl.Visibility = vis;
            }
            else
            {
                EnhancedStatusControl.Dispatcher.BeginInvoke(new Action(() => { EnhancedStatusControl.Visibility = vis; }));
            }
        }
        /// <summary>
        /// Removes the panel's first child, if there is one, before appending, so a later call
        /// replaces the element added earlier. Unlike SetEnhancedStatusVisibility, it does not hand
        /// the work to the UI thread.
        /// </summary>
        public static void AddEnhancedStatusChild(UIElement element)
        {
            if (EnhancedStatusControl == null) return;
            if (EnhancedStatusControl.Children.Count>0)
            {
                EnhancedStatusControl.Children.RemoveAt(0);
            }
            EnhancedStatusControl.Children.Add(element);
        }
        public static ISupportPreviewVolume VolumeControl
        {
            get { return _volumeControl; }
        }
        /// <summary>
        /// Queries the delegate on each read rather than caching the value.
        /// </summary>
        public static bool IsPlaying { get { return _isPlayingDelegate(); } }
        public static RadioStreamManager TheStreamManager
        {
            get
            {
                return _theStream;
            }
        }
        public static GridControl TheSongGrid { get; private set; }
        public static SimpleShufflePl SimpleShuffle { get; private set; }
        public static SimpleShufflePl SimpleShuffleWorker { get; private set; }
        /// <summary>
        /// Appends \Schedules to the database folder, so C:\Radio gives C:\Radio\Schedules, and
        /// creates that directory on first read if it is missing. Returns null when there is no
        /// database or when the existence check or the creation throws.
        /// </summary>
        public static string BasePath
        {
            get
            {
                if (TheSongDatabase == null) return null;
                string path = TheSongDatabase.Folder + @"\Schedules";
                try
                {
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                    return null;
                }
                return path;
            }
        }

        public static string Extension
        {
            get
            {
                return Resources.str_Extension;
            }
        }
        /// <summary>
        /// Each call builds a new view and replaces Model before the status binding is created. The
        /// one-way binding reads Model.IsPlaying through this plugin, and BoolToOpacityConverter
        /// turns that bool into the icon's opacity.
        /// </summary>
        public override void UpdatUI(PluginManager.UiUpdateDelegate updateMethod)
        {
            var img = Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/calendar_today.ico");
            var view = new AutoPlayManagerView(_playlistPool);
            Model = view.DataModel;
            updateMethod(new TabbedParameter { UniqueId = "AutoPlayManager", Header = Resources.str_Name, Icon = img, Content = view, });
            img = Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/calendar-execute.ico");
            updateMethod(new StatusParameter { ToolTip = Resources.str_AutoPlayManager, Icon = img, 
                DataBinding = new Binding {Source = this, Path = new PropertyPath("Model.IsPlaying"), Converter = new BoolToOpacityConverter(), Mode = BindingMode.OneWay}});
        }

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using GARNENO.PluginManagement;
using System.ComponentModel;
using GARNENO.RadioStreaming;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Un4seen.Bass;
using System.IO;
using System.Reflection;
using IxteRix.Options;
using System.Collections;
using GARNENO.StandardDialogs;

namespace GARNENO.AutoTrimPlugin
{
	/// <summary>
	/// Implements an automatic song edge trimming in a database editor.
	/// </summary>
	public class AutoTrimPl : PlugInBase, INotifyPropertyChanged
	{
		#region ctor, static accessors and initialization
		/// <summary>
		/// Default public constructor.
		/// </summary>
		public AutoTrimPl()
		{
		}

		/// <summary>
		/// Gets the current song database through the delegate.
		/// </summary>
		/// <value>The song database.</value>
		internal SongDatabase SongDatabase
		{
			get
			{
				return _songDatabaseDelegate();
			}
		}
		/// <summary>
		/// Initializes the plug in with the objects required. 
		/// The method is called during the loading process.
		/// </summary>
		/// <param name="objects">The objects passed to the plug in.</param>
		public override void Initialize(ArrayList objects)
		{
			base.Initialize(objects);

			// Both objects are taken from the list the host passes in at load time.
			SelectedItems = FindInitObject<SelectedSongItemCollection>();
			_songDatabaseDelegate = FindInitObject<SongDatabase.GetSongdatabaseDelegate>();
		}

		/// <summary>
		/// Gets the name of the plug in.
		/// </summary>
		/// <value>The name of the plug in.</value>
		public override string Name
		{
			get
			{
				return Properties.Resources.str_Name;
			}
		} 
		/// <summary>
		/// Returns the class name of the target class for which the plug in should be loaded.
		/// </summary>
		/// <returns></returns>
		/// <remarks>If this method returns null, the plug in is loaded in each instance of the specified class. 
		/// If the string is non empty, the plug in must be initialized with the object of the class as specified.</remarks>
		public override string TargetClassName()
		{
			return "DatabaseEditor";
		}

		#endregion

		#region private data members

		internal SelectedSongItemCollection SelectedItems;

		/// <summary>
		/// Set by the dialog's cancel callback and polled by the worker loop.
		/// </summary>
		private bool _workerCanceled = false;

		/// <summary>
		/// None means no trim is running, and OnCanExecuteTrim depends on that.
		/// </summary>
		private TrimMode _trimMode = TrimMode.None;

		private enum TrimMode
		{
			None = 0,
			Right = 1,
			Left = 2,
			Both = 3
		}

		// declare the delegate that allows to get the current songdatabase.
		private static SongDatabase.GetSongdatabaseDelegate _songDatabaseDelegate;

		private ProgressDialog _progressWnd;
		#endregion

		#region Command update methods

		/// <summary>
		/// Updates the ui with the command needed.
		/// </summary>
		/// <param name="updateMethod">The update method.</param>
		public override void UpdatUI(PluginManager.UiUpdateDelegate updateMethod)
		{
			// create the icon for the corresponding command
			System.Windows.Media.Imaging.BitmapImage icon = IxteRix.GlobalHelper.Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/sound-arrow_left.ico");
			// call the delegate method to register the command and its handler
			updateMethod(new ToolbarParameter
			{
				ToolTip = Properties.Resources.str_TrimLeft,
				Handler = new ExecutedRoutedEventHandler(OnExecuteTrimLeft),
				CanExecuteHandler = new CanExecuteRoutedEventHandler(OnCanExecuteTrim),
				Icon = icon,
				UiCommand = AutoTrimPlCommands.CmdTrimLeft
			});
			// create the icon for the corresponding command
			icon = IxteRix.GlobalHelper.Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/sound-arrow_right.ico");
			// call the delegate method to register the command and its handler
			updateMethod(new ToolbarParameter
			{
				ToolTip = Properties.Resources.str_TrimRight,
				Handler = new ExecutedRoutedEventHandler(OnExecuteTrimRight),
				CanExecuteHandler = new CanExecuteRoutedEventHandler(OnCanExecuteTrim),
				Icon = icon,
				UiCommand = AutoTrimPlCommands.CmdTrimRight
			});
			// create the icon for the corresponding command
			icon = IxteRix.GlobalHelper.Helper.LoadResourceBitmap(Assembly.GetExecutingAssembly(), @"resources/sound-find.ico");
			// call the delegate method to register the command and its handler
			updateMethod(new ToolbarParameter
			{
				ToolTip = Properties.Resources.str_TrimBoth,
				Handler = new ExecutedRoutedEventHandler(OnExecuteTrimBoth),
				CanExecuteHandler = new CanExecuteRoutedEventHandler(OnCanExecuteTrim),
				Icon = icon,
				UiCommand = AutoTrimPlCommands.CmdTrimBoth
			});

		}
		/// <summary>
		/// Updates the toolbar buttons.
		/// </summary>
		/// <param name="toolBar">The tool bar.</param>
		/// <remarks>The AutoTrim plugin is based on commands. Therefore the method may be empty.</remarks>
		public void UpdateToolbar(ToolBar toolBar)
		{

		}

		private void OnExecuteTrimLeft(object sender, ExecutedRoutedEventArgs e)
		{
			ExecuteAction(TrimMode.Left);
		}

		private void OnExecuteTrimRight(object sender, ExecutedRoutedEventArgs e)
		{
			ExecuteAction(TrimMode.Right);
		}

		private void OnExecuteTrimBoth(object sender, ExecutedRoutedEventArgs e)
		{
			ExecuteAction(TrimMode.Both);
		}

		private void OnCanExecuteTrim(object sender, CanExecuteRoutedEventArgs e)
		{
			// The command can be executed when at least 1 song is selected and no trim action is running.
			e.CanExecute = (SelectedItems != null && SelectedItems.Count > 0 && _trimMode==TrimMode.None);
			// The event is marked handled so the routed query does not continue to other handlers.
			e.Handled = true;
		}



		#endregion

		#region internal code - worker and backgroundworker

		private void ExecuteAction(TrimMode mode)
		{
			_workerCanceled = false;
			// A mode other than None disables all three commands until OnWorkerCompleted resets
			// it.
			_trimMode = mode;

			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerSupportsCancellation = true;
			worker.WorkerReportsProgress = true;
			worker.DoWork += DoTrimAction;
			worker.ProgressChanged += OnProgressChanged;
			worker.RunWorkerCompleted += OnWorkerCompleted;

			_progressWnd = new ProgressDialog(Properties.Resources.str_Trimming, 0, SelectedItems.Count, 1, CancelEventCalled);
			_progressWnd.Owner = Application.Current.MainWindow; // mein Hauptfenster wäre gleich der owner vom progress dialog.
			_progressWnd.Show();

			// The worker enumerates this snapshot, so selection changes during the run do not
			// affect it.
			List<Song> songs = SelectedItems.ToList(); // create a copy of the list. 

			worker.RunWorkerAsync(songs);
		}

		private void CancelEventCalled()
		{
			// Called from the progress dialog and read by the worker between songs.
			_workerCanceled = true;
		}

		private void DoTrimAction(object sender, DoWorkEventArgs e)
		{
			if (!(sender is BackgroundWorker))
				return;
			if (!(e.Argument is IList))
				return;

			BackgroundWorker worker = sender as BackgroundWorker;

			IList list = e.Argument as IList;

			foreach (Song song in list)
			{
				// create a copy of the song that can be used to perform the trim action on.
				Song clone = IxteRix.GlobalHelper.Helper.Clone(song);

				switch (_trimMode)
				{
					case TrimMode.Left:
					PerformAutoTrimLeft(clone);
					break;
					case TrimMode.Right:
					PerformAutoTrimRight(clone);
					break;
					case TrimMode.Both:
					PerformAutoTrimBoth(clone);
					break;
				}

				// The percent argument is unused, because the dialog advances by one per report.
				// The cues are copied back in OnProgressChanged, which runs on the thread that
				// started the worker.
				worker.ReportProgress(0, new TrimProgressEventArgs(song, clone));

				// Cancellation is checked only after a song is finished and reported, so the
				// current song is never left half done.
				if (_workerCanceled)
					break;
			}
		}

		private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			_progressWnd.IncrementProgress(1);

			if (!(e.UserState is TrimProgressEventArgs))
				return;

			TrimProgressEventArgs args = e.UserState as TrimProgressEventArgs;

			if (args == null) return;

			args.Source.CueIn = args.Processed.CueIn;
			args.Source.CueOut = args.Processed.CueOut;

			_progressWnd.ProgressTitle = string.Format("{0} - {1}", args.Source.Artist, args.Source.Title);
		}

		private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// This runs after both normal completion and cancellation, which re-enables the
			// commands and closes the dialog.
			_trimMode = TrimMode.None;
			NotifyPropertyChanged("OnCanExecuteTrim");
			_progressWnd.Close();
		}


		/// <summary>
		/// Opens the file as a decode-only float stream and splits it into 20 ms frames. For 44.1
		/// kHz stereo float, a frame is 882 samples × 2 channels × 4 bytes = 7056 bytes, so a 180 s
		/// song gives 9000 frames and waveformLength 18000. Partial frames at the end are dropped
		/// by the truncating division.
		/// </summary>
		private int OpenSong(string name, out int waveformLength, out int frameLength, out int frameCount)
		{
			int stream = Bass.BASS_StreamCreateFile(name, 0, 0, BASSFlag.BASS_DEFAULT | BASSFlag.BASS_SAMPLE_FLOAT | BASSFlag.BASS_STREAM_PRESCAN | BASSFlag.BASS_STREAM_DECODE);

			long length = Bass.BASS_ChannelGetLength(stream, BASSMode.BASS_POS_BYTES);
			frameLength = (int)Bass.BASS_ChannelSeconds2Bytes(stream, 0.02);

			frameCount = (int)((double)length / frameLength);
			// Doubled because the callers step by 2, so each loop still runs frameCount times.
			waveformLength = frameCount * 2;

			return stream;
		}

		private void PerformAutoTrimLeft(Song song)
		{
			AutoTrimOptions options = OptionManager.Instance.Getoptions<AutoTrimOptions>() as AutoTrimOptions;

			if (!File.Exists(song.FullPath))
				return;

			float[] level = new float[2];

			int frameLength = 0;
			int frameCount = 0;
			int waveformLength = 0;

			int stream = OpenSong(song.FullPath, out waveformLength, out frameLength, out frameCount);

			// There is no seek here. The loop relies on each level read from the decode stream
			// consuming data and moving the position forward. If no frame passes the limit, CueIn
			// keeps its previous value.
			for (int i = 0; i < waveformLength; i += 2)
			{
				// do the trim left
				Bass.BASS_ChannelGetLevel(stream, level);

				// The limit is a percentage scaled to the 0..1 level range, e.g. 5 becomes 0.05. A
				// loud frame in either channel is enough.
				if (level[0] > options.IntroLimit / 100d || level[1] > options.IntroLimit / 100d)
				{
					// The position is read after the level call, so the cue lands at the end of
					// the frame that crossed the limit.
					song.CueIn = Bass.BASS_ChannelBytes2Seconds(stream, Bass.BASS_ChannelGetPosition(stream));
					break;
				}
			}

			Bass.BASS_StreamFree(stream);
		}

		private void PerformAutoTrimRight(Song song)
		{
			AutoTrimOptions options = OptionManager.Instance.Getoptions<AutoTrimOptions>() as AutoTrimOptions;

			if (!File.Exists(song.FullPath))
				return;

			float[] level = new float[2];

			int frameLength = 0;
			int frameCount = 0;
			int waveformLength = 0;

			int stream = OpenSong(song.FullPath, out waveformLength, out frameLength, out frameCount);

			// Scanning starts at the last whole-frame boundary and seeks back one frame per step,
			// because a decode stream cannot be read backwards.
			long position = (long)frameLength * frameCount;

			for (int i = waveformLength; i > 0; i -= 2)
			{
				Bass.BASS_ChannelSetPosition(stream, position);

				Bass.BASS_ChannelGetLevel(stream, level);

				if (level[0] > options.OutroLimit / 100d || level[1] > options.OutroLimit / 100d)
				{
					// Taken after the read, so CueOut sits one frame past the start of the last
					// loud frame. If nothing passes the limit, CueOut is left unchanged.
					song.CueOut = Bass.BASS_ChannelBytes2Seconds(stream, Bass.BASS_ChannelGetPosition(stream));
					break;
				}
				position -= frameLength;
			}

			Bass.BASS_StreamFree(stream);
		}

		private void PerformAutoTrimBoth(Song song)
		{
			AutoTrimOptions options = OptionManager.Instance.Getoptions<AutoTrimOptions>() as AutoTrimOptions;

			if (!File.Exists(song.FullPath))
				return;

			float[] level = new float[2];

			int frameLength = 0;
			int frameCount = 0;
			int waveformLength = 0;

			int stream = OpenSong(song.FullPath, out waveformLength, out frameLength, out frameCount);

			int i;
			for (i = 0; i < waveformLength; i += 2)
			{
				// do the trim left
				Bass.BASS_ChannelGetLevel(stream, level);

				if (level[0] > options.IntroLimit / 100d || level[1] > options.IntroLimit / 100d)
				{
					song.CueIn = Bass.BASS_ChannelBytes2Seconds(stream, Bass.BASS_ChannelGetPosition(stream));
					break;
				}
			} // for i

			// The first loop moves the stream position, but the backward scan seeks explicitly, so
			// that position does not matter here.
			long position = (long)frameLength * frameCount;

			for (i = waveformLength; i > 0; i -= 2)
			{
				// do the trim Right
				Bass.BASS_ChannelSetPosition(stream, position);

				Bass.BASS_ChannelGetLevel(stream, level);

				if (level[0] > options.OutroLimit / 100d || level[1] > options.OutroLimit / 100d)
				{
					song.CueOut = Bass.BASS_ChannelBytes2Seconds(stream, Bass.BASS_ChannelGetPosition(stream));
					break;
				}
				position -= frameLength;
			} // for i

			Bass.BASS_StreamFree(stream);
		}
		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// This event notifies a listener of changes of properties.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion
	}
}

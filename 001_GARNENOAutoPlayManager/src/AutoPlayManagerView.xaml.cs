/*
 * Hosts a scheduler that plans automatic playback. The constructor builds the model, binds it to
 * the scheduler's storage, and sets up three drag managers, so that rows from the playlist,
 * shuffle and song grids become appointments when dropped on the scheduler. Each drag source turns
 * a row into a one-appointment payload that carries a SchedulerObject in a custom field, and the
 * resize and drop handlers read that field back to decide what is allowed. Routed commands
 * declared at the end of the file drive save, delete, clear, start and stop through the model. A
 * background timer raises CoverChangeElapsed every five seconds.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using GARNENO.AutoPlayManager.Properties;
using GARNENO.RadioStreaming;
using GARNENO.StandardDialogs;
using IxteRix.DevExpressHelper;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager {
    /// <summary>
    /// Interaction logic for AutoPlayManagerView.xaml
    /// </summary>
    public partial class AutoPlayManagerView : UserControl {

        public delegate void CoverChangeEvent ( bool notify );

        public AutoPlayManagerModel DataModel { get; set; }

        public AutoPlayManagerView ( FilePool playlistPool ) {
            DataModel = new AutoPlayManagerModel { PlayListPool = playlistPool };
            // Subscribed before the markup loads, so any appointment the model inserts from then
            // on opens the edit form through DataModelItemInserted.
            DataModel.ItemInserted += DataModelItemInserted;


            InitializeComponent ();

            // Must follow InitializeComponent, because TheScheduler and its Storage exist only
            // after the markup has been loaded.
            DataModel.Initialize ( TheScheduler.Storage );

            _playlistGridToScheduleDragDropManager = new GridToScheduleDragDropManager (
                ObtainSchedulerDataFromRow, PlaylistGrid, TheScheduler, false );

            _shuffleGridToScheduleDragDropManager = new GridToScheduleDragDropManager (
                ObtainShuffleSchedulerDataFromRow, ShuffleGrid, TheScheduler, false );

            // Starts disabled; OnVisibilityChanged turns it on and off as the control becomes
            // visible or hidden.
            _songGridToScheduleDragDropManager = new GridToScheduleDragDropManager (
                ObtainSongSchedulerDataFromRow, AutoPlayManagerPl.TheSongGrid, TheScheduler, false ) {
                IsEnabled = false
            };

            // Wrapping the additions in BeginUpdate and EndUpdate applies both weekend days as one
            // change rather than two separate updates.
            TheScheduler.WorkDays.BeginUpdate ();
            TheScheduler.WorkDays.Add ( WeekDays.Saturday );
            TheScheduler.WorkDays.Add ( WeekDays.Sunday );
            TheScheduler.WorkDays.EndUpdate ();

            InitializeCoverTimer ();
        }


        private readonly GridToScheduleDragDropManager _playlistGridToScheduleDragDropManager;
        private readonly GridToScheduleDragDropManager _shuffleGridToScheduleDragDropManager;
        private readonly GridToScheduleDragDropManager _songGridToScheduleDragDropManager;


        /// <summary>
        /// Only requests from TheScheduler are replaced with the custom form. Ruler updates are
        /// paused while that form is open, and its Unloaded handler turns them back on.
        /// </summary>
        private void OnShowAppointmentform ( object sender, EditAppointmentFormEventArgs e ) {
            if ( !sender.Equals ( TheScheduler ) ) return;

            IsRulerUpdateActive = false;

            e.Form = new SchedulerItemForm ( TheScheduler, e.Appointment ) { ObjectList = DataModel.PlayListPool };

            e.Form.Unloaded += ( o, args ) => { IsRulerUpdateActive = true; };

            e.AllowResize = false;
        }

        /// <summary>
        /// Attaches an AppointmentViewCustomizationData, which wraps this view and the view info,
        /// to each appointment as it is drawn.
        /// </summary>
        private void OnViewInfoCustomization ( object sender, AppointmentViewInfoCustomizingEventArgs e ) {
            var data = new AppointmentViewCustomizationData ( this, e.ViewInfo );

            e.ViewInfo.CustomViewInfo = data;
        }

        public event CoverChangeEvent CoverChangeElapsed;

        private void InitializeCoverTimer () {
            _coverChanger = new DispatcherTimer ( DispatcherPriority.Background ) {
                Interval = TimeSpan.FromSeconds ( 5 )
            };
            _coverChanger.Tick += OnCoverChangerTick;
            _coverChanger.IsEnabled = true;
        }

        private DispatcherTimer _coverChanger;

        private bool IsRulerUpdateActive { get; set; }

        /// <summary>
        /// Does nothing when no handler is attached or cover flow is off. Otherwise the handlers
        /// run once with false on a pool thread, then again with true on the UI context captured
        /// here. That context is captured at this point because Tick fires on the dispatcher
        /// thread. A continuation without options runs whether or not the first call throws.
        /// </summary>
        private void OnCoverChangerTick ( object sender, EventArgs e ) {
            if ( CoverChangeElapsed == null || !DataModel.IsCoverFlowEnabled ) return;

            System.Threading.Tasks.Task.Factory.StartNew ( () => { CoverChangeElapsed ( false ); } ).ContinueWith (
                task => { CoverChangeElapsed ( true ); },
                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext () );
        }

        /// <summary>
        /// Static, so every view shares one image loaded from the plugin assembly's resources.
        /// </summary>
        internal static readonly BitmapImage PlaylistImage =
            new BitmapImage ( new Uri ( "pack://application:,,,/GARNENO.AutoPlayManager.Plugin;component/Resources/button_blue_play.ico",
                        UriKind.Absolute ) );

        internal static readonly BitmapImage ShuffleImage =
            new BitmapImage ( new Uri ( "pack://application:,,,/GARNENO.AutoPlayManager.Plugin;component/Resources/action_shuffle.ico",
                        UriKind.Absolute ) );


        /// <summary>
        /// Asks for a name, prefilled with the selected item's name or with an empty string when
        /// nothing is selected. A false dialog result cancels. The file name is BasePath joined
        /// with the input, plus Extension; for example, the input Morning gives BasePath\Morning
        /// followed by the extension. An existing file needs confirmation before it is overwritten.
        /// A new file is added to ItemsOnDisk before the write.
        /// </summary>
        private void Save () {
            var dialog = new SingleLineInput ( Properties.Resources.str_Savelist, Properties.Resources.str_EnterFileName ) {
                Owner = Application.Current.MainWindow,
                InputLine = DataModel.SelectedItem != null ? DataModel.SelectedItem.Name : ""
            };

            if ( dialog.ShowDialog () == false )
                return;

            var fileName = Path.Combine ( AutoPlayManagerPl.BasePath, dialog.InputLine ) + AutoPlayManagerPl.Extension;

            if ( File.Exists ( fileName ) ) {
                if ( DXMessageBox.Show ( Properties.Resources.str_OverwriteWarning, Properties.Resources.str_Save,
                                         MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.No )
                    return;
            }
            else {
                DataModel.ItemsOnDisk.Add ( new FileDesc ( dialog.InputLine, fileName ) );
            }

            try {
                DataModel.Save ( fileName );
            }
            catch ( Exception ex ) {
                // A failed save is reported to the user here and is not passed on.
                DXMessageBox.Show ( ex.Message, Properties.Resources.str_Save, MessageBoxButton.OK, MessageBoxImage.Error );
            }
        }


        /// <summary>
        /// Commands are matched with Equals against the static instances in
        /// AutoPlayManagerCommands. Delete and clear ask first, and answering No returns before
        /// e.Handled is set.
        /// </summary>
        private void CommandBindingExecuted ( object sender, ExecutedRoutedEventArgs e ) {
            if ( e.Command.Equals ( AutoPlayManagerCommands.CmdSavelist ) ) {
                Save ();
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdDeletelist ) ) {
                if ( DXMessageBox.Show ( Properties.Resources.str_DeleteText, Properties.Resources.str_DeleteCaption, MessageBoxButton.YesNo,
                                         MessageBoxImage.Question ) == MessageBoxResult.No )
                    return;

                DataModel.DeleteCurrent ();
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdClearlist ) ) {
                if ( DXMessageBox.Show ( Properties.Resources.str_ClearSchedule, Properties.Resources.str_ClearScheduleCaption,
                                         MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.No )
                    return;

                DataModel.Clear ();
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdStart ) ) {
                DataModel.Play ();
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdStop ) ) {
                DataModel.Stop ();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Delete and clear are blocked while playing, so the schedule cannot change under
        /// playback. Delete also needs a selected item.
        /// </summary>
        private void CommandBindingCanExecute ( object sender, CanExecuteRoutedEventArgs e ) {
            if ( e.Command.Equals ( AutoPlayManagerCommands.CmdSavelist ) ) {
                e.CanExecute = DataModel.HasItems;
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdDeletelist ) ) {
                e.CanExecute = ( DataModel != null && DataModel.SelectedItem != null && !DataModel.IsPlaying );
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdClearlist ) ) {
                e.CanExecute = ( DataModel != null && DataModel.HasItems && !DataModel.IsPlaying );
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdStart ) ) {
                e.CanExecute = DataModel.CanPlay;
            }
            else if ( e.Command.Equals ( AutoPlayManagerCommands.CmdStop ) ) {
                e.CanExecute = DataModel.IsPlaying;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Changed and deleted occurrences of a recurring series get no edit form; every other
        /// inserted appointment opens one straight away.
        /// </summary>
        private void DataModelItemInserted ( object sender, Appointment e ) {
            if ( e.Type == AppointmentType.ChangedOccurrence || e.Type == AppointmentType.DeletedOccurrence )
                return;

            TheScheduler.ShowEditAppointmentForm ( e );
        }


        /// <summary>
        /// Builds a one-appointment drag payload. The playlist's Duration is cast to whole seconds,
        /// so 245.7 becomes 4 minutes 5 seconds. The SchedulerObject stored in the custom field is
        /// what the resize and drop handlers inspect later.
        /// </summary>
        private SchedulerDragData CreateSchedulerDataFromPlaylist ( string name, PlayList playlist ) {
            var col = new AppointmentBaseCollection ();
            var apt = TheScheduler.Storage.CreateAppointment ( AppointmentType.Normal );

            apt.Subject = name;
            apt.Duration = new TimeSpan ( 0, 0, 0, ( int ) playlist.Duration );
            apt.Description = String.Format ( Properties.Resources.fstr_Items, playlist.Count );
            apt.LabelId = 0;

            apt.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] =
                new SchedulerObject ( SchedulerObject.ObjectType.Playlist, playlist );
            apt.Location = Properties.Resources.str_Playlist;

            col.Add ( apt );

            return new SchedulerDragData ( col, 0 );
        }

        /// <summary>
        /// The option collection is loaded first. When that fails the method returns null, and the
        /// appointment it created is never added to a collection.
        /// </summary>
        private SchedulerDragData CreateSchedulerDataFromShuffle ( string name, string shufflePath ) {
            var col = new AppointmentBaseCollection ();
            var apt = TheScheduler.Storage.CreateAppointment ( AppointmentType.Normal );

            if ( !DataModel.Shuffle.LoadOptionCollection ( shufflePath ) )
                return null;

            apt.Subject = name;
            // Shuffle blocks start at a fixed one hour, because this TimeSpan means 0 days and 1
            // hour. Users can resize them afterwards.
            apt.Duration = new TimeSpan ( 0, 1, 0, 0 );
            apt.Description = DataModel.Shuffle.OptionCollection.SmartInfo;
            apt.LabelId = 3;

            // Stores the path, not the loaded options, so the shuffle definition is read from that
            // path again whenever it is needed.
            apt.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] =
                new SchedulerObject ( SchedulerObject.ObjectType.Shuffle, shufflePath );
            apt.Location = Properties.Resources.str_Shuffle;

            col.Add ( apt );

            return new SchedulerDragData ( col, 0 );
        }

        /// <summary>
        /// A row that is not a FileDesc yields null, and no drag data is produced. The playlist
        /// file is read from disk each time a drag starts.
        /// </summary>
        private SchedulerDragData ObtainSchedulerDataFromRow ( GridControl grid, int rowHandle ) {
            var item = grid.GetRow ( rowHandle ) as FileDesc;

            if ( item == null )
                return null;

            return CreateSchedulerDataFromPlaylist ( item.Name, PlayList.StaticLoad ( item.Path ) );
        }

        private SchedulerDragData ObtainSongSchedulerDataFromRow ( GridControl grid, int rowHandle ) {
            var item = grid.GetRow ( rowHandle ) as Song;

            if ( item == null )
                return null;

            // A single song is wrapped in a new one-item playlist, so it is scheduled exactly like
            // a playlist, titled by the song.
            return CreateSchedulerDataFromPlaylist ( item.Title, new PlayList { item } );
        }

        private SchedulerDragData ObtainShuffleSchedulerDataFromRow ( GridControl grid, int rowHandle ) {
            var item = grid.GetRow ( rowHandle ) as FileDesc;

            if ( item == null )
                return null;

            return CreateSchedulerDataFromShuffle ( item.Name, item.Path );
        }


        /// <summary>
        /// Resizing is denied by default and when the field is empty. Only shuffle blocks can be
        /// resized, since a playlist's length is fixed by its content.
        /// </summary>
        private void OnAllowAppointmentResize ( object sender, AppointmentOperationEventArgs e ) {
            var wrapper = ( SchedulerObject ) e.Appointment.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName];

            e.Allow = false;

            if ( wrapper == null )
                return;

            switch ( wrapper.Type ) {
            case SchedulerObject.ObjectType.Playlist:
                e.Allow = false;
                break;
            case SchedulerObject.ObjectType.Shuffle:
                e.Allow = true;
                break;
            default:
                e.Allow = false;
                break;
            }
        }

        private void OnAppointmentDrop ( object sender, AppointmentDragEventArgs e ) {
            var wrapper = ( SchedulerObject ) e.EditedAppointment.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName];

            switch ( wrapper.Type ) {
            case SchedulerObject.ObjectType.Playlist:
                // Durations are in seconds, as in CreateSchedulerDataFromPlaylist, so playlists of
                // three minutes or less cannot be dropped. For example, 150 is refused and 181 is
                // accepted.
                e.Allow = ( ( PlayList ) wrapper.Object ).Duration > 180;
                e.Handled = true;
                break;
            case SchedulerObject.ObjectType.Shuffle:
                e.Allow = true;
                break;
            default:
                e.Allow = false;
                break;
            }

            e.Handled = true;
        }

        /// <summary>
        /// The null check covers the case where this fires during InitializeComponent, before the
        /// constructor assigns the song drag manager. NewValue is the new visibility as a bool.
        /// </summary>
        private void OnVisibilityChanged ( object sender, DependencyPropertyChangedEventArgs e ) {
            if ( _songGridToScheduleDragDropManager == null )
                return;

            _songGridToScheduleDragDropManager.IsEnabled = ( bool ) e.NewValue;
            IsRulerUpdateActive = ( bool ) e.NewValue;
        }

        private void OnActiveViewChanged ( object sender, EventArgs e ) {
            var dayView = ( ( SchedulerControl ) sender ).ActiveView as DevExpress.Xpf.Scheduler.DayView;

            if ( dayView == null ) return;

            if ( dayView.TimeRulers.Count <= 0 ) return;

            // Setting false and then true forces a real change of the property even when it was
            // already true. This makes the first ruler redraw its current-time marker in the newly
            // shown day view.
            dayView.TimeRulers[0].ShowCurrentTime = false;
            dayView.TimeRulers[0].ShowCurrentTime = true;
        }
    }

    /// <summary>
    /// Display texts come from resources, and every command is registered with AutoPlayManagerView
    /// as its owner type. CommandBindingExecuted and CommandBindingCanExecute dispatch on these
    /// instances.
    /// </summary>
    public static class AutoPlayManagerCommands {
        public static readonly RoutedUICommand CmdStart = new RoutedUICommand ( Resources.str_Start, "DoStart",
            typeof ( AutoPlayManagerView ) );

        public static readonly RoutedUICommand CmdStop = new RoutedUICommand ( Resources.str_Stop, "DoStop", typeof ( AutoPlayManagerView ) );

        public static readonly RoutedUICommand CmdClearlist = new RoutedUICommand ( Resources.str_ClearList, "DoClearList",
            typeof ( AutoPlayManagerView ) );

        public static readonly RoutedUICommand CmdSavelist = new RoutedUICommand ( Resources.str_Savelist, "DoSaveList",
            typeof ( AutoPlayManagerView ) );

        public static readonly RoutedUICommand CmdDeletelist = new RoutedUICommand ( Resources.str_DeleteFromDisk, "DoDeleteList",
            typeof ( AutoPlayManagerView ) );
    }
}

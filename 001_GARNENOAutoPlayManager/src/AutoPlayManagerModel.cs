using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using GARNENO.AutoPlayManager.EnhancedStatus;
using GARNENO.AutoPlayManager.Options;
using GARNENO.AutoPlayManager.Properties;
using GARNENO.RadioStreaming;
using GARNENO.SimpleShufflePL;
using IxteRix.Diagnostics;
using IxteRix.GlobalHelper;
using IxteRix.Options;

namespace GARNENO.AutoPlayManager
{
    /// <summary>
    /// The schedule behind the calendar tab: the schedules on disk, the one loaded into the
    /// scheduler's storage, and playing it on the host's stream.
    /// </summary>
    public class AutoPlayManagerModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The custom field of an appointment that holds its SchedulerObject.
        /// </summary>
        public const string FieldWrappedObjectName = "WrappedObject";

        #region Fields

        private FileDesc _selectedItem;
        private AutoPlayManagerPool _itemsOnDisk;
        private ShufflePool _shufflePool;
        private bool _isCoverFlowEnabled;
        private bool _isPlaying;
        private bool _isLoading;
        private Timer _timer;
        private DateTime? _lastCheck;
        private EnhancedStatusModel _status;

        #endregion

        public event EventHandler<Appointment> ItemInserted;

        #region Initializing

        /// <summary>
        /// Takes the options' labels into the storage, reselects the schedule used last when
        /// ReloadLastSchedule is on (logging an error when it cannot be read), and announces
        /// appointments added from now on.
        /// </summary>
        public void Initialize(SchedulerStorage storage)
        {
            Storage = storage;
            var options = Options;
            storage.Appointments.Labels.Clear();
            foreach (var label in options.SchedulerItemLabels)
                storage.Appointments.Labels.Add(new AppointmentLabel(label.TheColor, label.Name));

            try
            {
                if (options.ReloadLastSchedule)
                    SelectedItem = ItemsOnDisk.FirstOrDefault(f => f.Path == Settings.Default.LastSchedule);
            }
            catch (Exception ex)
            {
                EventLogging.Log(ex.Message, true);
            }

            storage.AppointmentsInserted += OnAppointmentsInserted;
        }

        private void OnAppointmentsInserted(object sender, PersistentObjectsEventArgs e)
        {
            // Appointments loaded from a schedule are not announced.
            if (_isLoading || ItemInserted == null) return;
            foreach (var apt in e.Objects) ItemInserted(this, apt);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The storage the schedule is kept in; Initialize sets it.
        /// </summary>
        public SchedulerStorage Storage { get; set; }

        public FilePool PlayListPool { get; set; }

        /// <summary>
        /// The schedule files, created on first use.
        /// </summary>
        public AutoPlayManagerPool ItemsOnDisk
        {
            get { return _itemsOnDisk ?? (_itemsOnDisk = new AutoPlayManagerPool(AutoPlayManagerPl.BasePath, AutoPlayManagerPl.Extension)); }
        }

        /// <summary>
        /// The shuffle documents, created on first use.
        /// </summary>
        public ShufflePool ShufflePool
        {
            get { return _shufflePool ?? (_shufflePool = new ShufflePool(SimpleShufflePl.DefaultFolder, SimpleShufflePL.Properties.Resources.str_ShuffleExtension)); }
        }

        public SimpleShufflePl Shuffle
        {
            get { return AutoPlayManagerPl.SimpleShuffle; }
        }

        /// <summary>
        /// Setting a schedule loads it into the storage in place of what was there and remembers it
        /// as the schedule used last; a schedule that cannot be read throws and changes neither.
        /// </summary>
        public FileDesc SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (value != null)
                {
                    Load(SchedulerItemList.StaticLoad(value.Path));
                    Settings.Default.LastSchedule = value.Path;
                }
                _selectedItem = value;
                NotifyPropertyChanged("SelectedItem");
            }
        }

        public bool HasItems
        {
            get { return Storage != null && Storage.Appointments.Items.Count > 0; }
        }

        public bool IsCoverFlowEnabled
        {
            get { return _isCoverFlowEnabled; }
            set { _isCoverFlowEnabled = value; NotifyPropertyChanged("IsCoverFlowEnabled"); }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            private set { _isPlaying = value; NotifyPropertyChanged("IsPlaying"); }
        }

        public bool CanPlay
        {
            get { return !IsPlaying && HasItems; }
        }

        private static AutoPlayManagerOptions Options
        {
            get { return (AutoPlayManagerOptions)OptionManager.Instance.Getoptions<AutoPlayManagerOptions>(); }
        }

        #endregion

        #region Schedule files

        private void Load(SchedulerItemList items)
        {
            _isLoading = true;
            try
            {
                Storage.Appointments.Clear();
                foreach (var item in items ?? new SchedulerItemList())
                    Storage.Appointments.Add(item.ToAppointment(Storage));
            }
            finally
            {
                _isLoading = false;
            }
        }

        public void Save(string fileName)
        {
            var list = new SchedulerItemList();
            foreach (var apt in Storage.Appointments.Items) list.Add(new SchedulerItem(apt));
            list.Save(fileName);
        }

        /// <summary>
        /// Deletes the selected schedule's file; the appointments stay in the storage.
        /// </summary>
        public void DeleteCurrent()
        {
            if (SelectedItem == null) return;
            if (File.Exists(SelectedItem.Path)) File.Delete(SelectedItem.Path);
            ItemsOnDisk.Remove(SelectedItem);
            SelectedItem = null;
        }

        public void Clear()
        {
            Storage.Appointments.Clear();
        }

        #endregion

        #region Playing

        /// <summary>
        /// Runs the schedule: every second the appointment whose start has come goes to the host's
        /// stream, and the info area shows the current and the next one.
        /// </summary>
        public void Play()
        {
            if (!CanPlay) return;
            var control = new EnhancedStatusControl();
            _status = control.Model;
            AutoPlayManagerPl.AddEnhancedStatusChild(control);
            AutoPlayManagerPl.SetEnhancedStatusVisibility(Visibility.Visible);

            _lastCheck = null;
            IsPlaying = true;
            CheckSchedule();
            var dispatcher = control.Dispatcher;
            _timer = new Timer(state => dispatcher.BeginInvoke(new Action(CheckSchedule)), null, 1000, 1000);
        }

        public void Stop()
        {
            if (_timer != null) _timer.Dispose();
            _timer = null;
            IsPlaying = false;
            AutoPlayManagerPl.SetEnhancedStatusVisibility(Visibility.Collapsed);
            if (Options.StopPlaylistOnStop) AutoPlayManagerPl.TheStreamManager.Stop();
        }

        private void CheckSchedule()
        {
            if (!IsPlaying) return;
            var now = DateTime.Now;
            Appointment next;
            var due = GetDueAppointment(_lastCheck, now, Options.StartPlaylistOnlyAtStartpoint, out next);
            _lastCheck = now;

            if (due != null)
            {
                StartAppointment(due);
                _status.Current = due.Subject;
            }
            _status.Next = next != null ? next.Subject : Resources.str_NoNextPlaylist;
            _status.TimeSpanToNext = next != null ? next.Start - now : (TimeSpan?)null;
        }

        /// <summary>
        /// The appointment due at <paramref name="now"/>: the last one that started after
        /// <paramref name="since"/>; at the first check (no since) the one running at now, unless
        /// <paramref name="onlyAtStartpoint"/> holds back what began before now.
        /// <paramref name="next"/> is the first one that starts after now today, or null.
        /// </summary>
        public Appointment GetDueAppointment(DateTime? since, DateTime now, bool onlyAtStartpoint, out Appointment next)
        {
            var items = Storage.Appointments.Items.OrderBy(a => a.Start).ToList();
            next = items.FirstOrDefault(a => a.Start > now && a.Start < now.Date.AddDays(1));
            return items.LastOrDefault(a => a.Start <= now && (since.HasValue
                ? a.Start > since.Value
                : a.End > now && (!onlyAtStartpoint || a.Start == now)));
        }

        /// <summary>
        /// A playlist goes to the stream as it is; a shuffle document is shuffled for the
        /// appointment's duration first, and nothing is played when its songs run short.
        /// </summary>
        private void StartAppointment(Appointment apt)
        {
            var wrapper = apt.CustomFields[FieldWrappedObjectName] as SchedulerObject;
            if (wrapper == null) return;
            var playlist = wrapper.Type == SchedulerObject.ObjectType.Playlist
                ? wrapper.Object as PlayList
                : Shuffle.LoadOptionCollection((string)wrapper.Object) ? Shuffle.ShufflePlaylist(apt.Duration) : null;
            if (playlist != null) AutoPlayManagerPl.TheStreamManager.PlayPlaylist(playlist);
        }

        #endregion

        #region INotifyPropertyChanged Members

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

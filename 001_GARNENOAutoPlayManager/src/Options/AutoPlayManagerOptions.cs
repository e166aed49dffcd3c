/*
 * Holds the user-facing settings for the auto-play manager: two playlist flags that default to
 * true, one that defaults to false, and a list of named, colored scheduler labels that the
 * constructor seeds. Each bool setter stores the value and raises a property-change notification
 * through the base class, so a bound editor sees the update. The editor itself is created lazily
 * by GetOptionsControl and is kept out of serialization.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using IxteRix.Options;
using IxteRix.Diagnostics;
using DevExpress.Xpf.Scheduler;
using IxteRix.GlobalHelper;
using GARNENO.AutoPlayManager.Properties;

namespace GARNENO.AutoPlayManager.Options
{
    [Serializable()]
    [PublicOptions]
    public class AutoPlayManagerOptions : BaseOptions
    {
        /// <summary>
        /// Fills the default label set. The collection already exists at this point because field
        /// initializers run before the constructor body. Every color is built with FromRgb, so each
        /// one is fully opaque.
        /// </summary>
        public AutoPlayManagerOptions()
        {

            SchedulerItemLabels.Add(new SchedulerItemLabel("Rock", Color.FromRgb(255, 255, 255), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Metal", Color.FromRgb(255, 194, 190), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Alternative", Color.FromRgb(168, 213, 255), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Pop", Color.FromRgb(193, 244, 156), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Rotation", Color.FromRgb(243, 228, 199), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Commercial", Color.FromRgb(244, 206, 147), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Country", Color.FromRgb(199, 244, 255), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Drum 'n Bass", Color.FromRgb(207, 219, 152), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("Vocal", Color.FromRgb(224, 207, 233), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("News", Color.FromRgb(141, 233, 223), false));
            SchedulerItemLabels.Add(new SchedulerItemLabel("House", Color.FromRgb(255, 247, 165), false));

        }

        #region Public Methods

        public override OptionBaseControl GetOptionsControl()
        {
            // Creates the editor on the first call, points it at this instance and caches it, so
            // later calls return the same control.
            return _settingsControl ?? (_settingsControl = new AutoPlayManagerOptionsControl {Options = this});
        }

        public override string GetOptionsTitle()
        {
            return Resources.str_OptionsTitle;
        }

        #endregion

        #region Properties

        #region Base

        private bool _stopPlaylistOnStop;

        public bool StopPlaylistOnStop
        {
            get { return _stopPlaylistOnStop; }
            set
            {
                _stopPlaylistOnStop = value;
                NotifyPropertyChanged("StopPlaylistOnStop");
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Excluded from serialization, so a deserialized instance starts with no editor and the
        /// next GetOptionsControl call builds a fresh one.
        /// </summary>
        [NonSerialized]
        private AutoPlayManagerOptionsControl _settingsControl;
       
        #endregion

        #region PlaylistManagement

        /// <summary>
        /// Both playlist-management flags start as true for a new instance.
        /// </summary>
        private bool _reloadLastSchedule = true;
        public bool ReloadLastSchedule
        {
            get { return _reloadLastSchedule; }
            set
            {
                _reloadLastSchedule = value;
                NotifyPropertyChanged("ReloadLastSchedule");
            }
        }
        private bool _startPlaylistOnlyAtStartpoint = true;
        public bool StartPlaylistOnlyAtStartpoint
        {
            get { return _startPlaylistOnlyAtStartpoint; }
            set
            {
                _startPlaylistOnlyAtStartpoint = value;
                NotifyPropertyChanged("StartPlaylistOnlyAtStartpoint");
            }
        }
        private ObservableCollection<SchedulerItemLabel> _schedulerItemLabels = new ObservableCollection<SchedulerItemLabel>();
        public ObservableCollection<SchedulerItemLabel> SchedulerItemLabels
        {
            get { return _schedulerItemLabels; }
            // Replacing the collection raises no property-change notification; changes inside it
            // are reported only by the collection's own events.
            set { _schedulerItemLabels = value; }
        }
        #endregion
        #endregion
    }
}

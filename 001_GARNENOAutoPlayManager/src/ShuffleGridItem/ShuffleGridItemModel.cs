/*
 * Summarises one shuffle file for display. The constructor logs, has the shared
 * AutoPlayManagerPl.SimpleShuffleWorker load the file at the FileDesc path, and then copies the
 * file name, the option count and the total of all option durations into properties that raise
 * PropertyChanged. These values are read from the worker's shared OptionCollection straight after
 * loading, so the collection must still hold this file's options at that moment.
 */
using System;
using System.ComponentModel;
using GARNENO.SimpleShufflePL;
using IxteRix.Diagnostics;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager.ShuffleGridItem
{
    public class ShuffleGridItemModel : INotifyPropertyChanged
    {
        private readonly FileDesc _fileDesc;
        private string _name;
        private int _numItems;
        private TimeSpan _duration;

        public ShuffleGridItemModel(FileDesc fileDesc)
        {
            _fileDesc = fileDesc;
            Initialize();
        }

        private void Initialize()
        {
            EventLogging.Log(string.Format(
                "Initialize {0}", _fileDesc.Path), false);
            // If loading fails, Name stays null and NumItems and Duration keep their defaults, and
            // no success message is logged.
            if (!AutoPlayManagerPl.SimpleShuffleWorker.LoadOptionCollection(_fileDesc.Path))
                return;
            Name = _fileDesc.Name;
            NumItems = AutoPlayManagerPl.SimpleShuffleWorker.OptionCollection.Count;
            // An empty file sets Name and NumItems to zero, but Duration is neither set nor
            // notified, and no success message is logged.
            if (NumItems == 0)
                return;
            // Resets Duration before summing, so the total does not build on an earlier value.
            Duration = TimeSpan.Zero;
            foreach (ShuffleOption option
                in AutoPlayManagerPl.SimpleShuffleWorker.OptionCollection)
            {
                // Each addition goes through the setter and raises a notification. For example,
                // options of 1:30 and 2:00 leave Duration at 3:30.
                Duration += option.Duration;
            }
            EventLogging.Log(string.Format(
                "Successful initialized {0}\r\n", _fileDesc.Path), false);
        }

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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}

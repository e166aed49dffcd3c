/*
 * Provides fixed sample text for a radio program, an image and a preview flag for data binding;
 * only IsPreviewing can change, and it raises PropertyChanged when set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Scheduler;

namespace GARNENO.AutoPlayManager
{
    public class SampleDataSource : INotifyPropertyChanged
    {
        public string Subject
        {
            get { return "Radio program name"; }
        }
        public string Location
        {
            get { return "(Playlist)"; }
        }
        public string Description
        {
            get { return "50 song 20 Minutes"; }
        }

        public class CustomView
        {
            public ImageSource SourceImage
            {
                // Reads the static image from AutoPlayManagerView on every get, so no copy is kept
                // here.
                get { return AutoPlayManagerView.ShuffleImage; }
            }
        }


        /// <summary>
        /// Created once and readonly, so CustomViewInfo always returns the same object.
        /// </summary>
        private readonly CustomView _customViewInfo = new CustomView();
        public CustomView CustomViewInfo
        {
            get { return _customViewInfo; }
        }


        private bool _isPreviewing = false;
        public bool IsPreviewing
        {
            get { return _isPreviewing; }
            set 
            { 
                // The event fires even when the new value equals the old one.
                _isPreviewing = value;
                NotifyPropertyChanged("IsPreviewing");
            }
        }

        #region Property Changed Notification

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}

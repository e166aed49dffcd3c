/*
 * Holds the status shown for the current and the next item, plus the wait until the next one, and
 * raises PropertyChanged so bound views refresh. The countdown is stored as a nullable TimeSpan,
 * and views see it only as the formatted string TimeToNext.
 */
using System;
using GARNENO.AutoPlayManager.Properties;
using System.ComponentModel;

namespace GARNENO.AutoPlayManager.EnhancedStatus
{
    public class EnhancedStatusModel : INotifyPropertyChanged
    {
        #region Fields

        private string _current;
        private string _next;
        private TimeSpan? _timeSpanToNext;

        #endregion

        #region Properties

        public string Current
        {
            get { return _current; }
            set { _current = value; NotifyPropertyChanged("Current"); }
        }

        public string Next
        {
            get { return _next; }
            set { _next = value; NotifyPropertyChanged("Next"); }
        }

        /// <summary>
        /// Derived from TimeSpanToNext. Hours come from TotalHours, so a span of 1 day 2:05:07 is
        /// formatted with 26, 5 and 7. Null gives an empty string.
        /// </summary>
        public string TimeToNext
        {
            get
            {
                if (TimeSpanToNext != null)
                    return string.Format(Resources.strf_TimeToStart, (int)TimeSpanToNext.Value.TotalHours, TimeSpanToNext.Value.Minutes, TimeSpanToNext.Value.Seconds);
                else
                    return "";
            }
        }

        public TimeSpan? TimeSpanToNext
        {
            get { return _timeSpanToNext; }
            // Announces TimeToNext, the bound text, rather than TimeSpanToNext itself.
            set { _timeSpanToNext = value; NotifyPropertyChanged("TimeToNext"); }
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

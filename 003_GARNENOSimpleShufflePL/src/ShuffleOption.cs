using System.ComponentModel;
using GARNENO.SimpleShufflePL.Properties;

namespace GARNENO.SimpleShufflePL
{
    /// <summary>
    /// Holds all of the options available for creating a list of items for this playlist type.
    /// </summary>
    [System.Serializable]
    public class ShuffleOption : INotifyPropertyChanged
    {
        #region PropertyChanged stuff

        /// <summary>
        /// Kept out of serialization so subscribed handlers, such as bound UI elements, are not
        /// saved with the options.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion


        #region Properties

        private string _shuffleGenre = Resources.str_None; // Default to having no items to exclude for this option.
        [field: System.NonSerialized] // The pool is not saved because it is created based off of the options, which are already saved.
        private MatchingPool _pool;
        /// <summary>
        /// Gets or sets the genre value for this option.  Can be "None", indicating that no playlist items should be excluded based on genre.
        /// </summary>
        public string Genre
        {
            get
            {
                return _shuffleGenre;
            }
            set
            {
                _shuffleGenre = value;
                // Rebuilt before any notification, so handlers that read NumMatchingItems or
                // Duration get values for the new genre, not the old one.
                _pool = SimpleShufflePl.CreateMatchingPool(this, null);
                NotifyPropertyChanged("Genre");
                // These have no setters and change only through the pool, so each setter raises
                // them.
                NotifyPropertyChanged("NumMatchingItems");
                NotifyPropertyChanged("Duration");
            }
        }

        private string _shuffleCategory = Resources.str_None; // Default to having no items to exclude for this option.
        /// <summary>
        /// Gets or sets the category value for this option.  Can be "None", indicating that no playlist items should be excluded based on category.
        /// </summary>
        public string Category
        {
            get
            {
                return _shuffleCategory;
            }
            set
            {
                _shuffleCategory = value;
                // As in Genre, the pool is rebuilt before notifying.
                _pool = SimpleShufflePl.CreateMatchingPool(this, null);
                NotifyPropertyChanged("Category");
                NotifyPropertyChanged("NumMatchingItems");
                NotifyPropertyChanged("Duration");
            }
        }

        /// <summary>
        /// Gets the number of items that will be included when shuffling for these options.
        /// </summary>
        public int NumMatchingItems
        {
            get
            {
                // The pool is null until Genre or Category is set, and again after
                // deserialization, so it is built on first read.
                if (_pool == null) _pool = SimpleShufflePl.CreateMatchingPool(this, null);
                return _pool.Count;
            }
        }

        /// <summary>
        /// Gets the duration of all of the items that will be included when shuffling for these options.
        /// </summary>
        public System.TimeSpan Duration
        {
            get
            {
                if (_pool == null) _pool = SimpleShufflePl.CreateMatchingPool(this, null);
                return _pool.GetDuration();
            }
        }
        #endregion
    }
}

using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GARNENO.SimpleShufflePL
{
    /// <summary>
    /// A collection with ShuffleOptions with some additional functionality for xml file serialization.
    /// </summary>
    [Serializable]
    public class ShuffleOptionCollection : ObservableCollection<ShuffleOption>
    {
        /// <summary>
        /// Gets a value indicating whether the document collection is valid.
        /// </summary>
        /// <value><c>true</c> if this instance can start; otherwise, <c>false</c>.</value>
        public bool CanStart
        {
            // with every option must be at least one match possible
            get
            {
                // an empty collection isn't possible to use in a valid state
                return Count != 0 && this.Aggregate(true, (current, option) => current & option.NumMatchingItems > 0);
            }
        }

        /// <summary>
        /// Gets the smart info of this options collection.
        /// </summary>
        /// <value>The smartinfo.</value>
        public string SmartInfo
        {
            get
            {
                // Joins the genres as "Rock, Jazz, " and trims the trailing separator to "Rock,
                // Jazz". An empty collection gives an empty string; a genre ending in a space or
                // comma loses those characters too.
                return this.Aggregate("", (current, item) => current + (item.Genre + ", ")).TrimEnd(new[] { ' ', ',' });
            }
        }
    }
}

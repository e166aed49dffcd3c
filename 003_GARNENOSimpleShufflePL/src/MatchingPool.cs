using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GARNENO.RadioStreaming;

namespace GARNENO.SimpleShufflePL
{
    /// <summary>
    /// A collection to track the matching songs.
    /// This collection also supports the artist avoidance feature.
    /// </summary>
    public class MatchingPool : Collection<Song>, IContainsArtist
    {
        #region Members

        /// <summary>
        /// The duration of the collection will be updated after the collection is changed.
        /// </summary>
        private TimeSpan? _duration;

        /// <summary>
        /// The cached artist collection.
        /// </summary>
        private Collection<string> _artistCache;

        /// <summary>
        /// The maximal artist avoidance properly
        /// </summary>
        private int _maximalArtistAvoidance = 50;

        /// <summary>
        /// A dictionary to hold the artist appearance.
        /// </summary>
        private readonly Dictionary<string, int> ArtistAppearance = new Dictionary<string, int>();

        #endregion Members

        #region Methods

        /// <summary>
        /// Gets the duration of this matching pool.
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetDuration()
        {
            // If we get no calculated duration available, calculate it now
            if (_duration != null)
            {
                // Cached value; inserting, removing and clearing reset it to null so the next call
                // sums again.
                return _duration.Value;
            }

            // Fractions are cut to whole seconds: songs of 180.6 s and 200.7 s give 381.3, stored
            // as 00:06:21.
            double seconds = this.Sum(song => song.DurationSeconds);
            _duration = new TimeSpan(0, 0, (int)seconds);

            return _duration.Value;
        }

        /// <summary>
        /// Gets the num artists.
        /// </summary>
        /// <value>The num artists.</value>
        public int NumArtists
        {
            // Counts entries of the artist cache, which is capped by MaximalArtistAvoidance, not
            // every distinct artist in the pool.
            get { return ArtistCache.Count; }
        }

        /// <summary>
        /// Gets the num artist appearance.
        /// </summary>
        /// <param name="artist">The artist.</param>
        /// <returns></returns>
        public int GetNumArtistAppearance(string artist)
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (ArtistAppearance.ContainsKey(artist.ToUpper()))
                // ReSharper restore ConvertIfStatementToReturnStatement
            {
                // Keys are stored upper-cased, so the name is upper-cased to find its count; an
                // unknown artist yields 0.
                return ArtistAppearance[artist.ToUpper()];
            }

            return 0;
        }

        /// <summary>
        /// Inserts an item to the shuffle option matching pool and re-calculates 
        /// some statistical information.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, Song item)
        {
            // Add, Insert and AddItem all end here, so every new song drops the cached duration
            // and updates the artist statistics.
            base.InsertItem(index, item);
            _duration = null;

            AddArtistToCache(item);
        }

        /// <summary>
        /// Removes a song; the duration is summed again and an artist with no songs left is forgotten.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            string artist = this[index].Artist.ToUpper();
            base.RemoveItem(index);
            _duration = null;

            if (--ArtistAppearance[artist] == 0)
            {
                ArtistAppearance.Remove(artist);
                ArtistCache.Remove(artist);
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _duration = null;
            ArtistAppearance.Clear();
            ArtistCache.Clear();
        }

        /// <summary>
        /// Adds the new song to the collection, if not containing the artist and does not contain the song
        /// already. This avoids duplicates and supports the artist avoidance.
        /// </summary>
        /// <param name="song">The song.</param>
        public void AddItem(Song song)
        {
            // A song is skipped when its artist is already in the avoidance cache or the same song
            // is present; Contains relies on the equality of Song.
            if (ContainsArtist(song) || Contains(song))
            {
                return;
            }

            Add(song);
        }

        #endregion Methods

        #region Artist Avoidance

        /// <summary>
        /// Gets or sets the maximal artist avoidance.
        /// </summary>
        /// <value>The maximal artist avoidance.</value>
        public int MaximalArtistAvoidance
        {
            get { return _maximalArtistAvoidance; }
            set { _maximalArtistAvoidance = value; }
        }

        /// <summary>
        /// Initializes the artist cache.
        /// </summary>
        /// <param name="maximalAvoidance">The maximum artist avoidance.</param>
        public void InitializeArtistCache(int maximalAvoidance = 50)
        {
            // Only the limit changes; the cache and the appearance counts are kept.
            MaximalArtistAvoidance = maximalAvoidance;
        }

        /// <summary>
        /// Gets the artist cache.
        /// </summary>
        /// <value>The artist cache.</value>
        public Collection<string> ArtistCache
        {
            // Created on first access.
            get { return _artistCache ?? (_artistCache = new Collection<string>()); }
        }

        /// <summary>
        /// Checks if the pool contains the given artist.
        /// </summary>
        /// <param name="song">The song.</param>
        /// <returns></returns>
        public bool ContainsArtist(Song song)
        {
            // Artists compare case-insensitively by upper-casing with the current culture; a null
            // Artist throws.
            return ArtistCache.Contains(song.Artist.ToUpper());
        }

        /// <summary>
        /// Adds the artist of the song to the artist cache.
        /// </summary>
        /// <param name="song">The song.</param>
        public void AddArtistToCache(Song song)
        {
            // Every insert is counted here without any cap, unlike the cache below.
            string artist = song.Artist.ToUpper();

            if (ArtistAppearance.ContainsKey(artist))
            {
                ArtistAppearance[artist] = ArtistAppearance[artist] + 1;
            }
            else
            {
                ArtistAppearance.Add(artist, 1);    
            }

            // Do not add proposals of the same artist to the cache
            if (!ContainsArtist(song))
            {
                // add the artist to the cache
                ArtistCache.Add(song.Artist.ToUpper());
            }

            // When the cache exceeds the maximum avoidance, remove the last one
            if (ArtistCache.Count > MaximalArtistAvoidance)
            {
                ArtistCache.RemoveAt(MaximalArtistAvoidance);
            }
        }

        #endregion Artist Avoidance
    }
}

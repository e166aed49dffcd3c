using System;
using System.Collections;
using System.IO;
using System.Linq;
using GARNENO.RadioStreaming;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginTests
{
    /// <summary>
    /// A song database folder for one test: songs.txt written from (artist, title, genre,
    /// category, seconds) rows, removed when disposed.
    /// </summary>
    public sealed class SongFolder : IDisposable
    {
        public SongFolder(params object[][] songs)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            File.WriteAllLines(System.IO.Path.Combine(Path, SongDatabase.SongFileName),
                songs.Select(s => string.Format("{0}-{1}.wav\t{0}\t{1}\t{2}\t{3}\t{4}", s[0], s[1], s[2], s[3], s[4])));
            Database = new SongDatabase(Path);
        }

        public string Path { get; private set; }
        public SongDatabase Database { get; private set; }

        /// <summary>The init objects the host hands to a plug-in.</summary>
        public ArrayList InitObjects(params object[] more)
        {
            var objects = new ArrayList { new SongDatabase.GetSongdatabaseDelegate(() => Database) };
            objects.AddRange(more);
            return objects;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}

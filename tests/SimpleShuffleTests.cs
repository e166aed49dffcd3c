using System;
using System.IO;
using System.Linq;
using GARNENO.RadioStreaming;
using GARNENO.SimpleShufflePL;
using GARNENO.SimpleShufflePL.Properties;
using Xunit;

namespace PluginTests
{
    public class SimpleShuffleTests
    {
        private static SongFolder Songs()
        {
            return new SongFolder(
                new object[] { "Alpha", "A1", "Rock", "Hit", 200 },
                new object[] { "Beta", "B1", "Rock", "Oldie", 200 },
                new object[] { "Gamma", "C1", "Pop", "Hit", 200 },
                new object[] { "Delta", "D1", "Rock", "Hit", 200 },
                new object[] { "Epsilon", "E1", "Jazz", "Oldie", 200 });
        }

        private static SimpleShufflePl Plugin(SongFolder folder)
        {
            var plugin = new SimpleShufflePl();
            plugin.Initialize(folder.InitObjects(new RadioStreamManager()));
            return plugin;
        }

        private static ShuffleOption Option(string genre, string category)
        {
            return new ShuffleOption { Genre = genre, Category = category };
        }

        [Fact]
        public void MatchingPoolTakesGenreAndCategoryWithNoneMatchingAny()
        {
            using (var folder = Songs())
            {
                Plugin(folder);
                Func<ShuffleOption, string[]> titles = o => SimpleShufflePl.CreateMatchingPool(o, null).Select(s => s.Title).ToArray();

                Assert.Equal(new[] { "A1", "B1", "D1" }, titles(Option("Rock", Resources.str_None)));
                Assert.Equal(new[] { "B1", "E1" }, titles(Option(Resources.str_None, "Oldie")));
                Assert.Equal(new[] { "A1", "D1" }, titles(Option("Rock", "Hit")));
                Assert.Equal(5, titles(Option(Resources.str_None, Resources.str_None)).Length);
                Assert.Equal(3, Option("Rock", Resources.str_None).NumMatchingItems);
            }
        }

        [Fact]
        public void ArtistsAreAvoidedAndDuplicatesRefused()
        {
            using (var folder = Songs())
            {
                Plugin(folder);
                var songs = folder.Database.Songs;
                var taken = new MatchingPool();
                taken.AddItem(songs[0]);
                taken.AddItem(songs[0]);
                taken.AddItem(new Song { Artist = "ALPHA", Title = "A2", DurationSeconds = 100 });
                Assert.Single(taken);

                var pool = SimpleShufflePl.CreateMatchingPool(Option("Rock", Resources.str_None), taken);
                Assert.Equal(new[] { "Beta", "Delta" }, pool.Select(s => s.Artist));
            }
        }

        [Fact]
        public void ShuffleDocumentIsSavedAndLoadedBackAndAMissingFileRefused()
        {
            using (var folder = Songs())
            {
                var plugin = Plugin(folder);
                plugin.AddNewOptionCollectionItem();
                plugin.AddNewOptionCollectionItem();
                plugin.OptionCollection[0].Genre = "Jazz";
                plugin.OptionCollection[1].Category = "Hit";
                var file = Path.Combine(SimpleShufflePl.DefaultFolder, "test" + Resources.str_ShuffleExtension);
                Assert.True(plugin.SaveOptionCollection(file));

                var loaded = Plugin(folder);
                Assert.True(loaded.LoadOptionCollection(file));
                Assert.Equal("Jazz, (Unused)", loaded.OptionCollection.SmartInfo);
                Assert.Equal("Hit", loaded.OptionCollection[1].Category);
                Assert.Equal(3, loaded.OptionCollection[1].NumMatchingItems);

                Assert.False(loaded.LoadOptionCollection(Path.Combine(folder.Path, "missing.shfl")));
                Assert.Equal(2, loaded.OptionCollection.Count);
            }
        }

        [Fact]
        public void PlaylistIsShuffledForTheRunTimeFromMatchingSongs()
        {
            using (var folder = Songs())
            {
                var plugin = Plugin(folder);
                plugin.AddNewOptionCollectionItem();
                plugin.OptionCollection[0].Genre = "Rock";
                plugin.AddNewOptionCollectionItem();
                plugin.OptionCollection[1].Category = "Hit";

                var playlist = plugin.ShufflePlaylist(TimeSpan.FromSeconds(500));

                Assert.Equal(3, playlist.Count);
                Assert.True(playlist.Duration >= 500);
                Assert.Equal(3, playlist.Select(s => s.Artist).Distinct().Count());
                Assert.All(playlist, s => Assert.True(s.Genre == "Rock" || s.Category == "Hit"));
            }
        }

        [Fact]
        public void ShuffleGivesNothingWhenThePoolsRunDry()
        {
            using (var folder = Songs())
            {
                var plugin = Plugin(folder);
                plugin.AddNewOptionCollectionItem();
                plugin.OptionCollection[0].Genre = "Rock";

                Assert.Null(plugin.ShufflePlaylist(TimeSpan.FromSeconds(601)));
                Assert.Equal(3, plugin.ShufflePlaylist(TimeSpan.FromSeconds(600)).Count);
            }
        }
    }
}

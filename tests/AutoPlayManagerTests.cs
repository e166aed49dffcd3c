using System;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using GARNENO.AutoPlayManager;
using GARNENO.AutoPlayManager.EnhancedStatus;
using GARNENO.RadioStreaming;
using IxteRix.GlobalHelper;
using Xunit;

namespace PluginTests
{
    public class AutoPlayManagerTests
    {
        private static readonly DateTime Day = new DateTime(2024, 5, 6);

        /// <summary>The model with a storage, as Initialize leaves it, without the options.</summary>
        private static AutoPlayManagerModel Model()
        {
            return new AutoPlayManagerModel { Storage = new SchedulerStorage() };
        }

        private static Appointment Add(AutoPlayManagerModel model, string subject, int hour, SchedulerObject wrapped)
        {
            var apt = model.Storage.CreateAppointment(AppointmentType.Normal);
            apt.Subject = subject;
            apt.Start = Day.AddHours(hour);
            apt.Duration = TimeSpan.FromHours(1);
            apt.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] = wrapped;
            model.Storage.Appointments.Add(apt);
            return apt;
        }

        /// <summary>Saves the model's schedule and selects it in a second model holding another appointment.</summary>
        private static AutoPlayManagerModel SaveAndLoad(AutoPlayManagerModel model, Action<string> change = null)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".schedule");
            try
            {
                model.Save(file);
                Assert.True(new FileInfo(file).Length > 0);
                if (change != null) change(file);
                var loaded = Model();
                Add(loaded, "Replaced", 1, null);
                try
                {
                    loaded.SelectedItem = new FileDesc("test", file);
                }
                catch (Exception)
                {
                    // A schedule that cannot be read leaves the selection and the storage as they were.
                    Assert.Null(loaded.SelectedItem);
                    Assert.Equal("Replaced", loaded.Storage.Appointments.Items.Single().Subject);
                    return null;
                }
                return loaded;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ScheduleWithPlaylistAndShuffleIsSavedAndLoadedBack()
        {
            var model = Model();
            var playlist = new PlayList { new Song { Artist = "Alpha", Title = "A1", DurationSeconds = 200 } };
            playlist.CreationTime = Day;
            var morning = Add(model, "Morning", 8, new SchedulerObject(SchedulerObject.ObjectType.Playlist, playlist));
            morning.Description = "1 Item(s)";
            morning.Location = "Playlist";
            morning.LabelId = 2;
            Add(model, "Noon", 12, new SchedulerObject(SchedulerObject.ObjectType.Shuffle, "rock.shfl"));

            var items = SaveAndLoad(model).Storage.Appointments.Items.OrderBy(a => a.Start).ToList();

            Assert.Equal(new[] { "Morning", "Noon" }, items.Select(a => a.Subject));
            Assert.Equal(Day.AddHours(8), items[0].Start);
            Assert.Equal(Day.AddHours(9), items[0].End);
            Assert.Equal("1 Item(s)", items[0].Description);
            Assert.Equal("Playlist", items[0].Location);
            Assert.Equal(2, items[0].LabelId);
            var wrapped = (SchedulerObject)items[0].CustomFields[AutoPlayManagerModel.FieldWrappedObjectName];
            Assert.Equal(SchedulerObject.ObjectType.Playlist, wrapped.Type);
            Assert.Equal(Day, ((PlayList)wrapped.Object).CreationTime);
            Assert.Equal("A1", ((PlayList)wrapped.Object).Single().Title);
            wrapped = (SchedulerObject)items[1].CustomFields[AutoPlayManagerModel.FieldWrappedObjectName];
            Assert.Equal(SchedulerObject.ObjectType.Shuffle, wrapped.Type);
            Assert.Equal("rock.shfl", wrapped.Object);
        }

        [Fact]
        public void ScheduleThatCannotBeReadOrWrittenFails()
        {
            var model = Model();
            Add(model, "Version", 8, new SchedulerObject(SchedulerObject.ObjectType.Playlist, new Version(1, 0)));

            // A framework type that no schedule holds is refused, and so is a damaged file.
            Assert.Null(SaveAndLoad(model));
            Assert.Null(SaveAndLoad(Model(), file => File.WriteAllText(file, "no schedule")));
            Assert.ThrowsAny<IOException>(() => model.Save(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "x.schedule")));
        }

        [Fact]
        public void DueAndNextAppointmentAtAGivenTime()
        {
            var model = Model();
            var first = Add(model, "First", 10, null);
            var second = Add(model, "Second", 11, null);
            var halfPastTen = Day.AddHours(10.5);
            Appointment next;

            // Just after Play: the running one starts at once unless only at its startpoint.
            Assert.Same(first, model.GetDueAppointment(null, halfPastTen, false, out next));
            Assert.Same(second, next);
            Assert.Null(model.GetDueAppointment(null, halfPastTen, true, out next));
            Assert.Same(second, next);
            Assert.Same(first, model.GetDueAppointment(null, Day.AddHours(10), true, out next));

            // Later checks: only what started since the last one.
            Assert.Null(model.GetDueAppointment(halfPastTen.AddSeconds(-1), halfPastTen, false, out next));
            Assert.Same(second, model.GetDueAppointment(Day.AddHours(11).AddSeconds(-1), Day.AddHours(11), true, out next));
            Assert.Null(next);
        }

        [Fact]
        public void TimeToNextCountsHoursBeyondADay()
        {
            var status = new EnhancedStatusModel();
            Assert.Equal("", status.TimeToNext);

            status.TimeSpanToNext = new TimeSpan(1, 2, 3, 4);

            Assert.Contains("26:03:04", status.TimeToNext);
        }
    }
}

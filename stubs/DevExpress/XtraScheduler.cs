// Stand-in for DevExpress.XtraScheduler: appointments, their collections, labels, custom fields,
// recurrence and the localized messages. Plain classes without WPF types, so they load anywhere.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType
    {
        Normal,
        Pattern,
        Occurrence,
        ChangedOccurrence,
        DeletedOccurrence
    }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    public enum RecurrenceType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    /// <summary>How a pattern appointment repeats: every Periodicity days or weeks (on WeekDays), up to End.</summary>
    [Serializable]
    public class RecurrenceInfo
    {
        public RecurrenceType Type { get; set; }
        public int Periodicity { get; set; } = 1;
        public WeekDays WeekDays { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; } = DateTime.MaxValue;
    }

    /// <summary>One scheduled entry. Setting Start keeps the duration; setting End or Duration changes it.</summary>
    public class Appointment
    {
        private DateTime _start;

        internal Appointment(AppointmentType type)
        {
            Type = type;
            if (type == AppointmentType.Pattern) RecurrenceInfo = new RecurrenceInfo();
        }

        public AppointmentType Type { get; private set; }
        public bool IsOccurrence
        {
            get { return Type == AppointmentType.Occurrence || Type == AppointmentType.ChangedOccurrence || Type == AppointmentType.DeletedOccurrence; }
        }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public int LabelId { get; set; }
        public bool AllDay { get; set; }
        /// <summary>Set for pattern appointments; null otherwise.</summary>
        public RecurrenceInfo RecurrenceInfo { get; set; }
        public CustomFieldCollection CustomFields { get; } = new CustomFieldCollection();

        public DateTime Start
        {
            get { return _start; }
            set { End = value + Duration; _start = value; }
        }

        public DateTime End { get; set; }

        public TimeSpan Duration
        {
            get { return End - Start; }
            set { End = Start + value; }
        }

        public override string ToString()
        {
            return string.Format("{0:g} - {1:t}  {2}", Start, End, Subject);
        }
    }

    /// <summary>Values stored with an appointment under a name; a missing name reads as null.</summary>
    public class CustomFieldCollection
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object value; return _fields.TryGetValue(name, out value) ? value : null; }
            set { _fields[name] = value; }
        }
    }

    public class AppointmentBaseCollection : ObservableCollection<Appointment>
    {
    }

    /// <summary>A label an appointment refers to by its index (LabelId). The colour is kept as given.</summary>
    public class AppointmentLabel
    {
        public AppointmentLabel(object color, string displayName)
        {
            Color = color;
            DisplayName = displayName;
        }

        public object Color { get; set; }
        public string DisplayName { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public class AppointmentLabelCollection : Collection<AppointmentLabel>
    {
    }

    public class PersistentObjectsEventArgs : EventArgs
    {
        public PersistentObjectsEventArgs(IList<Appointment> objects)
        {
            Objects = objects;
        }

        public IList<Appointment> Objects { get; private set; }
    }

    public delegate void PersistentObjectsEventHandler(object sender, PersistentObjectsEventArgs e);

    /// <summary>The days the work-week view shows.</summary>
    public class WorkDaysCollection : List<WeekDays>
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class TimeZoneHelper
    {
    }

    public enum SchedulerStringId
    {
        MsgConflictingAppointments,
        MsgInvalidAppointmentDuration
    }
}

namespace DevExpress.XtraScheduler.Localization
{
    public static class SchedulerLocalizer
    {
        public static string GetString(SchedulerStringId id)
        {
            switch (id)
            {
                case SchedulerStringId.MsgConflictingAppointments:
                    return "This appointment overlaps other appointments.";
                default:
                    return "The end of the appointment must not be before its start.";
            }
        }
    }
}

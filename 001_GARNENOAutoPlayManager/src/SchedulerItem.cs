/*
 * Copies an appointment's times, texts, label, recurrence and the SchedulerObject in its
 * WrappedObject custom field into plain properties, and ToAppointment builds a storage appointment
 * from them again. AutoPlayManagerModel creates these when saving a schedule and calls
 * ToAppointment when loading one.
 */
using System;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;

namespace GARNENO.AutoPlayManager
{
    /// <summary>
    /// Serializable snapshot of one appointment, as kept in a SchedulerItemList.
    /// </summary>
    [Serializable]
    public class SchedulerItem
    {
        public SchedulerItem(Appointment apt)
        {
            Start = apt.Start;
            End = apt.End;
            AllDay = apt.AllDay;
            Subject = apt.Subject;
            Description = apt.Description;
            Location = apt.Location;
            LabelId = apt.LabelId;
            RecurrenceInfo = apt.RecurrenceInfo;
            // The as cast gives null when the field is empty or holds another type, so such a
            // snapshot carries no SchedulerObject.
            WrappedObject = apt.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] as SchedulerObject;
        }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public bool AllDay { get; private set; }
        public string Subject { get; private set; }
        public string Description { get; private set; }
        public string Location { get; private set; }
        public int LabelId { get; private set; }
        /// <summary>
        /// Null unless the appointment recurs.
        /// </summary>
        public RecurrenceInfo RecurrenceInfo { get; private set; }
        public SchedulerObject WrappedObject { get; private set; }

        /// <summary>
        /// A new appointment of the storage with the snapshot's values; it is not added to the storage.
        /// </summary>
        public Appointment ToAppointment(SchedulerStorage storage)
        {
            // A stored recurrence makes a Pattern appointment; without one the appointment is
            // Normal.
            var apt = storage.CreateAppointment(RecurrenceInfo != null ? AppointmentType.Pattern : AppointmentType.Normal);
            apt.Start = Start;
            apt.End = End;
            apt.AllDay = AllDay;
            apt.Subject = Subject;
            apt.Description = Description;
            apt.Location = Location;
            apt.LabelId = LabelId;
            if (RecurrenceInfo != null) apt.RecurrenceInfo = RecurrenceInfo;
            // A null WrappedObject is written back as well; StartAppointment then plays nothing,
            // and the view shows the playlist image.
            apt.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] = WrappedObject;
            return apt;
        }
    }
}

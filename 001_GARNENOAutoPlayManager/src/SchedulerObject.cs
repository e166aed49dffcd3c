/*
 * Wraps a playlist or shuffle payload with its kind and a run id for storage in a schedule.
 */
using System;
using DevExpress.XtraScheduler;



namespace GARNENO.AutoPlayManager
{
    [Serializable()]
    public class SchedulerObject
    {
        public enum ObjectType
        {
            Playlist,
            Shuffle
        }

		public SchedulerObject(ObjectType type, object obj)
        {
            Object = obj;
            Type = type;
        }

        public Guid MyRunId { get; set; }
        public object Object { get; private set; }
        public ObjectType Type { get; set; }
    }
}

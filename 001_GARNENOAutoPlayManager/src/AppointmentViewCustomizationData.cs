using System.Windows.Media;
using DevExpress.Xpf.Scheduler;

namespace GARNENO.AutoPlayManager
{
    /// <summary>
    /// What an appointment is shown with besides its own values: the image of its kind.
    /// </summary>
    public class AppointmentViewCustomizationData
    {
        private readonly AppointmentViewInfo _viewInfo;

        public AppointmentViewCustomizationData(AutoPlayManagerView view, AppointmentViewInfo viewInfo)
        {
            _viewInfo = viewInfo;
        }

        /// <summary>
        /// The shuffle image for a shuffle document, else the playlist image.
        /// </summary>
        public ImageSource SourceImage
        {
            get
            {
                var wrapper = _viewInfo.Appointment.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] as SchedulerObject;
                return wrapper != null && wrapper.Type == SchedulerObject.ObjectType.Shuffle
                    ? AutoPlayManagerView.ShuffleImage
                    : AutoPlayManagerView.PlaylistImage;
            }
        }
    }
}

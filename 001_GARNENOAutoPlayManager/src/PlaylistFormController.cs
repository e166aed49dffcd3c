/*
 * Appointment-form controller for the scheduler that only passes the control and appointment to
 * the DevExpress base constructor, adding no behavior of its own.
 */
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraScheduler;
using DevExpress.Xpf.Scheduler;
using DevExpress.Xpf.Scheduler.UI;
using GARNENO.AutoPlayManager.Options;
using GARNENO.AutoPlayManager.Properties;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager
{
    public class PlaylistFormController : AppointmentFormController
    {
        public PlaylistFormController(SchedulerControl control, Appointment apt)
            : base(control, apt) {
         
            
        }
    }
}

/*
 * Edits one scheduler appointment in a form that shows the standard appointment fields plus a
 * recurrence panel. The constructor builds a PlaylistFormController around the appointment and a
 * recurrence controller on top of it; the XAML handlers validate input against that controller.
 * Nothing is written back until OK is clicked: OK checks for conflicts and an empty subject,
 * applies the recurrence, commits the changes and closes the form. Cancel closes without
 * committing, and Delete removes the appointment only if it already exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraScheduler;
using DevExpress.Xpf.Scheduler;
using DevExpress.Xpf.Scheduler.UI;
using DevExpress.XtraScheduler.Localization;
using DevExpress.Xpf.Editors;
using System.Globalization;
using GARNENO.RadioStreaming;
using DevExpress.Xpf.Core;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager {
	public partial class SchedulerItemForm : UserControl {
		readonly SchedulerControl _control;
		readonly Appointment _appointment;
		readonly AppointmentFormController _controller;
		readonly RecurrenceVisualController _recurrenceVisualController;

	    public FilePool ObjectList { get; set; }
        

		public SchedulerItemForm(SchedulerControl control, Appointment appointment) {
            ObjectList = new FilePool();

			this._control = control;
			this._appointment = appointment;
			// Control and Appointment read the fields assigned just above, so these assignments
			// must come first or the controller would get nulls.
			this._controller = new PlaylistFormController(Control, Appointment);
			this._recurrenceVisualController = new RecurrenceVisualController(Controller);
			// Turning off the yearly and none options leaves the recurrence panel without a choice
			// that clears recurrence.
			this.RecurrenceVisualController.EnableYearlyRecurrence = false;
			this.RecurrenceVisualController.EnableWeeklyRecurrence = true;
			this.RecurrenceVisualController.EnableNoneRecurrence = false;

			// Both controllers exist before InitializeComponent, so their properties are not null
			// while the markup loads.
			InitializeComponent();
			Loaded += new RoutedEventHandler(OnLoaded);

		}

		public SchedulerControl Control { get { return _control; } }
		public Appointment Appointment { get { return _appointment; } }
		public AppointmentFormController Controller { get { return _controller; } }

		protected internal bool IsNewAppointment {
			// Also counts as new when there is no controller.
			get { return _controller == null || _controller.IsNewAppointment; }
		}

		public string TimeEditMask {
			// Follows the current culture, for example "h:mm:ss tt" for en-US.
			get { return CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern; }
		}

		public RecurrenceVisualController RecurrenceVisualController {
			get { return _recurrenceVisualController; }
		}

		public bool ShouldShowRecurrence {
			get {
				// A single occurrence of a series never gets its own recurrence editor.
				return !Appointment.IsOccurrence && Controller.ShouldShowRecurrenceButton;
			}
		}

		public TimeZoneHelper TimeZoneHelper {
			get { return Controller.TimeZoneHelper; }
		}


        //===============AutoPlayManager=============================
        public bool CanEditEndTime
        {
            get
            {
                SchedulerObject wrapper = Appointment.CustomFields[AutoPlayManagerModel.FieldWrappedObjectName] as SchedulerObject;
                // Returns false only when the custom field holds a SchedulerObject of type
                // Playlist; a missing field or a Shuffle object allows editing.
                return wrapper == null || wrapper.Type != SchedulerObject.ObjectType.Playlist;
            }
        }


		void OnLoaded(object sender, RoutedEventArgs e) {
			Size clientSize = SchedulerFormBehavior.GetSize(this);
			// Widens the form by the recurrence grid's width; a NaN height leaves the height to
			// automatic sizing.
			SchedulerFormBehavior.SetSize(this, new Size(clientSize.Width + recurrenceGrid.Width, double.NaN));
		}

		void OnOkButtonClick(object sender, RoutedEventArgs e) {

			if (!_controller.IsConflictResolved()) {
				DXMessageBox.Show(SchedulerLocalizer.GetString(SchedulerStringId.MsgConflictingAppointments), Properties.Resources.str_Calendar, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
            if (string.IsNullOrEmpty(_controller.Subject))
            {
				DXMessageBox.Show(Properties.Resources.str_InvalidePlaylist, Properties.Resources.str_Calendar, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			// The recurrence must be applied before ApplyChanges so that it is part of the
			// committed edit.
			if (ShouldShowRecurrence)
				RecurrenceVisualController.ApplyRecurrence();
			Controller.ApplyChanges();
			SchedulerFormBehavior.Close(this, true);
		}

		void OnCancelButtonClick(object sender, RoutedEventArgs e) {
			SchedulerFormBehavior.Close(this, false);
		}

		void OnDeleteButtonClick(object sender, RoutedEventArgs e) {
			// An appointment that was never saved has nothing to delete, so the form stays open.
			if (IsNewAppointment)
				return;
			Controller.DeleteAppointment();
			SchedulerFormBehavior.Close(this, false);
		}

		protected override void OnVisualParentChanged(DependencyObject oldParent) {
			base.OnVisualParentChanged(oldParent);
			// A null old parent means the form was just attached, so the caption is set once on
			// first display.
			if (oldParent == null)
				UpdateContainerCaption(Controller.Subject);
		}


		void UpdateContainerCaption(string subject) {
			SchedulerFormBehavior.SetTitle(this, Controller.IsNewAppointment ? Properties.Resources.str_NewAppointment : string.Format(Properties.Resources.str_fmt_Edit, Appointment.Subject));
		}


#region Validation
		void OnEdtEndTimeValidate(object sender, ValidationEventArgs e) {
			if (e.Value == null)
				return;
			// Only the time of day comes from the edited value; both dates and the start time are
			// read from the controller.
			e.IsValid = IsValidInterval(Controller.Start.Date, Controller.Start.TimeOfDay, Controller.End.Date, ((DateTime)e.Value).TimeOfDay);
			e.ErrorContent = SchedulerLocalizer.GetString(SchedulerStringId.MsgInvalidAppointmentDuration);
		}

		void OnEdtEndDateValidate(object sender, ValidationEventArgs e) {
			if (e.Value == null)
				return;
			e.IsValid = IsValidInterval(Controller.Start.Date, Controller.Start.TimeOfDay, (DateTime)e.Value, Controller.End.TimeOfDay);
			e.ErrorContent = SchedulerLocalizer.GetString(SchedulerStringId.MsgInvalidAppointmentDuration);
		}

		void OnValidateUser(object sender, ValidationEventArgs e) {
			if (e.Value == null)
				return;
			// A value that is not a string becomes null through the as-cast and so passes.
			e.IsValid = (e.Value as string) != "";
			e.ErrorContent = Properties.Resources.str_InvalideSubject;
		}

		protected internal virtual bool IsValidInterval(DateTime startDate, TimeSpan startTime, DateTime endDate, TimeSpan endTime) {
			return AppointmentFormController.ValidateInterval(startDate, startTime, endDate, endTime);
		}
#endregion
	}
}

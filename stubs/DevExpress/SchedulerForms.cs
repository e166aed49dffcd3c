// Stand-in for DevExpress.Xpf.Scheduler.UI: what an appointment edit form builds on. The form
// controller copies an appointment's values in and, on ApplyChanges, back; the form behaviour works
// on the plain window that SchedulerControl.ShowEditAppointmentForm shows the form in.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler.UI
{
    /// <summary>
    /// The edited values of one appointment. Moving the start keeps the duration. Display dates and
    /// times are the date and time-of-day parts of Start and End.
    /// </summary>
    public class AppointmentFormController : INotifyPropertyChanged
    {
        private readonly SchedulerStorage _storage;
        private readonly Appointment _apt;
        private DateTime _start;
        private DateTime _end;

        public AppointmentFormController(SchedulerControl control, Appointment apt)
        {
            _storage = control.Storage;
            _apt = apt;
            _start = apt.Start;
            _end = apt.End;
            Subject = apt.Subject;
            AllDay = apt.AllDay;
            var labels = _storage.Appointments.Labels;
            if (apt.LabelId >= 0 && apt.LabelId < labels.Count) Label = labels[apt.LabelId];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Subject { get; set; }
        public bool AllDay { get; set; }
        public AppointmentLabel Label { get; set; }
        public bool IsNewAppointment { get { return !_storage.Appointments.Items.Contains(_apt); } }
        public bool ShouldShowRecurrenceButton { get { return true; } }
        public TimeZoneHelper TimeZoneHelper { get; } = new TimeZoneHelper();

        public DateTime Start
        {
            get { return _start; }
            set { _end = value + (_end - _start); _start = value; Changed(); }
        }

        public DateTime End
        {
            get { return _end; }
            set { _end = value; Changed(); }
        }

        public DateTime DisplayStartDate { get { return Start.Date; } set { Start = value.Date + Start.TimeOfDay; } }
        public DateTime DisplayStartTime { get { return Start; } set { Start = Start.Date + value.TimeOfDay; } }
        public DateTime DisplayEndDate { get { return End.Date; } set { End = value.Date + End.TimeOfDay; } }
        public DateTime DisplayEndTime { get { return End; } set { End = End.Date + value.TimeOfDay; } }

        private void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>Overlapping appointments are allowed, so there is never a conflict to resolve.</summary>
        public bool IsConflictResolved()
        {
            return true;
        }

        /// <summary>Copies the edited values to the appointment; a new appointment is added to the storage.</summary>
        public void ApplyChanges()
        {
            bool isNew = IsNewAppointment;
            _apt.Subject = Subject;
            _apt.AllDay = AllDay;
            _apt.Start = Start;
            _apt.End = End;
            if (Label != null) _apt.LabelId = _storage.Appointments.Labels.IndexOf(Label);
            if (isNew) _storage.Appointments.Add(_apt);
            else _storage.OnChanged(new[] { _apt });
        }

        public void DeleteAppointment()
        {
            _storage.Appointments.Remove(_apt);
        }

        public static bool ValidateInterval(DateTime startDate, TimeSpan startTime, DateTime endDate, TimeSpan endTime)
        {
            return endDate.Date + endTime >= startDate.Date + startTime;
        }
    }

    /// <summary>
    /// The recurrence part of an edit form. Its list binds no recurrence settings, so there is no
    /// new pattern to apply: the appointment keeps the recurrence it has.
    /// </summary>
    public class RecurrenceVisualController
    {
        public RecurrenceVisualController(AppointmentFormController controller)
        {
        }

        public bool EnableYearlyRecurrence { get; set; }
        public bool EnableWeeklyRecurrence { get; set; }
        public bool EnableNoneRecurrence { get; set; }

        public void ApplyRecurrence()
        {
        }
    }

    /// <summary>Size, title and closing of the window an edit form is shown in.</summary>
    public static class SchedulerFormBehavior
    {
        public static Size GetSize(FrameworkElement form)
        {
            return new Size(form.ActualWidth, form.ActualHeight);
        }

        /// <summary>NaN leaves that side to the content.</summary>
        public static void SetSize(FrameworkElement form, Size size)
        {
            form.Width = size.Width;
            form.Height = size.Height;
        }

        public static void SetTitle(FrameworkElement form, string title)
        {
            var window = Window.GetWindow(form);
            if (window != null) window.Title = title;
        }

        public static void Close(FrameworkElement form, bool applied)
        {
            var window = Window.GetWindow(form);
            if (window != null) window.DialogResult = applied;
        }
    }

    /// <summary>A drop-down of the scheduler's appointment labels; EditValue is the chosen AppointmentLabel.</summary>
    public class AppointmentLabelEdit : ComboBox
    {
        public static readonly DependencyProperty SchedulerControlProperty = DependencyProperty.Register("SchedulerControl",
            typeof(SchedulerControl), typeof(AppointmentLabelEdit),
            new PropertyMetadata(null, (d, e) => ((ComboBox)d).ItemsSource = (e.NewValue as SchedulerControl)?.Storage.Appointments.Labels));

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object),
            typeof(AppointmentLabelEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBox)d).SelectedItem = e.NewValue));

        public AppointmentLabelEdit()
        {
            DisplayMemberPath = "DisplayName";
        }

        public SchedulerControl SchedulerControl
        {
            get { return (SchedulerControl)GetValue(SchedulerControlProperty); }
            set { SetValue(SchedulerControlProperty, value); }
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            SelectedItem = EditValue;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (ItemsSource != null) EditValue = SelectedItem;
        }
    }
}

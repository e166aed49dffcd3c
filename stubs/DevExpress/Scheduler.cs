// Stand-in for DevExpress.Xpf.Scheduler: the storage of appointments (a plain class that loads without
// WPF), the scheduler control as a plain list of its appointments sorted by start, its views, events,
// UI commands and the drag data that grids hand to it. No calendar rendering.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler
{
    /// <summary>Keeps the appointments and the labels, and announces insertions, changes and deletions.</summary>
    public class SchedulerStorage
    {
        public SchedulerStorage()
        {
            Appointments = new AppointmentStorage(this);
        }

        public AppointmentStorage Appointments { get; private set; }

        public event PersistentObjectsEventHandler AppointmentsInserted;
        public event PersistentObjectsEventHandler AppointmentsChanged;
        public event PersistentObjectsEventHandler AppointmentsDeleted;

        public Appointment CreateAppointment(AppointmentType type)
        {
            return new Appointment(type);
        }

        internal void Raise(PersistentObjectsEventHandler handler, IList<Appointment> appointments)
        {
            if (handler != null && appointments.Count > 0) handler(this, new PersistentObjectsEventArgs(appointments));
        }

        internal void OnInserted(IList<Appointment> a) { Raise(AppointmentsInserted, a); }
        internal void OnChanged(IList<Appointment> a) { Raise(AppointmentsChanged, a); }
        internal void OnDeleted(IList<Appointment> a) { Raise(AppointmentsDeleted, a); }
    }

    public class AppointmentStorage
    {
        private readonly SchedulerStorage _storage;

        internal AppointmentStorage(SchedulerStorage storage)
        {
            _storage = storage;
        }

        public AppointmentBaseCollection Items { get; } = new AppointmentBaseCollection();
        public AppointmentLabelCollection Labels { get; } = new AppointmentLabelCollection();

        public void Add(Appointment apt)
        {
            Items.Add(apt);
            _storage.OnInserted(new[] { apt });
        }

        public void Remove(Appointment apt)
        {
            if (Items.Remove(apt)) _storage.OnDeleted(new[] { apt });
        }

        public void Clear()
        {
            var removed = Items.ToList();
            Items.Clear();
            _storage.OnDeleted(removed);
        }
    }

    /// <summary>Appointments dragged onto the scheduler; the one at PrimaryAppointmentIndex lands at the drop time.</summary>
    public class SchedulerDragData
    {
        public SchedulerDragData(AppointmentBaseCollection appointments, int primaryAppointmentIndex)
        {
            Appointments = appointments;
            PrimaryAppointmentIndex = primaryAppointmentIndex;
        }

        public AppointmentBaseCollection Appointments { get; private set; }
        public int PrimaryAppointmentIndex { get; private set; }
    }

    public enum SchedulerViewType
    {
        Day,
        WorkWeek,
        Week,
        Month,
        Timeline
    }

    public class SchedulerViewBase
    {
    }

    public class DayView : SchedulerViewBase
    {
        public List<TimeRuler> TimeRulers { get; } = new List<TimeRuler> { new TimeRuler() };
    }

    public class TimeRuler
    {
        public bool ShowCurrentTime { get; set; }
    }

    /// <summary>What an appointment is shown with; CustomViewInfo is free for the application.</summary>
    public class AppointmentViewInfo
    {
        public AppointmentViewInfo(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
        public object CustomViewInfo { get; set; }

        public override string ToString()
        {
            return Appointment.ToString();
        }
    }

    public class AppointmentViewInfoCustomizingEventArgs : EventArgs
    {
        public AppointmentViewInfoCustomizingEventArgs(AppointmentViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }

        public AppointmentViewInfo ViewInfo { get; private set; }
    }

    public class AppointmentDragEventArgs : EventArgs
    {
        public AppointmentDragEventArgs(Appointment editedAppointment)
        {
            EditedAppointment = editedAppointment;
        }

        public Appointment EditedAppointment { get; private set; }
        public bool Allow { get; set; } = true;
        public bool Handled { get; set; }
    }

    public class AppointmentOperationEventArgs : EventArgs
    {
        public AppointmentOperationEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
        public bool Allow { get; set; } = true;
    }

    public class EditAppointmentFormEventArgs : EventArgs
    {
        public EditAppointmentFormEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
        /// <summary>The form to show; none is shown while it is null.</summary>
        public Control Form { get; set; }
        public bool AllowResize { get; set; } = true;
    }

    public delegate void AppointmentDragEventHandler(object sender, AppointmentDragEventArgs e);
    public delegate void AppointmentOperationEventHandler(object sender, AppointmentOperationEventArgs e);
    public delegate void EditAppointmentFormEventHandler(object sender, EditAppointmentFormEventArgs e);
    public delegate void AppointmentViewInfoCustomizingEventHandler(object sender, AppointmentViewInfoCustomizingEventArgs e);

    /// <summary>
    /// The scheduler as a plain list of its storage's appointments, earliest first. A double click
    /// opens the edit form of the appointment.
    /// </summary>
    public class SchedulerControl : ListBox
    {
        private readonly DayView _dayView = new DayView();
        private readonly SchedulerViewBase _otherView = new SchedulerViewBase();
        private SchedulerViewType _activeViewType;

        public SchedulerControl()
        {
            Storage = new SchedulerStorage();
            ItemsSource = Storage.Appointments.Items;
            Items.SortDescriptions.Add(new SortDescription("Start", ListSortDirection.Ascending));
            Storage.AppointmentsChanged += (s, e) => Items.Refresh();
            MouseDoubleClick += (s, e) =>
            {
                if (SelectedItem is Appointment apt) ShowEditAppointmentForm(apt);
            };
        }

        public SchedulerStorage Storage { get; private set; }
        public WorkDaysCollection WorkDays { get; } = new WorkDaysCollection();

        public SchedulerViewType ActiveViewType
        {
            get { return _activeViewType; }
            set
            {
                if (_activeViewType == value) return;
                _activeViewType = value;
                ActiveViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SchedulerViewBase ActiveView
        {
            // Week, Month and Timeline all share one plain SchedulerViewBase in this stub, while
            // DevExpress returns its own view object for each of these view types.
            get { return _activeViewType <= SchedulerViewType.WorkWeek ? _dayView : _otherView; }
        }

        public event EventHandler ActiveViewChanged;
        public event AppointmentDragEventHandler AppointmentDrop;
        /// <summary>
        /// This stub never raises the event, because it has no resizing. DevExpress raises it when
        /// the user starts to resize an appointment, and setting Allow to false there stops the
        /// resize.
        /// </summary>
        public event AppointmentOperationEventHandler AllowAppointmentResize;
        public event EditAppointmentFormEventHandler EditAppointmentFormShowing;
        public event AppointmentViewInfoCustomizingEventHandler AppointmentViewInfoCustomizing;

        /// <summary>Asks the AppointmentDrop handlers whether the dropped appointment may be placed.</summary>
        public bool RaiseAppointmentDrop(Appointment apt)
        {
            var e = new AppointmentDragEventArgs(apt);
            AppointmentDrop?.Invoke(this, e);
            return e.Allow;
        }

        /// <summary>Lets the EditAppointmentFormShowing handlers supply the form and shows it in a modal window.</summary>
        public void ShowEditAppointmentForm(Appointment apt)
        {
            var e = new EditAppointmentFormEventArgs(apt);
            EditAppointmentFormShowing?.Invoke(this, e);
            // When no handler sets Form, DevExpress shows its built-in appointment form, while
            // this stub shows nothing.
            if (e.Form == null) return;
            new Window
            {
                Content = e.Form,
                Owner = Window.GetWindow(this),
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = e.AllowResize ? ResizeMode.CanResize : ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            }.ShowDialog();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var info = new AppointmentViewInfo((Appointment)item);
            AppointmentViewInfoCustomizing?.Invoke(this, new AppointmentViewInfoCustomizingEventArgs(info));
            base.PrepareContainerForItemOverride(element, info);
        }
    }

    /// <summary>The commands of the scheduler's bars; each takes the SchedulerControl as its parameter.</summary>
    public class SchedulerUICommand
    {
        /// <summary>
        /// In this stub the navigation, go-to-today, zoom and grouping commands all share this
        /// no-op, whereas DevExpress's scheduler commands act on the control. CanExecute also
        /// always returns true here.
        /// </summary>
        private static readonly ICommand Nothing = new Command(c => { });

        public ICommand NavigateViewBackward { get { return Nothing; } }
        public ICommand NavigateViewForward { get { return Nothing; } }
        public ICommand GotoToday { get { return Nothing; } }
        public ICommand ViewZoomIn { get { return Nothing; } }
        public ICommand ViewZoomOut { get { return Nothing; } }
        public ICommand SwitchToGroupByNone { get { return Nothing; } }
        public ICommand SwitchToGroupByDate { get { return Nothing; } }
        public ICommand SwitchToGroupByResource { get { return Nothing; } }
        public ICommand SwitchToDayView { get; } = new Command(c => c.ActiveViewType = SchedulerViewType.Day);
        public ICommand SwitchToWorkWeekView { get; } = new Command(c => c.ActiveViewType = SchedulerViewType.WorkWeek);
        public ICommand SwitchToMonthView { get; } = new Command(c => c.ActiveViewType = SchedulerViewType.Month);
        public ICommand SwitchToTimelineView { get; } = new Command(c => c.ActiveViewType = SchedulerViewType.Timeline);

        private class Command : ICommand
        {
            private readonly Action<SchedulerControl> _action;

            public Command(Action<SchedulerControl> action)
            {
                _action = action;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                if (parameter is SchedulerControl control) _action(control);
            }
        }
    }
}

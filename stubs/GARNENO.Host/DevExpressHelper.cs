// Stand-in for the maker's IxteRix.DevExpressHelper: dragging grid rows onto a scheduler, with plain
// WPF drag and drop. A row dropped on the scheduler becomes the appointments that the obtain delegate
// makes of it, placed at the end of the appointment it is dropped on, or else at the current minute.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;

namespace IxteRix.DevExpressHelper
{
    public class GridToScheduleDragDropManager
    {
        private readonly Func<GridControl, int, SchedulerDragData> _obtain;
        private readonly GridControl _grid;
        private readonly SchedulerControl _scheduler;
        private Point _pressedAt;
        private int _pressedRow = -1;
        private int _draggedRow;

        /// <param name="multiSelect">Passed as false by every caller; one row is dragged at a time here.</param>
        public GridToScheduleDragDropManager(Func<GridControl, int, SchedulerDragData> obtain, GridControl grid,
            SchedulerControl scheduler, bool multiSelect)
        {
            _obtain = obtain;
            _grid = grid;
            _scheduler = scheduler;
            grid.PreviewMouseLeftButtonDown += OnGridMouseDown;
            grid.PreviewMouseMove += OnGridMouseMove;
            scheduler.AllowDrop = true;
            scheduler.Drop += OnSchedulerDrop;
        }

        /// <summary>While false, rows are neither dragged nor dropped.</summary>
        public bool IsEnabled { get; set; } = true;

        private void OnGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            _pressedAt = e.GetPosition(_grid);
            var row = ItemsControl.ContainerFromElement(_grid, e.OriginalSource as DependencyObject);
            _pressedRow = row == null ? -1 : _grid.ItemContainerGenerator.IndexFromContainer(row);
        }

        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            if (!IsEnabled || _pressedRow < 0 || e.LeftButton != MouseButtonState.Pressed) return;
            // A control inside the row that holds the mouse (a slider, a button) keeps it.
            if (Mouse.Captured != null && Mouse.Captured != _grid) return;
            var moved = e.GetPosition(_grid) - _pressedAt;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            _draggedRow = _pressedRow;
            _pressedRow = -1;
            DragDrop.DoDragDrop(_grid, new DataObject(typeof(GridToScheduleDragDropManager), this), DragDropEffects.Copy);
        }

        private void OnSchedulerDrop(object sender, DragEventArgs e)
        {
            if (!IsEnabled || e.Data.GetData(typeof(GridToScheduleDragDropManager)) != this) return;
            e.Handled = true;
            var data = _obtain(_grid, _draggedRow);
            if (data == null || data.Appointments.Count == 0) return;

            var target = ItemsControl.ContainerFromElement(_scheduler, e.OriginalSource as DependencyObject);
            var now = DateTime.Now;
            var dropTime = target != null
                ? ((Appointment)_scheduler.ItemContainerGenerator.ItemFromContainer(target)).End
                : now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMinute));
            var offset = dropTime - data.Appointments[data.PrimaryAppointmentIndex].Start;

            foreach (var apt in data.Appointments)
            {
                apt.Start += offset;
                if (_scheduler.RaiseAppointmentDrop(apt)) _scheduler.Storage.Appointments.Add(apt);
            }
        }
    }
}

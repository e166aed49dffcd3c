// Stand-in for the host program's standard dialogs (GARNENO.StandardDialogs): the progress window,
// a title line over a progress bar and a Cancel button that runs the caller's cancel callback.
using System;
using System.Windows;
using System.Windows.Controls;

namespace GARNENO.StandardDialogs
{
    public class ProgressDialog : Window
    {
        private readonly TextBlock _title = new TextBlock();
        private readonly ProgressBar _bar = new ProgressBar { Height = 18, Margin = new Thickness(0, 6, 0, 6) };
        private readonly int _step;

        public ProgressDialog(string title, int minimum, int maximum, int step, Action cancel)
        {
            Title = title;
            _step = step;
            _bar.Minimum = minimum;
            _bar.Maximum = maximum;
            _bar.Value = minimum;
            var button = new Button { Content = "Cancel", IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            button.Click += (s, e) =>
            {
                button.IsEnabled = false;
                if (cancel != null) cancel();
            };
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(_title);
            panel.Children.Add(_bar);
            panel.Children.Add(button);
            Content = panel;
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>The line above the progress bar.</summary>
        public string ProgressTitle
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        /// <summary>Moves the bar on by the given number of steps.</summary>
        public void IncrementProgress(int steps)
        {
            _bar.Value = Math.Min(_bar.Maximum, _bar.Value + steps * _step);
        }
    }
}

using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using IxteRix.GlobalHelper;
using Microsoft.Win32;
using DevExpress.Xpf.Core;

namespace GARNENO.SimpleShufflePL.Dialogs
{
    /// <summary>
    /// The shuffle options window.
    /// </summary>
    public partial class ShuffleOptionsWindow
    {
        #region Constants

        /// <summary>
        /// The name of the last shuffle options file.
        /// </summary>
        private const string LastShuffleName = "LastShuffle.tmp";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ShuffleOptionsWindow"/> class.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="showRuntime">if set to <c>true</c> shows the runtime info.</param>
        public ShuffleOptionsWindow(SimpleShufflePl dataModel, bool showRuntime = false)
        {
            // Hidden rather than Collapsed keeps the runtime row's space in the layout. This value
            // also picks the window title in OnWindowLoaded, so the constructor flag alone decides
            // between the two modes.
            RunTimeVisibility = showRuntime ? Visibility.Visible : Visibility.Hidden;
            ShufflePictureVisibility = showRuntime ? Visibility.Hidden : Visibility.Visible;

            // Create in playlist mode, Start in shuffle-only mode; the underscore in the resource
            // strings marks the access key.
            OkText = showRuntime ? Properties.Resources.str_Create : Properties.Resources.str_Start;
            // Default target runtime of one hour: the four-argument constructor takes days, hours,
            // minutes, seconds.
            RunTime = new TimeSpan(0, 1, 0, 0);

            // try to load the last shuffle definitions
            dataModel.LoadOptionCollection(Path.Combine(SimpleShufflePl.DefaultFolder, LastShuffleName));
            // These properties raise no change notification and the XAML binds to the window
            // itself, so every value the bindings read has to be set before InitializeComponent;
            // later assignments would not reach the UI.
            DataModel = dataModel;
            InitializeComponent();
        }

        /// <summary>
        /// Called when the window is loaded.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The title follows the mode chosen in the constructor.
            Title = RunTimeVisibility == Visibility.Visible
                        ? Properties.Resources.str_GeneratePlaylist
                        : Properties.Resources.str_ShuffleOptions;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the data model.
        /// </summary>
        /// <value>The data model.</value>
        public SimpleShufflePl DataModel { get; set; }

        /// <summary>
        /// Gets or sets the runtime for this playlist generation.
        /// </summary>
        /// <value>The runtime.</value>
        public TimeSpan RunTime { get; set; }

        /// <summary>
        /// Gets the ok text.
        /// </summary>
        /// <value>The ok text.</value>
        public string OkText { get; set; }

        /// <summary>
        /// Gets the run time visibility.
        /// </summary>
        /// <value>The run time visibility.</value>
        public Visibility RunTimeVisibility { get; set; }

        /// <summary>
        /// Gets the shuffle picture visibility.
        /// </summary>
        /// <value>The shuffle picture visibility.</value>
        public Visibility ShufflePictureVisibility { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Called when the window is closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // try to save the last options
            DataModel.SaveOptionCollection(Path.Combine(SimpleShufflePl.DefaultFolder, LastShuffleName));
        }

        /// <summary>
        /// Handles the Click event of the ButtonOkClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Do not allow empty collections
            if (!DataModel.CanStart)
            {
                // The window stays open because DialogResult is not set, so the user can correct
                // the options.
                DXMessageBox.Show(Properties.Resources.str_OneOrMoreShuffleEmpty,
                                Properties.Resources.str_Shuffle, MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
                return;
            }

            // Setting DialogResult closes the window, which also runs OnClosing and stores the
            // options in the last-shuffle file. WPF allows this only when the window was shown
            // with ShowDialog.
            DialogResult = true;
        }

        /// <summary>
        /// Loads the option collection.
        /// </summary>
        private void LoadOptionCollection()
        {
            // The filter shows the document name with the extension in parentheses, then the
            // pattern "*" followed by the extension resource.
            OpenFileDialog dialog = new OpenFileDialog
                {
                    Filter = string.Format("{0} ({1})|*{2}", Properties.Resources.str_ShuffleOptionsDocName, Properties.Resources.str_ShuffleExtension, Properties.Resources.str_ShuffleExtension),
                    InitialDirectory = SimpleShufflePl.DefaultFolder,
                    Title = Properties.Resources.str_LoadShuffleCaption
                };

            // if the dialog result is false, just leave
            if (!dialog.ShowDialog(this).Value)
            {
                // Cancel leaves the current options untouched.
                return;
            }

            // not false? Then load the doc....
            DataModel.LoadOptionCollection(dialog.FileName);
        }

        /// <summary>
        /// Saves the option collection.
        /// </summary>
        private void SaveOptionCollection()
        {
            SaveFileDialog dialog = new SaveFileDialog
                {
                    Filter = string.Format("{0} ({1})|*{2}", Properties.Resources.str_ShuffleOptionsDocName, Properties.Resources.str_ShuffleExtension, Properties.Resources.str_ShuffleExtension),
                    InitialDirectory = SimpleShufflePl.DefaultFolder,
                    DefaultExt = Properties.Resources.str_ShuffleExtension,
                    Title = Properties.Resources.str_SaveShuffleCaption
                };

            // if the dialog result is false, just leave
            if (!dialog.ShowDialog(this).Value)
            {
                // Cancel writes nothing.
                return;
            }

            // not false? Then save the doc....
            DataModel.SaveOptionCollection(dialog.FileName);
        }

        /// <summary>
        /// Clears the option collection.
        /// </summary>
        private void NewOptionCollection()
        {
            // Any answer other than No goes on to clear the options.
            if (DXMessageBox.Show(
                Properties.Resources.str_ClearCurrentShuffle,
                Properties.Resources.str_Shuffle,
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            DataModel.NewOptionCollection();
        }

        #region Commands

        /// <summary>
        /// Handles the Executed event of the CommandBinding control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Access is checked here rather than in CanExecute, so every button stays enabled and
            // a denied command does nothing. The edit flag is assigned its own value, leaving the
            // edit state as it was.
            if (!SimpleShufflePl.CheckAccess(e.Command as RoutedUICommand))
            {
                DataModel.IsEditEnabled = DataModel.IsEditEnabled;
                return;
            }

            // Edit
            if (e.Command.Equals(SimpleShufflePlCommands.cmdEdit))
            {
                // The Edit check item reads this flag through a one-way binding.
                DataModel.IsEditEnabled = !DataModel.IsEditEnabled;
                e.Handled = true;
                return;
            }

            // Load
            if (e.Command.Equals(SimpleShufflePlCommands.cmdLoad))
            {
                LoadOptionCollection();
                e.Handled = true;
                return;
            }

            // Save
            if (e.Command.Equals(SimpleShufflePlCommands.cmdSave))
            {
                SaveOptionCollection();
                e.Handled = true;
                return;
            }

            // New
            if (e.Command.Equals(SimpleShufflePlCommands.cmdNew))
            {
                NewOptionCollection();
                e.Handled = true;
                return;
            }

            // New Item
            if (e.Command.Equals(SimpleShufflePlCommands.cmdNewItem))
            {
                DataModel.AddNewOptionCollectionItem();
                e.Handled = true;
                return;
            }

            // Delete
            if (e.Command.Equals(SimpleShufflePlCommands.cmdDeleteItem))
            {
                // CanExecute ensures at least one option is selected before this runs.
                DataModel.DeleteItems(DataModel.SelectedOption);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the CanExecute event of the CommandBinding control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (e.Command.Equals(SimpleShufflePlCommands.cmdEdit))
                // ReSharper restore ConvertIfStatementToReturnStatement
            {
                // Edit, Load, Save and Clear are always available.
                e.CanExecute = true;
                return;
            }

            if (e.Command.Equals(SimpleShufflePlCommands.cmdLoad))
            {
                e.CanExecute = true;
                return;
            }

            if (e.Command.Equals(SimpleShufflePlCommands.cmdSave))
            {
                e.CanExecute = true;
                return;
            }

            if (e.Command.Equals(SimpleShufflePlCommands.cmdNew))
            {
                e.CanExecute = true;
                return;
            }

            // ReSharper disable ConvertIfStatementToReturnStatement
            if (e.Command.Equals(SimpleShufflePlCommands.cmdNewItem))
                // ReSharper restore ConvertIfStatementToReturnStatement
            {
                // Adding is offered only with zero or one option selected.
                e.CanExecute = DataModel.SelectedOption.Count <= 1;
                return;
            }

            // A command not matched here keeps the default CanExecute of false.
            if (e.Command.Equals(SimpleShufflePlCommands.cmdDeleteItem))
            {
                e.CanExecute = DataModel.SelectedOption.Count > 0;
            }
        }
        #endregion Commands

        #endregion Methods
    }
}

/*
 * A tile control that turns the FileDesc bound to it into a PlaylistGridItemModel, exposed as
 * DataModel, and passes the cover-flow ticks of the enclosing AutoPlayManagerView on to that
 * model. It subscribes to the view when loaded and unsubscribes when unloaded, so an unloaded tile
 * receives no ticks.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager.PlaylistGridItem
{
	/// <summary>
	/// Interaktionslogik für PlaylistGridItemControl.xaml
	/// </summary>
	public partial class PlaylistGridItemControl : UserControl, INotifyPropertyChanged
	{
        #region Fields

	    /// <summary>
	    /// Each new non-null value builds a fresh model through OnFileDescPropertyChanged.
	    /// </summary>
	    public static readonly DependencyProperty TheFileDescProperty = DependencyProperty.Register("TheFileDesc", typeof(FileDesc), typeof(PlaylistGridItemControl),
                new PropertyMetadata(OnFileDescPropertyChanged));

	    #endregion

        #region Properties

        public FileDesc TheFileDesc
        {
            get { return (FileDesc)GetValue(TheFileDescProperty); }
            set { SetValue(TheFileDescProperty, value); }
        }

	    /// <summary>
	    /// Set only by the property-changed callback, which raises the DataModel notification
	    /// itself; the setter raises nothing.
	    /// </summary>
	    public PlaylistGridItemModel DataModel { get; set; }

        #endregion

        #region [Ctors] [Dtor]

        public PlaylistGridItemControl()
		{
			InitializeComponent();
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

        #endregion

        #region Helpers

        private static void OnFileDescPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value leaves the previous model in place.
            if (e.NewValue == null) return;

            var instance = (PlaylistGridItemControl)d;
            instance.DataModel = new PlaylistGridItemModel(e.NewValue as FileDesc);
            instance.NotifyPropertyChanged("DataModel");
        }

        #endregion

        #region Cover flow

        private AutoPlayManagerView _view;

        /// <summary>
        /// The tile follows the cover flow of the view it sits in.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Guards against a second subscription if Loaded fires again without an Unloaded in
            // between.
            if (_view != null) return;

            DependencyObject parent = this;
            // Walks up the visual tree until a view is found or the root is passed; without a view
            // the tile gets no cover ticks.
            while (parent != null && !(parent is AutoPlayManagerView))
                parent = VisualTreeHelper.GetParent(parent);

            _view = parent as AutoPlayManagerView;
            if (_view != null) _view.CoverChangeElapsed += OnCoverChangeElapsed;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_view != null) _view.CoverChangeElapsed -= OnCoverChangeElapsed;
            // Cleared so the next Loaded searches the tree again, which may find a different view.
            _view = null;
        }

        /// <summary>
        /// Called on a pool thread (notify false) and then on the UI thread (notify true).
        /// </summary>
        private void OnCoverChangeElapsed(bool notify)
        {
            // DataModel is read once into a local, since this callback may run on a pool thread
            // while the UI thread replaces the model.
            var model = DataModel;
            if (model != null) model.ChangeCover(notify);
        }

        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}

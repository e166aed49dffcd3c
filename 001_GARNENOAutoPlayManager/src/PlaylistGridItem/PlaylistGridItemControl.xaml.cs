using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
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
	    /// The change callback builds a fresh PlaylistGridItemModel for every new FileDesc.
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
	    /// This is a plain property, not a dependency property. Its change notice is raised only
	    /// from OnFileDescPropertyChanged through INotifyPropertyChanged.
	    /// </summary>
	    public PlaylistGridItemModel DataModel { get; set; }

        #endregion

        #region [Ctors] [Dtor]

        public PlaylistGridItemControl()
		{
			InitializeComponent();
		}

        #endregion

        #region Helpers

        private static void OnFileDescPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value is ignored, so clearing TheFileDesc leaves the previous DataModel in
            // place.
            if (e.NewValue == null) return;

            var instance = (PlaylistGridItemControl)d;
            // The model constructor reads the playlist file synchronously on the thread that sets
            // TheFileDesc.
            instance.DataModel = new PlaylistGridItemModel(e.NewValue as FileDesc);
            instance.NotifyPropertyChanged("DataModel");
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

/*
 * WPF user control for one shuffle file. Whenever its TheFileDesc dependency property changes to a
 * non-null value, the control builds a new ShuffleGridItemModel from it and raises PropertyChanged
 * for DataModel. DataModel is a plain auto-property, so this manual notification is the only way
 * bindings learn that the model was replaced.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager.ShuffleGridItem
{
    /// <summary>
    /// Interaction logic for ShuffleGridItemControl.xaml
    /// </summary>
    public partial class ShuffleGridItemControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The metadata carries a change callback, so every new value, whether from a binding or
        /// direct code, runs OnFileDescPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty TheFileDescProperty = 
            DependencyProperty.Register("TheFileDesc", typeof(FileDesc), 
            typeof(ShuffleGridItemControl), new PropertyMetadata(OnFileDescPropertyChanged));
        public FileDesc TheFileDesc
        {
            get { return (FileDesc)GetValue(TheFileDescProperty); }
            set { SetValue(TheFileDescProperty, value);}
        }
        public ShuffleGridItemModel DataModel
        {
            get;
            set;
        }
        public ShuffleGridItemControl()
        {
            InitializeComponent();
        }
        private static void OnFileDescPropertyChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            // Clearing the property to null keeps the previous DataModel and raises no
            // notification.
            if (e.NewValue == null)
                return;
            ShuffleGridItemControl theControl = (ShuffleGridItemControl)d;
            // Building the model loads the file and sums its options right away, on the thread
            // that set the property.
            theControl.DataModel = new
                ShuffleGridItemModel(e.NewValue as FileDesc);
            theControl.NotifyPropertyChanged("DataModel");
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}

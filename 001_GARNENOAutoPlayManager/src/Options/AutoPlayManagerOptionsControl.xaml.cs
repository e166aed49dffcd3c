/*
 * Code-behind of the editor for the auto-play options; it keeps a reference to the options object
 * it edits.
 */
using IxteRix.Options;
using GARNENO.AutoPlayManager.Properties;

namespace GARNENO.AutoPlayManager.Options
{
    /// <summary>
    /// Interaction logic for AutoPlayManagerOptionsControl.xaml
    /// </summary>
    public partial class AutoPlayManagerOptionsControl : OptionBaseControl
    {

        public AutoPlayManagerOptionsControl()
        {
            InitializeComponent();
        }

        #region Properties
        private AutoPlayManagerOptions _options;
        public AutoPlayManagerOptions Options
        {
            get { return _options; }
            // Raises a notification named "Options" after storing the new object, so bindings to
            // it refresh.
            set
            {
                _options = value;
                NotifyPropertyChanged("Options");
            }
        }
        #endregion
    }
}

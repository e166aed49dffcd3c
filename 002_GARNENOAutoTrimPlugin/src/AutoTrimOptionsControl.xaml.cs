/*
 * The trim plug-in's options page, bound to itself so its XAML reaches the limits through Options,
 * which raises a change notice whenever a new options object is set.
 */
using IxteRix.Options;

namespace GARNENO.AutoTrimPlugin
{
    /// <summary>
    /// Interaction logic for AutoTrimOptionsControl.xaml
    /// </summary>
    public partial class AutoTrimOptionsControl : OptionBaseControl
    {
        public AutoTrimOptionsControl()
        {
            InitializeComponent();
            DataContext = this;
        }

        private AutoTrimOptions _options;
        public AutoTrimOptions Options
        {
            get { return _options; }
            set
            {
                _options = value;
                NotifyPropertyChanged("Options");
            }
        }
    }
}

/*
 * Creates its own EnhancedStatusModel after the markup loads and sets it as DataContext, so the
 * control's bindings resolve against that model.
 */
using System.Windows.Controls;

namespace GARNENO.AutoPlayManager.EnhancedStatus {
    /// <summary>
    /// Interaction logic for EnhancedStatusControl.xaml
    /// </summary>
    public partial class EnhancedStatusControl : UserControl {

        public EnhancedStatusModel Model { get; set; }

        public EnhancedStatusControl () {
            InitializeComponent ();

            Model = new EnhancedStatusModel ();
            DataContext = Model;
        }
    }
}

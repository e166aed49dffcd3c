using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace GARNENO.SimpleShufflePL.Dialogs
{
    /// <summary>
    /// The option list of a shuffle document; its DataContext is the SimpleShufflePl.
    /// </summary>
    public partial class ShuffleOptionsView : UserControl
    {
        public ShuffleOptionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The genres of the song database, led by None, which matches any.
        /// </summary>
        public IEnumerable<string> GenreChoices
        {
            get { return new[] { Properties.Resources.str_None }.Concat(ShuffleHelper.GetGenrePool()); }
        }

        public IEnumerable<string> CategoryChoices
        {
            get { return new[] { Properties.Resources.str_None }.Concat(ShuffleHelper.GetCategoryPool()); }
        }

        /// <summary>
        /// Keeps the grid's selection in the data model's SelectedOption.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != OptionGrid) return; // the cells' combo boxes bubble their own
            var model = (SimpleShufflePl)DataContext;
            foreach (ShuffleOption option in e.RemovedItems) model.SelectedOption.Remove(option);
            foreach (ShuffleOption option in e.AddedItems) model.SelectedOption.Add(option);
        }
    }
}

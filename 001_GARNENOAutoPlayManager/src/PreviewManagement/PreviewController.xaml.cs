using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GARNENO.AutoPlayManager.PlaylistGridItem;

namespace GARNENO.AutoPlayManager.PreviewManagement
{
    /// <summary>
    /// Prelisten controls of a playlist tile: play/stop, step back and forward, the current song
    /// and its position. It works on the tile's PlaylistGridItemModel, its DataContext.
    /// </summary>
    public partial class PreviewController : UserControl
    {
        public PreviewController()
        {
            InitializeComponent();
        }

        private PlaylistGridItemModel Model
        {
            get { return DataContext as PlaylistGridItemModel; }
        }

        private void OnPlayStop(object sender, RoutedEventArgs e)
        {
            if (Model != null) Model.PreviewPlaylist();
        }

        private void OnSkipBack(object sender, RoutedEventArgs e)
        {
            if (Model != null) Model.Previewer.PreviousPlaylistItem();
        }

        private void OnSkipFore(object sender, RoutedEventArgs e)
        {
            if (Model != null) Model.Previewer.NextPlaylistItem();
        }

        /// <summary>
        /// A click on the bar or the end of a drag moves the playing song to the slider's value.
        /// </summary>
        private void OnSeek(object sender, MouseButtonEventArgs e)
        {
            if (Model != null && Model.Previewer.IsPreviewActive)
                Model.Previewer.GotoPrelistenPosition(PositionSlider.Value);
        }
    }
}

using System.IO;
using System.Windows;

namespace Example
{
    /// <summary>
    /// Starts the host window on the song database folder given on the command line, else the
    /// current folder.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var folder = e.Args.Length > 0 ? e.Args[0] : Directory.GetCurrentDirectory();
            new MainWindow(Path.GetFullPath(folder)).Show();
        }
    }
}

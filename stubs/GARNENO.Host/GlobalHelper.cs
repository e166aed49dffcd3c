// Stand-in for the maker's helper library (IxteRix.GlobalHelper, IxteRix.Diagnostics): file pools,
// resource bitmaps, deep copies, temporary files, converters and logging.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace IxteRix.GlobalHelper
{
    /// <summary>A file of a pool: its name without extension and its full path.</summary>
    public class FileDesc
    {
        public FileDesc(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }
        public string Path { get; set; }
    }

    /// <summary>The files of one extension in one folder.</summary>
    public class FilePool : ObservableCollection<FileDesc>
    {
        public string Extension { get; set; }
        public string BasePath { get; set; }

        public void Initialize(string basePath)
        {
            BasePath = basePath;
            Clear();
            if (string.IsNullOrEmpty(basePath) || !Directory.Exists(basePath)) return;
            foreach (var file in Directory.GetFiles(basePath, "*" + Extension))
                Add(new FileDesc(System.IO.Path.GetFileNameWithoutExtension(file), file));
        }
    }

    public static class Helper
    {
        public static bool IsInDesignModeStatic
        {
            get { return false; }
        }

        /// <summary>Loads an image compiled as a WPF resource into the given assembly.</summary>
        public static BitmapImage LoadResourceBitmap(Assembly assembly, string path)
        {
            return new BitmapImage(new Uri(string.Format("pack://application:,,,/{0};component/{1}",
                assembly.GetName().Name, path), UriKind.Absolute));
        }

        /// <summary>A deep copy through binary serialization.</summary>
        public static T Clone<T>(T source)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }

    public static class FileHelper
    {
        public static string CreateTempFileName(string extension)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }
    }

    public static class GenericDelegates
    {
        public delegate float FloatDelegate();
    }

    /// <summary>Full opacity for true, dimmed for false.</summary>
    public class BoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? 1.0 : 0.3;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace IxteRix.Diagnostics
{
    public static class EventLogging
    {
        public static void Log(string message, bool isError)
        {
            System.Diagnostics.Trace.WriteLine(message, isError ? "Error" : "Info");
        }
    }
}

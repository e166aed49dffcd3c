// Stand-in for the maker's options library (IxteRix.Options): option classes, their pages and the
// manager that hands out one persisted instance per options type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;

namespace IxteRix.Options
{
    /// <summary>Marks an options class that is shown in the options dialog.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PublicOptionsAttribute : Attribute
    {
    }

    [Serializable]
    public abstract class BaseOptions : INotifyPropertyChanged
    {
        public abstract OptionBaseControl GetOptionsControl();

        public abstract string GetOptionsTitle();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    /// <summary>The page of one options class in the options dialog.</summary>
    public class OptionBaseControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    /// <summary>
    /// Hands out one instance per options type, read from the options folder when saved there
    /// before, else new.
    /// </summary>
    public class OptionManager
    {
        private static readonly OptionManager TheInstance = new OptionManager();
        private readonly Dictionary<Type, BaseOptions> _options = new Dictionary<Type, BaseOptions>();

        public static OptionManager Instance
        {
            get { return TheInstance; }
        }

        /// <summary>The folder the options are kept in.</summary>
        public string Folder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IxteRix", "Options");

        public BaseOptions Getoptions<T>() where T : BaseOptions, new()
        {
            lock (_options)
            {
                BaseOptions options;
                if (!_options.TryGetValue(typeof(T), out options))
                {
                    options = Load(typeof(T)) ?? new T();
                    _options.Add(typeof(T), options);
                }
                return options;
            }
        }

        /// <summary>Writes every options instance handed out to the options folder.</summary>
        public void Save()
        {
            lock (_options)
            {
                Directory.CreateDirectory(Folder);
                foreach (var pair in _options)
                    using (var stream = File.Create(FileOf(pair.Key)))
                        new BinaryFormatter().Serialize(stream, pair.Value);
            }
        }

        private BaseOptions Load(Type type)
        {
            try
            {
                using (var stream = File.OpenRead(FileOf(type)))
                    return new BinaryFormatter().Deserialize(stream) as BaseOptions;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string FileOf(Type type)
        {
            return Path.Combine(Folder, type.FullName + ".options");
        }
    }
}

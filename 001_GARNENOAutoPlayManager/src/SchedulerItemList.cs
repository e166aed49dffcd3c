using System.Collections.ObjectModel;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GARNENO.AutoPlayManager
{
	[Serializable]
	public class SchedulerItemList : ObservableCollection<SchedulerItem>
    {
		public static SchedulerItemList StaticLoad(string filename)
        {
            try
            {
                var bf = new BinaryFormatter { Binder = new RestrictedBinder() };
                using (var fs = new FileStream(filename, FileMode.Open))
                {
                    return bf.Deserialize(fs) as SchedulerItemList;
                }
            }
            catch (Exception)
            {
				return new SchedulerItemList();
            }
        }

        public void Save(string filename)
        {
            try
            {
                var bf = new BinaryFormatter();
                using (var fs = new FileStream(filename, FileMode.Create))
                {
                    bf.Serialize(fs, this);
                }
            }
            catch (Exception)
            { }
        }

        private sealed class RestrictedBinder : SerializationBinder
        {
            private static readonly string[] AllowedAssemblies = { "mscorlib", "System", "System.Core", "WindowsBase", "Bass.Net", "PluginManagement" };
            private static readonly string[] AllowedPrefixes = { "GARNENO", "IxteRix", "DevExpress" };

            public override Type BindToType(string assemblyName, string typeName)
            {
                string name = new AssemblyName(assemblyName).Name;
                bool allowed = Array.IndexOf(AllowedAssemblies, name) >= 0
                    || Array.Exists(AllowedPrefixes, p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase));
                if (!allowed || typeName.IndexOf("Delegate", StringComparison.Ordinal) >= 0)
                    throw new SerializationException("Type not allowed: " + typeName);
                return null;
            }
        }
    }
}

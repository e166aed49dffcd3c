/*
 * Stores a schedule as an observable list of items in a binary file and loads it again. A missing
 * file yields a new empty list; any other error propagates. Loading goes through a binder that
 * resolves only listed assemblies, assembly-name prefixes or single types, and rejects any type
 * name containing "Delegate".
 */
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DevExpress.XtraScheduler;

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
                    // If the root object is not a SchedulerItemList, the as-cast returns null
                    // instead of throwing.
                    return bf.Deserialize(fs) as SchedulerItemList;
                }
            }
            catch (FileNotFoundException)
            {
				return new SchedulerItemList();
            }
        }

        public void Save(string filename)
        {
            var bf = new BinaryFormatter();
            using (var fs = new FileStream(filename, FileMode.Create))
            {
                bf.Serialize(fs, this);
            }
        }

        private sealed class RestrictedBinder : SerializationBinder
        {
            private static readonly string[] AllowedAssemblies = { "PluginManagement" };
            /// <summary>
            /// Matched case-insensitively against the start of the assembly name, not the
            /// namespace.
            /// </summary>
            private static readonly string[] AllowedPrefixes = { "GARNENO", "IxteRix" };
            // Of the framework and DevExpress only the types a schedule holds.
            private static readonly Type[] AllowedTypes = { typeof(Guid), typeof(List<>), typeof(ObservableCollection<>).GetNestedType("SimpleMonitor", BindingFlags.NonPublic),
                typeof(RecurrenceInfo), typeof(RecurrenceType), typeof(WeekDays) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name that cannot be resolved gives null, which is rejected like a disallowed
                // type.
                Type type = Type.GetType(Assembly.CreateQualifiedName(assemblyName, typeName));
                if (type == null || !IsAllowed(type) || typeName.IndexOf("Delegate", StringComparison.Ordinal) >= 0)
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type.
                if (type.HasElementType) return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                string name = type.Assembly.GetName().Name;
                return Array.IndexOf(AllowedAssemblies, name) >= 0
                    || Array.Exists(AllowedPrefixes, p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase))
                    || Array.IndexOf(AllowedTypes, type) >= 0;
            }
        }
    }
}

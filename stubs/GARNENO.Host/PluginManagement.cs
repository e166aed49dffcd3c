// Stand-in for the host program's plug-in API (GARNENO.PluginManagement): the base class the
// plug-ins derive from, the parameters they hand to the host's UI and the init-object wrapper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace GARNENO.PluginManagement
{
    public abstract class PlugInBase
    {
        private ArrayList _initObjects = new ArrayList();

        public abstract string Name { get; }

        public abstract string TargetClassName();

        public virtual void Initialize(ArrayList objects)
        {
            _initObjects = objects ?? new ArrayList();
        }

        public virtual void Unload()
        {
        }

        public abstract void UpdatUI(PluginManager.UiUpdateDelegate updateMethod);

        /// <summary>The first init object of the given type, or null.</summary>
        protected T FindInitObject<T>() where T : class
        {
            return _initObjects.OfType<T>().FirstOrDefault();
        }

        /// <summary>The init object wrapped under the given name, or null.</summary>
        protected T FindInitObject<T>(string name) where T : class
        {
            return _initObjects.OfType<PluginObjectWrapper>().FirstOrDefault(w => w.Name == name) as T;
        }
    }

    public static class PluginManager
    {
        public delegate void UiUpdateDelegate(UiParameter parameter);
    }

    /// <summary>An object the host hands to its plug-ins under a name.</summary>
    public class PluginObjectWrapper
    {
        public PluginObjectWrapper(string name, object theObject)
        {
            Name = name;
            TheObject = theObject;
        }

        public string Name { get; private set; }
        public object TheObject { get; private set; }
    }

    public abstract class UiParameter
    {
        public string ToolTip { get; set; }
        public ImageSource Icon { get; set; }
    }

    /// <summary>A tab page for the host's main tab control.</summary>
    public class TabbedParameter : UiParameter
    {
        public string UniqueId { get; set; }
        public string Header { get; set; }
        public object Content { get; set; }
    }

    /// <summary>An icon for the host's status bar, its state bound through DataBinding.</summary>
    public class StatusParameter : UiParameter
    {
        public BindingBase DataBinding { get; set; }
    }

    /// <summary>A toolbar command with its handlers.</summary>
    public class ToolbarParameter : UiParameter
    {
        public RoutedUICommand UiCommand { get; set; }
        public ExecutedRoutedEventHandler Handler { get; set; }
        public CanExecuteRoutedEventHandler CanExecuteHandler { get; set; }
    }

    /// <summary>
    /// The host's register of a plug-in's commands. The host decides whether a command may run;
    /// this stand-in allows every command the set created.
    /// </summary>
    public class CommandSet
    {
        private readonly HashSet<string> _names = new HashSet<string>();

        public RoutedUICommand CreateCommand(string text, string name, Type ownerType = null)
        {
            _names.Add(name);
            return new RoutedUICommand(text, name, ownerType ?? typeof(CommandSet));
        }

        public bool CheckAccess(RoutedUICommand command)
        {
            return command != null && _names.Contains(command.Name);
        }
    }
}

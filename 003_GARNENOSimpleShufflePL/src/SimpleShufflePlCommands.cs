/*
 * Declares static RoutedUICommand fields, each built by SimpleShufflePl.CommandSet.CreateCommand
 * from a localized resource string and a command name; every value is created once, during type
 * initialization, and shared by all users of the class.
 */
using System.Windows.Input;

namespace GARNENO.SimpleShufflePL
{
    public static class SimpleShufflePlCommands
    {
        /// <summary>
        /// The shuffle and playlist commands pass typeof(SimpleShufflePl) as a third argument,
        /// unlike the six commands below, which use the two-argument form.
        /// </summary>
        public static readonly RoutedUICommand CmdShuffle = SimpleShufflePl.CommandSet.CreateCommand
          (Properties.Resources.str_CommandShuffle, "DoShuffle",
          typeof(SimpleShufflePl));

        public static readonly RoutedUICommand CmdCreatePlaylist = SimpleShufflePl.CommandSet.CreateCommand
          (Properties.Resources.str_CommandCreatePlaylist, "DoCreatePlaylist",
          typeof(SimpleShufflePl));
        /// <summary>
        /// Edit, New, Save, Load, NewItem and DeleteItem are created with only a display string and
        /// a name.
        /// </summary>
        public static readonly RoutedUICommand cmdEdit = SimpleShufflePl.CommandSet.CreateCommand
            (Properties.Resources.str_CommandEdit, "Edit");
        public static readonly RoutedUICommand cmdNew = SimpleShufflePl.CommandSet.CreateCommand
        (Properties.Resources.str_CommandNew, "New");
        public static readonly RoutedUICommand cmdSave = SimpleShufflePl.CommandSet.CreateCommand
        (Properties.Resources.str_CommandSave, "Save");
        public static readonly RoutedUICommand cmdLoad = SimpleShufflePl.CommandSet.CreateCommand
        (Properties.Resources.str_CommandLoad, "Load");
        public static readonly RoutedUICommand cmdNewItem = SimpleShufflePl.CommandSet.CreateCommand
        (Properties.Resources.str_CommandNewItem, "NewItem");
        public static readonly RoutedUICommand cmdDeleteItem = SimpleShufflePl.CommandSet.CreateCommand
        (Properties.Resources.str_CommandDeleteItem, "DeleteItem");
    }
}

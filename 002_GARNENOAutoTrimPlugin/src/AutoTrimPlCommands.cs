/*
 * Three routed commands for trimming a song's start, its end or both, each with resource text and
 * AutoTrimPl as owner; handlers bind to these shared instances, so every binding and button must
 * use the same objects.
 */
using System.Windows.Input;

namespace GARNENO.AutoTrimPlugin
{
    /// <summary>
    /// The routed commands AutoTrimPl registers on the database editor's toolbar.
    /// </summary>
    public static class AutoTrimPlCommands
    {
        public static readonly RoutedUICommand CmdTrimLeft = new RoutedUICommand(Properties.Resources.str_TrimLeft, "DoTrimLeft",
            typeof(AutoTrimPl));

        public static readonly RoutedUICommand CmdTrimRight = new RoutedUICommand(Properties.Resources.str_TrimRight, "DoTrimRight",
            typeof(AutoTrimPl));

        public static readonly RoutedUICommand CmdTrimBoth = new RoutedUICommand(Properties.Resources.str_TrimBoth, "DoTrimBoth",
            typeof(AutoTrimPl));
    }
}

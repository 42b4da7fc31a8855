/*
 * Shared routed commands that windows and controls bind to handlers by referencing these static
 * instances.
 */
using System.Windows.Input;
using MelvoVanWPF.Reports;
using System.Windows;

namespace MelvoVanWPF.Common
{
    public static class CommandLibrary
    {
        public static RoutedCommand Preferences = new RoutedCommand();
        public static RoutedCommand SaveAll = new RoutedCommand();
        public static RoutedCommand Exit = new RoutedCommand();
    }
}

/*
 * Restores and stores a window's Left, Top, Width and Height in a settings section. The keys are
 * the window type's full name plus a suffix, so every window of one class shares one saved
 * placement.
 */
using System.Windows;
using ContactPoint.Common;

namespace ContactPoint.BaseDesign.Wpf
{
    /// <summary>
    /// Keeps a window's place and size in a settings section, under the window's type.
    /// </summary>
    public static class WindowHelper
    {
        public static void SetPosition(Window window, ISettingsManagerSection settings)
        {
            string key = window.GetType().FullName;
            // A key that was never saved returns the window's current value, so on first opening
            // the window keeps its default placement.
            window.Left = settings.GetValueOrDefault(key + ".Left", window.Left);
            window.Top = settings.GetValueOrDefault(key + ".Top", window.Top);
            window.Width = settings.GetValueOrDefault(key + ".Width", window.Width);
            window.Height = settings.GetValueOrDefault(key + ".Height", window.Height);
        }

        public static void SavePosition(Window window, ISettingsManagerSection settings)
        {
            string key = window.GetType().FullName;
            settings.SetValue(key + ".Left", window.Left);
            settings.SetValue(key + ".Top", window.Top);
            settings.SetValue(key + ".Width", window.Width);
            settings.SetValue(key + ".Height", window.Height);
        }
    }
}

using Microsoft.Win32;

namespace Lockdown
{
    /// <summary>
    /// The shell's full-screen settings in the registry: the task bar, the input panel button
    /// and the start icon.
    /// </summary>
    public static class LockDown
    {
        private const string ShellKey = @"Software\Microsoft\Shell";
        private const string SavedKey = @"Software\Soltetia\BELVERIX\SavedShell";
        private static readonly string[] Values = { "HideTaskBar", "HideSipButton", "HideStartIcon" };

        /// <summary>
        /// Keeps a copy of the current settings, so that what the device had before can be seen.
        /// </summary>
        public static void SaveRegistryFullScreen()
        {
            using (RegistryKey shell = Registry.CurrentUser.CreateSubKey(ShellKey))
            using (RegistryKey saved = Registry.CurrentUser.CreateSubKey(SavedKey))
            {
                foreach (string name in Values)
                    saved.SetValue(name, shell.GetValue(name, 0));
            }
        }

        public static void SetRegistryFullScreen(bool hideTaskBar, bool hideSipButton, bool hideStartIcon)
        {
            using (RegistryKey shell = Registry.CurrentUser.CreateSubKey(ShellKey))
            {
                shell.SetValue(Values[0], hideTaskBar ? 1 : 0);
                shell.SetValue(Values[1], hideSipButton ? 1 : 0);
                shell.SetValue(Values[2], hideStartIcon ? 1 : 0);
            }
        }
    }
}

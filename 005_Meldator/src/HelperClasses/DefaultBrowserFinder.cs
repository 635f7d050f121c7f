using System;
using Microsoft.Win32;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// Looks up the command line Windows uses to open a URL protocol in the user's default
    /// browser, with "%1" where the URL goes.
    /// </summary>
    public class DefaultBrowserFinder
    {
        private const string USER_CHOICE_KEY = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\{0}\UserChoice";

        /// <summary>
        /// Returns the open command of the protocol's chosen handler (the user's choice, else the
        /// protocol's own class), or an empty string when the registry names none.
        /// </summary>
        public string GetDefaultCommandForProtocol(string sProtocol)
        {
            try
            {
                string sProgId = null;
                using (RegistryKey UserChoice = Registry.CurrentUser.OpenSubKey(string.Format(USER_CHOICE_KEY, sProtocol)))
                {
                    if (UserChoice != null)
                    {
                        sProgId = UserChoice.GetValue("ProgId") as string;
                    }
                }

                string sCommand = GetOpenCommand(sProgId);
                if (string.IsNullOrEmpty(sCommand))
                {
                    sCommand = GetOpenCommand(sProtocol);
                }
                return sCommand ?? string.Empty;
            }
            catch (System.Security.SecurityException) { }
            catch (UnauthorizedAccessException) { }

            return string.Empty;
        }

        private string GetOpenCommand(string sClass)
        {
            if (string.IsNullOrEmpty(sClass))
            {
                return null;
            }

            using (RegistryKey Command = Registry.ClassesRoot.OpenSubKey(sClass + @"\shell\open\command"))
            {
                return Command == null ? null : (Command.GetValue(null) as string);
            }
        }
    }
}

/*
 * Form model for command settings. The constructor starts the strings and the list empty, so views
 * need no null checks.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace obderio.Models.Settings
{
    public class Commands
    {
        /// <summary>
        /// Data annotation validation rejects values outside 0 to 99 inclusive.
        /// </summary>
        [Range(0,99,ErrorMessage = "Max commands value invalid (0-99)")]
        public int MaxCommands { get; set; }
        public string Command { get; set; }
        public string SelectedCommand { get; set; }
        public List<string> CommandList { get; set; }
        public Commands()
        {
            Command = string.Empty;
            SelectedCommand = string.Empty;
            CommandList = new List<string>();
        }
    }
}

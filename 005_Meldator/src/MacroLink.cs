/*
 * Pairs a macro name with its last-change time; ToString returns only the name, so list controls
 * display the name.
 */
using System;
using System.ComponentModel;

namespace Meldator
{
    public class MacroLink
    {
        public string Name { get; set; }
        [DisplayName("Last Changed")]
        public DateTime Changed { get; set; }

        public MacroLink( string sName, DateTime dtChanged )
        {
            Name = sName;
            Changed = dtChanged;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

using System;

namespace Meldator
{
    /// <summary>
    /// A recorded macro: its name, the script the recorder produced and when it last changed.
    /// </summary>
    public class CMacro
    {
        public string sName { get; set; }
        public string sContent { get; set; }
        public DateTime Changed { get; set; }

        public CMacro(string sName, string sContent, DateTime dtChanged)
        {
            this.sName = sName;
            this.sContent = sContent;
            Changed = dtChanged;
        }
    }
}

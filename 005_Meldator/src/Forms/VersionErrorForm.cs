namespace Meldator.Forms
{
    /// <summary>
    /// The version error window under the name and constructor its callers use: it is
    /// VersionError with its warning message set.
    /// </summary>
    public class VersionErrorForm : VersionError
    {
        public VersionErrorForm(string sWarningMessage)
        {
            this.sWarningMessage = sWarningMessage;
        }
    }
}

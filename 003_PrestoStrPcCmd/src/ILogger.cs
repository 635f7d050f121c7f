using System;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// Writes one message, tagged with the calling file and line.
    /// </summary>
    public interface ILogger
    {
        void Log(string sMessage,
            [System.Runtime.CompilerServices.CallerFilePath] string sFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int nLineNumber = 0);
    }
}

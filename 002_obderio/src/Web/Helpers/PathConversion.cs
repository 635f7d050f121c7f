/*
 * Static path helpers that swap slash styles and turn an absolute file path into one relative to a
 * base directory.
 */
using System.IO;

namespace obderio.Web.Helpers
{
    public class PathConversion
    {
        public PathConversion()
        {
        }

        public static string ConvertBackslashesToForwardSlashes(string strBackSlashes)
        {
            return strBackSlashes.Replace('\\', '/');
        }

        public static string ConvertForwardSlashesToBackslashes(string strForwardSlashes)
        {
            return strForwardSlashes.Replace('/', '\\');
        }

        public static string ConvertAbsoluteToRelative(string strAbsoluteBasePath, string strAbsoluteFilePath)
        {
            // An unrooted base gives null, while an unrooted file path is returned unchanged.
            if (!Path.IsPathRooted(strAbsoluteBasePath))
            {
                return null;
            }

            if (!Path.IsPathRooted(strAbsoluteFilePath))
            {
                return strAbsoluteFilePath;
            }

            string strBaseAbsolute = ConvertBackslashesToForwardSlashes(strAbsoluteBasePath);
            string strFileAbsolute = ConvertBackslashesToForwardSlashes(strAbsoluteFilePath);

            // The base must be a prefix ending on a path boundary. Example: base "C:\app" and file
            // "C:\app\img\a.png" give "/img/a.png"; file "C:\application\x" does not match and is
            // returned in its original backslashed form.
            if (strFileAbsolute.IndexOf(strBaseAbsolute) == 0
                && (strBaseAbsolute[strBaseAbsolute.Length - 1] == '/'
                    || strFileAbsolute.Length == strBaseAbsolute.Length
                    || strFileAbsolute[strBaseAbsolute.Length] == '/'))
            {
                return strFileAbsolute.Substring(strBaseAbsolute.Length);
            }
            return strAbsoluteFilePath;
        }
    }
}

using System.IO;
using System.Web;
using ixrinia.Utilities;

namespace obderio.Web.Helpers
{
    public class ImageUrlHelper
    {
        /// <summary>
        /// Prepends a given image path name with a URL and relative path to 
        /// specified LOOK/Explorer installation
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="imagePath">image name</param>
        public static string ExtractImageUrl(HttpContextBase context, string imagePath)
        {
            // Empty values and full URLs are returned unchanged.
            if (string.IsNullOrEmpty(imagePath) || Validate.IsUrl(imagePath))
            {
                return imagePath;
            }
            else // simple image file name
            {
                if (Path.IsPathRooted(imagePath))
                {
                    // With application path "C:\site\", the path "C:\site\temp\a.png" becomes
                    // "temp/a.png" here and finally "~/temp/a.png".
                    imagePath = PathConversion.ConvertAbsoluteToRelative(context.Request.PhysicalApplicationPath,
                        imagePath);
                }
                imagePath = PathConversion.ConvertBackslashesToForwardSlashes(imagePath);
                // App-relative paths that already start with "~" are left as they are.
                if (!imagePath.StartsWith("~", System.StringComparison.Ordinal))
                {
                    // for '~/images/filename' URLs it does nothing, for temp files it just prepends
                    // it with '~/' so resulting path becomes '~/temp/filename'
                    imagePath = Path.Combine("~" + Path.AltDirectorySeparatorChar, imagePath);
                }
            }
            return imagePath;
        }   // ExtractImageUrl
    }
}

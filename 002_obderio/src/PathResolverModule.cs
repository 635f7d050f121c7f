using System;
using System.IO;
using System.Web;
using System.Web.UI;
using ixrinia.Utilities;

namespace obderio
{
    // This class enables the webserver included in the project, to map paths based upon absolute configuration,
    //  rather than the default behavior of relative to the EXE.

    public class PathResolverModule : IHttpModule
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Runs just before the handler, after path mapping, so the physical path can still be
        /// redirected.
        /// </summary>
        public void Init(HttpApplication context)
        {
            context.PreRequestHandlerExecute += OnPreRequestHandlerExecute;
        }

        private void OnPreRequestHandlerExecute(object sender, EventArgs e)
        {
            var application = (HttpApplication) sender;
            var httpContext = application.Context;
            var fileExtension = VirtualPathUtility.GetExtension(httpContext.Request.FilePath);
            var filePath = httpContext.Request.PhysicalPath;
            
            // Maps the path from under the app folder to the same relative place under the data
            // folder, and prefers it when that file exists.
            var fullPath = DataPathResolver.RelativeToAbsolute(AppPathResolver.AbsoluteToRelative(filePath));

            // We've established that the CassiniDev webserver strips absolute file paths
            //  However, they are required for the design of the application...
            // At this point, the absolute path can be restored and verified.

            if (File.Exists(fullPath))
            {
                filePath = fullPath;
            }

            if (!string.IsNullOrEmpty(fileExtension))
            {
                fileExtension = fileExtension.ToLower();
            }

            // Unlisted extensions and missing files fall through to the normal handler.
            if (File.Exists(filePath))
            {
                switch (fileExtension)
                {
                    case ".aspx":
                    case ".master":
                        var page = PageParser.GetCompiledPageInstance(httpContext.Request.FilePath, filePath, httpContext);
                        page.ProcessRequest(httpContext);

                        // Ends the pipeline so the default handler does not also write the
                        // response.
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                        break;

                    case ".css":
                        // For .css, the file need not exist if a template or landscape variant
                        // does, but this branch runs only when filePath exists.
                        DynamicCssHandler.OutputCssFile(httpContext, filePath);
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                        break;

                    case ".ico":
                    case ".bmp":
                    case ".png":
                    case ".gif":
                    case ".jpg":
                    case ".jpeg":
                    case ".svg":
                    case ".html":
                    case ".htm":
                    case ".xhtml":
                    case ".js":
                        httpContext.Response.ContentType = MimeMapping.GetMimeMapping(filePath);
                        httpContext.Response.WriteFile(filePath);

                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                        break;
                }
            }
        }
    }
}

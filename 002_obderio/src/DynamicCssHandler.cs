using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using ixrinia.Objects;
using ixrinia.Runtime;

namespace obderio
{
    /// <summary>
    /// This handler is for mapping as a handler in system.webServer, to handle .css requests that
    /// are actually .css.template files. If there is a physical .css file at the location, that will
    /// be output instead. If not, and a .css.template at the location, it's interpreted as an
    /// expression-enabled CSS file.
    ///
    /// Note that this handler must be mapped for .css files if one wants to change the physical
    /// location files will be served from.
    ///
    /// If one wants to make it appear the files are served from a different location (such for
    /// the appharbor demo, where css requests are directed to /Templates/&lt;dimension-supplemented-filename&gt;,
    /// there are several options:
    ///
    /// 1) For .css.template files, one could map main.css.template to /Templates/main.css.template,
    /// as those files do not have to be dimension-supplemented as .css files do for the appharbor
    /// site.
    ///
    /// 2) Build a URL rewrite map. 
    /// </summary>
    public class DynamicCssHandler : IHttpHandler
    {
        // ReSharper disable once InconsistentNaming
        public const string ContentWidthLiteral = "Content_Width";
        // ReSharper disable once InconsistentNaming
        public const string ContentHeightLiteral = "Content_Height";

        public void ProcessRequest(HttpContext context)
        {
            OutputCssFile(context, context.Request.PhysicalPath);
        }

        /// <summary>
        /// Output a cascading style sheet file, either as-is, or interpreting expressions.
        ///
        /// If, for example, a page requests /css/common.css, and there exists a file
        ///   /css/common.css, that file will be served
        /// or if there exists a /css/common.css.template, a response created with the same content type
        /// as a CSS file, but the contents of the response is the output of the expression in common.css.template.
        /// Note that if both a /css/common.css and /css/common.css.template exist, only the .css file will be
        /// served.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="physicalPath">The full path to a .css file, or its corresponding template version.</param>
        internal static void OutputCssFile(HttpContext context, string physicalPath)
        {
            context.Response.ContentType = "text/css";

            var orientation = context.Request.QueryString["orientation"];

            // With orientation=landscape, main.css becomes main-landscape.css, and the template
            // lookup uses that name too.
            var expandedPhysicalPath = ExpandPhysicalPathWithQueryString(physicalPath, orientation);

            // First, see if the file exists - if so, send it.
            if (File.Exists(expandedPhysicalPath))
            {
                context.Response.WriteFile(expandedPhysicalPath);
            }
            else
            {
                OutputCssTemplateFile(context, expandedPhysicalPath);
            }
        }

        /// <summary>
        /// Helper to append a prefix to a filename if called with a landscape query-string argument.
        /// </summary>
        /// <param name="physicalFilePath">Physical path to the original .css or .css.template file.</param>
        /// <param name="orientation">Query string used to direct the request for landscape or portrait.</param>
        /// <returns></returns>
        private static string ExpandPhysicalPathWithQueryString(string physicalFilePath, string orientation)
        {
            if (!string.IsNullOrEmpty(orientation) &&
                !string.IsNullOrEmpty(physicalFilePath) &&
                string.Compare(orientation, "landscape", StringComparison.OrdinalIgnoreCase) == 0)
            {
                physicalFilePath = Path.Combine(Path.GetDirectoryName(physicalFilePath),
                    Path.GetFileNameWithoutExtension(physicalFilePath) + "-landscape" + Path.GetExtension(physicalFilePath));
            }

            return physicalFilePath;
        }

        private static void OutputCssTemplateFile(HttpContext context, string physicalFilePath)
        {
            // At this point, it wasn't a CSS file. Perhaps a CSS template file...
            var templPath = Path.ChangeExtension(physicalFilePath, ".css.template");

            // Check the template file exists.
            if (File.Exists(templPath))
            {
                // The template file exists, output it in accordance with the rules of the simple templates.
                ExpandCssTemplateFile(context, templPath);
            }
            else
            {
                // Neither the CSS file nor its corresponding template file exists; not found.
                throw new HttpException(404, "File not found");
            }
        }

        private static void ExpandCssTemplateFile(HttpContext context, string cssTemplateFile)
        {
            // The output depends on the current content size, so caching is disabled.
            context.Response.Cache.SetExpires(DateTime.Now.ToUniversalTime());
            context.Response.Cache.SetNoServerCaching();
            context.Response.Cache.SetNoStore();
            context.Response.ContentType = "text/css";

            using (var inputStream = new FileStream(cssTemplateFile, FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(inputStream))
            {
                while (!reader.EndOfStream)
                {
                    var readLine = reader.ReadLine();
                    // Empty lines are dropped from the output.
                    if (!string.IsNullOrEmpty(readLine)) 
                    {
                        var start = readLine.IndexOf("<%", StringComparison.Ordinal);
                        var finish = readLine.IndexOf("%>", StringComparison.Ordinal);

                        // Only the first marker pair on a line is expanded; a line with a second
                        // pair keeps the rest literally.
                        if (start >= 0 && finish >= 0 && (start + 2 <= finish - 2))
                        {
                            var prefix = readLine.Substring(0, start);
                            var suffix = readLine.Substring(finish + 2);
                            // The length finish-(start+2) takes all characters before
                            // the closing marker. For example, in "<%abc%>" start is 0 and finish
                            // is 5, so the length is 3 and the expression is "abc".
                            var expression = readLine.Substring(start + 2, finish - (start + 2));
                            context.Response.Write(prefix);
                            context.Response.Write(ExpandExpression(context, expression));
                            context.Response.Write(suffix);
                        }
                        else
                        {
                            context.Response.Write(readLine);
                        }

                        context.Response.Write(Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// A new runtime per expression, with ContentWidth and ContentHeight as variables.
        /// </summary>
        private static string ExpandExpression(HttpContext context, string expression)
        {
            using (var runtime = CreateRuntimeEnvironment())
            {
                // Add variables used by templates to the variable manager
                runtime.VariableManager.Add("ContentWidth", Value.From(ContentWidth(context)));
                runtime.VariableManager.Add("ContentHeight", Value.From(ContentHeight(context)));

                try
                {
                    var value = Parser.CalculateExpression(runtime, expression);
                    if (value.IsString)
                        return ((string)value);
                }
                catch (ParserException e)
                {
                    Trace.WriteLine(e.Message);
                }
                
                // A parse error or a result that is not a string outputs the expression text
                // itself.
                return expression;
            }
       }

        private static RuntimeEnvironment CreateRuntimeEnvironment()
        {
            return new RuntimeEnvironment(
                    EmptyRunnableManager.Instance,
                    new RuntimeManager(EmptyBreakPointCollection.Instance, NullDispatcher.Instance, RuntimeContextFactory.Empty),
                    new Builtins(),
                    new GlobalObjectCollection(),
                    NullDispatcher.Instance);
        }

        private static int ContentWidth(HttpContext context)
        {
            // Falls back to 0 until SetDynamicSize has stored a value.
            return context.Application.AllKeys.Contains(ContentWidthLiteral) ? (int)context.Application[ContentWidthLiteral] : 0;
        }

        private static int ContentHeight(HttpContext context)
        {
            return context.Application.AllKeys.Contains(ContentHeightLiteral) ? (int)context.Application[ContentHeightLiteral] : 0;
        }

        bool IHttpHandler.IsReusable => true;
    }

    public static class DynamicCssExtensions
    {
        public static void SetDynamicSize(this HttpContextBase context, Web.Configuration.IHttpSettings httpSettings, int width, int height)
        {
            var obderioSettings = httpSettings;

            // Scales by the display percentage; at 125%, a width of 800 becomes 1000. The cast
            // requires the settings object to also implement ISettings.
            var scaling = ((ixrinia.Configuration.ISettings)obderioSettings).Display.ScalingPercentage / 100.0;
            // Application state is shared by all sessions, so the most recent caller's size wins.
            context.Application[DynamicCssHandler.ContentWidthLiteral] = (int)(width * scaling);
            context.Application[DynamicCssHandler.ContentHeightLiteral] = (int)(height * scaling);
        }

        public static void SetDynamicSize(this HttpContext context, Web.Configuration.IHttpSettings httpSettings, int width, int height)
        {
            SetDynamicSize(new HttpContextWrapper(context), httpSettings, width, height);
        }
    }
}

using System;
using System.IO;
using System.Web;
using obderio.Web.Configuration;
using Xunit;

namespace obderio.Tests
{
    public class DynamicCssHandlerTests
    {
        [Fact]
        public void TemplateExpressionsAreExpandedWithTheScaledContentSize()
        {
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("main.css", "http://localhost/css/main.css", ""), new HttpResponse(output));
            var settings = new HttpSettings();
            // The expected width in the output depends on this 125% scaling together with the
            // 800x600 size set below.
            settings.Display.ScalingPercentage = 125;
            context.SetDynamicSize(settings, 800, 600);
            // The template is read from Templates/main.css beside the test assembly, so it must be
            // copied to the build output.
            var cssPath = Path.Combine(Path.GetDirectoryName(typeof(DynamicCssHandlerTests).Assembly.Location), "Templates", "main.css");

            DynamicCssHandler.OutputCssFile(context, cssPath);
            // The response is buffered, so the StringWriter holds the text only after Flush.
            context.Response.Flush();

            // String results replace the expression; anything else leaves the expression text;
            // empty lines are dropped.
            var nl = Environment.NewLine;
            Assert.Equal(".content {" + nl + "    width: 980px;" + nl + "    height:  ContentHeight ;" + nl + "}" + nl, output.ToString());
            Assert.Equal("text/css", context.Response.ContentType);
        }

        [Fact]
        public void MissingCssAndTemplateIsNotFound()
        {
            var context = new HttpContext(new HttpRequest("none.css", "http://localhost/css/none.css", ""), new HttpResponse(new StringWriter()));

            // With neither the CSS file nor its template present, the handler throws an
            // HttpException with code 404.
            var error = Assert.Throws<HttpException>(() => DynamicCssHandler.OutputCssFile(context, Path.Combine(Path.GetDirectoryName(typeof(DynamicCssHandlerTests).Assembly.Location), "none.css")));

            Assert.Equal(404, error.GetHttpCode());
        }
    }
}

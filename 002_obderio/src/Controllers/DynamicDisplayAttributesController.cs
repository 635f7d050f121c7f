/*
 * Produces the CSS served as text/css: the current display scheme writes its rules first and, when
 * the scaling percentage is not 100, a `.look-scaled` rule with a scale transform is added after
 * them. Both writers append to one memory stream, which is rewound before it is returned.
 */
#nullable enable
using System.Globalization;
using System.IO;
using System.Web.Mvc;
using obderio.Web;
using obderio.Web.Configuration;
using obderio.Web.Extensions;

namespace obderio.Controllers
{
	public class DynamicDisplayAttributesController : Controller
	{
		private IHttpSettings Settings { get; }

		public DynamicDisplayAttributesController(IConfigurationProvider configurationProvider)
		{
			Settings = configurationProvider.Settings;
		}

		[HttpGet]
		public FileResult GetContent()
		{
			MemoryStream memoryStream = new MemoryStream();

			StreamWriter writer = new StreamWriter(memoryStream);
			Settings.Display.CurrentDisplayScheme.WriteCss(writer);

			writer.Flush();

			// Need a new stream writer to ensure that the contents from the previous stream
			// are not overwritten (since the buffer index is 0).
			if (Settings.Display.ScalingPercentage != 100)
			{
				StreamWriter scaleWriter = new StreamWriter(memoryStream);
				scaleWriter.WriteLine(".look-scaled");
				scaleWriter.WriteLine("{");
				// The divisor is a double, so the fraction is kept: a value of 125 gives 1.25 and
				// the rule reads scale(1.25,1.25).
				double scale = Settings.Display.ScalingPercentage / 100d;
				// Invariant culture keeps a decimal point in the CSS where some cultures would
				// write a comma.
				string scaleValue = string.Format(CultureInfo.InvariantCulture, "scale({0},{0})", scale);
				scaleWriter.WriteLine("\t-webkit-transform: {0};", scaleValue);
				scaleWriter.WriteLine("\t-ms-transform: {0};", scaleValue);
				scaleWriter.WriteLine("\ttransform: {0};", scaleValue);
				scaleWriter.WriteLine("\ttransform-origin: top left;");
				scaleWriter.WriteLine("}");

				scaleWriter.Flush();
			}

			// Both writers leave the position at the end, so without rewinding the response body
			// would be empty.
			memoryStream.Position = 0;
			return File(memoryStream, "text/css");
		}
	}
}

/*
 * Turns an image path into a URL: blank paths come back unchanged, and others go through
 * ImageUrlHelper and then UrlHelper.Content, which resolves a leading ~.
 */
using System;
using System.Web.Mvc;
using System.Web;
using obderio.Web.Helpers;

namespace obderio.Web.Extensions
{
	public static class ViewContextExtensions
	{
		public static string ExtractImageUrl(this ViewContext viewContext, string imagePath)
		{
            if (String.IsNullOrWhiteSpace(imagePath))
                return imagePath;

            imagePath = ImageUrlHelper.ExtractImageUrl(viewContext.HttpContext, imagePath);
            return new UrlHelper(viewContext.RequestContext).Content(imagePath);
		}
	}
}

/*
 * Strips a prefix only when the string starts with it under ordinal comparison, otherwise returns
 * the string unchanged.
 */
using System;

namespace obderio.Web.Configuration
{
	public static class StringExtensions
	{
		public static string TrimPrefix(this string original, string prefix)
		{
			if (original.StartsWith(prefix, StringComparison.Ordinal))
				return original.Remove(0, prefix.Length);

			return original;
		}
	}
}

/*
 * String-keyed dictionary using ordinal ignore-case comparison, so "Key" and "KEY" are one entry.
 */
using System;
using System.Collections.Generic;

namespace obderio.Web.Helpers
{
    public class CaseInsensitiveDictionary<T> : Dictionary<string, T>
    {
        public CaseInsensitiveDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }

}

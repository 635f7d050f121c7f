using System;
using System.Linq;

namespace obderio.Web.Helpers
{
    /// <summary>
    /// Helpers to convert between server and browser Ids
    /// </summary>
    public static class BrowserToServerIDConverter
    {
        /// <summary>
        /// Control Id prefix
        /// </summary>
        private const string ControlIDPrefix = "_nlctl";

        /// <summary>
        /// Gets the browser control id for a given id
        /// </summary>
        public static string BrowserControlID(int id)
        {
            // Produces "_nlctl42" for 42. A negative id gives "_nlctl-5", which ControlIDToFieldID
            // reads back as -1.
            return ControlIDPrefix + Convert.ToString(id);
        }

        /// <summary>
        /// Extracts a field id from the web control id
        /// </summary>
        /// <param name="controlId">The Id of the web control</param>
        public static int ControlIDToFieldID(string controlId)
        {
            return ControlIDToFieldID(controlId, ControlIDPrefix);
        }

        /// <summary>
        /// Extracts a field id from the web control id
        /// </summary>
        /// <param name="controlId">The Id of the web control</param>
        /// <param name="controlPrefix">a specific control prefix</param>
        private static int ControlIDToFieldID(string controlId, string controlPrefix)
        {
            // id should have a prefix because the control is created in this way
            if (controlId.Length <= controlPrefix.Length)
            {
                // Covers the bare prefix and anything shorter. A null controlId throws here.
                return -1;
            }
            // if html control contains sub-part, we should ignore it
            int idxDot = controlId.IndexOf(':');
            if(idxDot != -1)
            {
                // Anything after the first ':' is dropped before the prefix search, so
                // "_nlctl42:sub" reads as 42.
                controlId = controlId.Substring(0, idxDot);
            }
            // search if given id contains a field id as suffix
            int idx = controlId.LastIndexOf(controlPrefix, StringComparison.Ordinal);
            // The last occurrence of the prefix is used, so "a_nlctl1_nlctl7" gives 7.
            if (idx < 0)
            {
                return -1;
            }
            // take number starting from ControlId prefix
            string strId = new string(controlId.Substring(idx + controlPrefix.Length).TakeWhile(Char.IsDigit).ToArray());
            if (string.IsNullOrWhiteSpace(strId))
            {
                return -1;
            }
            // A digit run too long for an int fails to parse and gives -1.
            if (int.TryParse(strId, out int fieldId))
            {
                return fieldId;
            }
            return -1;
        }
    }
}

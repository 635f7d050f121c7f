using System;
using System.Web.Script.Serialization;



namespace Meldator
{
    //-------------------------------------------------------------------------
    // Generic JSON parser using http://www.json.org/
    // This uses .NET 3.5
    //
    // Encode object to  ---  Decode to object
    //  ToJSON          <-->    FromJSON
    //
    //-------------------------------------------------------------------------
    public static class CJSONSerializer
    {
        /// <summary>
        /// Recursion limits for ToJSON by kind of object: a data query nests its parameter list
        /// and each parameter's fields.
        /// </summary>
        public enum ESerialization
        {
            DataQuery = 10
        }

        /// <summary>
        /// Uses the serializer's default recursion limit.
        /// </summary>
        public static string ToJSON(this Object oObj)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            return jss.Serialize(oObj);
        }

        public static string ToJSON(this Object oObj, int nRecursionDepth)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            jss.RecursionLimit = nRecursionDepth;
            return jss.Serialize(oObj).Replace("\\u0027", "\'");
        }

        public static Object FromJSON(String sJSON, Type t)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            return jss.Deserialize(sJSON, t);
        }

        /// <summary>
        /// Wrapping the text in quotes turns it into a JSON string literal that the serializer
        /// unescapes. An unescaped double quote inside the text ends the literal early.
        /// </summary>
        public static string UnescapeString(string sEscaped)
        {
            //  Taken from http://stackoverflow.com/questions/5776293/unescape-a-json-string-in-c-sharp
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // Magic happens by simply wrapping it in quotes ...
            return jss.Deserialize<string>("\"" + sEscaped + "\"");
        }

    }

}

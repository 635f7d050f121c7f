/*
 * Wraps an OrderedDictionary that holds JSON-shaped data. Identifiers sit at the top level:
 * tagName, then either row plus col, or id. Attributes are top-level strings, arrays held as
 * ArrayList, or strings one level down inside nested OrderedDictionary objects, addressed by paths
 * of the form "object/attribute". AddOrUpdate, AddIfNotSet and GetAttributeValue split such paths
 * on the first '/', and GetAttributes reports nested keys back in that form. Output is built by
 * hand in GetJSONString, used by ToString. Saved arrays of objects come in through
 * ProcessSavedJSON, which splits, unescapes, parses with CJSONParser and reverses brace escapes,
 * turning any failure into InvalidJSONStringException.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;

namespace Meldator 
{
    /// <summary>
    /// Object for holding Presto JSON strings
    /// </summary>
    [Serializable]
    public class CJSONString
    {
        /// <summary>
        /// String of values that make up the JSON
        /// </summary>
        private OrderedDictionary m_odJSONValues;
        /// <summary>
        /// Top-level keys whose nested objects GetAttributes lists whole instead of expanding into
        /// "object/key" entries.
        /// </summary>
        private const string OPTIONS = "options";
        private const string SQLOPTIONS = "sql_options";
        private const string SOURCE = "source";
        private const string PARAM = "param";

        #region Properties
        /// <summary>
        /// Get the tagName for this JSONString
        /// </summary>
        public string TagName
        {
            get
            {
                // Contains guards the missing case with an empty string, but a non-string value
                // under the key still yields null through the cast; Column, Row and Id follow the
                // same pattern.
                if (m_odJSONValues.Contains("tagName"))
                    return m_odJSONValues["tagName"] as string;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Column Identifier
        /// </summary>
        public string Column
        {
            get 
            {
                if (m_odJSONValues.Contains("col"))
                    return m_odJSONValues["col"] as string;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Row Identifier
        /// </summary>
        public string Row
        {
            get 
            {
                if (m_odJSONValues.Contains("row"))
                    return m_odJSONValues["row"] as string;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Id Identifier
        /// </summary>
        public string Id
        {
            get
            {
                if (m_odJSONValues.Contains("id"))
                    return m_odJSONValues["id"] as string;
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// The values of this JSONString.
        /// </summary>
        public OrderedDictionary Value
        {
            get
            {
                // The live dictionary, so changes made through it alter this object directly.
                return m_odJSONValues;
            }
        }
        public Dictionary<string, object> AsDictionary
        {
            get
            {
                // A shallow copy of the top level only; nested dictionaries and lists are still
                // shared, and a non-string key would cast to null and make Add throw.
                var dict = new Dictionary<string, object>(m_odJSONValues.Count);
                foreach (System.Collections.DictionaryEntry keyValuePair in m_odJSONValues) {
                    dict.Add(keyValuePair.Key as string, keyValuePair.Value);
                }

                return dict;
            }
        }

        /// <summary>
        /// Whether or not there is any non-identifier data in this object.
        /// </summary>
        public bool HasProperties
        {
            get
            {
                // Counts identifier keys and checks whether anything else remains: {tagName, row,
                // col, width} has Count 4 > 2 + 1, so true, while {tagName, id} has Count 2, not
                // above 2, so false; without row+col or id the result is false whatever else is
                // present.
                int nIdentifiers = 0;
                if (m_odJSONValues.Contains("tagName"))
                    nIdentifiers = 1;

                if (m_odJSONValues.Contains("row")
                    && m_odJSONValues.Contains("col"))
                {
                    if (m_odJSONValues.Count > 2 + nIdentifiers)
                        return true;
                }
                if (m_odJSONValues.Contains("id"))
                {
                    if (m_odJSONValues.Count > 1 + nIdentifiers)
                        return true;
                }
                return false;
            }
        }
        #endregion //Properties
        #region Constructors
        /// <summary>
        /// Creates an empty JSON String used for adding new sets of data
        /// </summary>
        public CJSONString()
        {
            m_odJSONValues = new OrderedDictionary();
        }

        /// <summary>
        /// Creates a JSON String Object from a string of valid JSON data.
        /// </summary>
        /// <param name="sJSONString">Valid JSON data</param>
        public CJSONString(string sJSONString)
        {
            m_odJSONValues = new OrderedDictionary();
            CJSONParser.ParseJsonString(sJSONString, m_odJSONValues);
        }

        /// <summary>
        /// Creates a CJSONString from the specified values.
        /// </summary>
        /// <param name="sTagName">JSON Tag Name</param>
        /// <param name="sRow">JSON Row Identifier</param>
        /// <param name="sColumn">JSON Column Identifier</param>
        /// <param name="sID">JSON ID Identifier, used only when no row and column are given</param>
        /// <param name="sObjectType">JSON Object in the format "object"</param>
        /// <param name="sAttr">JSON Attribute for an object in the format "attribute" or "object/attribute"</param>
        /// <param name="sVal">the value of the attribute.</param>
        public CJSONString(string sTagName, string sRow, string sColumn, string sID, string sObjectType, string sAttr, string sVal)
        {
            m_odJSONValues = new OrderedDictionary();

            // row and col are stored only as a pair, and id only when that pair is incomplete, so
            // this constructor never writes both kinds of identifier.
            if (sTagName != null && sTagName != string.Empty)
                m_odJSONValues.Add("tagName", sTagName);

            if (!string.IsNullOrEmpty(sRow) && !string.IsNullOrEmpty(sColumn))
            {
                m_odJSONValues.Add("row", sRow);
                m_odJSONValues.Add("col", sColumn);
            }
            else if (!string.IsNullOrEmpty(sID))
                m_odJSONValues.Add("id", sID);

            // sAttr must not be null here, because AddOrUpdate splits it before anything else.
            AddOrUpdate(sObjectType, sAttr, sVal);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Adds or updates the given attribute to/in this JSONString.
        /// </summary>
        /// <param name="sObjType">The JSON Object to put the attribute in format "object"</param>
        /// <param name="sAttr">the JSON Attribute for the object</param>
        /// <param name="sVal">The value to associate with this attribute</param>
        public void AddOrUpdate(string sObjType, string sAttr, string sVal)
        {
            // An "object/attribute" path overrides sObjType: with sObjType "a", sAttr "b/c" writes
            // object "b", attribute "c"; "/c" keeps object "a" and attribute "c"; "b/c/d" gives
            // attribute "c/d".
            string[] parts = sAttr.Split(new char[] { '/' }, 2);
            if (parts.Length == 2)
            {
                if (parts[0].Length > 0)
                {
                    sObjType = parts[0];
                }
                sAttr = parts[1];
            }

            // Remove it if it's null.
            if (sVal == null)
            {
                // A null value means delete rather than store.
                RemoveAttribute(sObjType, sAttr);
                return;
            }
            else if (sVal.StartsWith("[") && sVal.EndsWith("]"))
            {
                // A bracketed value is parsed into an array that replaces the whole object slot
                // when an object name is known, ignoring sAttr, or sits under sAttr at the top
                // level otherwise.
                if (!string.IsNullOrEmpty(sObjType))
                {
                    m_odJSONValues[sObjType] = CJSONParser.ParseJsonArray(sVal);
                    return;
                }
                else
                {
                    m_odJSONValues[sAttr] = CJSONParser.ParseJsonArray(sVal);
                    return;
                }
            }

            // Chooses where to write: a new nested object when the slot is empty, the existing
            // nested object, or the top level when the slot holds an array or any other
            // non-dictionary value.
            OrderedDictionary lToBeAddedTo = m_odJSONValues;

            if (sObjType != string.Empty && sObjType != null)
            {
                if (m_odJSONValues[sObjType] == null)
                {
                    lToBeAddedTo = new OrderedDictionary();
                    m_odJSONValues.Add(sObjType, lToBeAddedTo);
                }
                else if (m_odJSONValues[sObjType] is OrderedDictionary)
                {
                    lToBeAddedTo = m_odJSONValues[sObjType] as OrderedDictionary;
                }
                else if (m_odJSONValues[sObjType] is ArrayList)
                {
                    lToBeAddedTo = m_odJSONValues;
                }
            }
            else
            {
                lToBeAddedTo = m_odJSONValues;
            }

            // A braced value is parsed and its keys merged into the target dictionary, so sAttr is
            // not used in that case; a value ending in ")}" is stored as plain text.
            if (sVal.StartsWith("{") && sVal.EndsWith("}") && !sVal.EndsWith(")}"))
            {
                CJSONParser.ParseJsonString(sVal, lToBeAddedTo);
            }
            else
            {
                // Indexer assignment adds the key or overwrites it in place, keeping its position.
                lToBeAddedTo[sAttr] = sVal;
            }
        }
        /// <summary>
        /// Add the new sVal to the JSONString ONLY IF the nSpecificObjType/sAttr is not already in the JSONString
        /// </summary>
        /// <param name="sObjType">The JSON Object to put the attribute in format "object"</param>
        /// <param name="sAttr">the JSON Attribute for the object</param>
        /// <param name="sVal">The value to associate with this attribute</param>
        public void AddIfNotSet(string sObjType, string sAttr, string sVal)
        {
            if (null == sVal)
                return;

            // Builds the path in the form GetAttributeValue reads; since that lookup also searches
            // nested objects, an attribute found anywhere one level down counts as already set.
            string sName = "";
            if (sObjType != string.Empty)
                sName = sObjType + "/";
            sName += sAttr;

            if (null == GetAttributeValue(sName))
                AddOrUpdate(sObjType, sAttr, sVal);
        }

        /// <summary>
        /// Gets the value of the given attribute
        /// </summary>
        /// <param name="sAttributePath">The attribute to get the value of</param>
        public string GetAttributeValue(string sAttributePath)
        {
            OrderedDictionary dict = null;
            string sAttribute = string.Empty;

            // Resolves in two steps: the named nested object if it exists, otherwise the top
            // level; then a direct key, otherwise the first nested object at that level holding
            // the attribute.
            string[] attributePath = sAttributePath.Split(new char[] { '/' }, 2);

            if (attributePath.Length == 2)
            {
                string attributeObject = attributePath[0];
                sAttribute = attributePath[1];

                if ((m_odJSONValues.Contains(attributeObject))
                    && (m_odJSONValues[attributeObject] is OrderedDictionary))
                {
                    dict = m_odJSONValues[attributeObject] as OrderedDictionary;
                }
                else
                {
                    // if we didn't find it direct, search components of this dictionary.
                    dict = m_odJSONValues;
                }
            }
            else
            {
                sAttribute = attributePath[0];
                dict = m_odJSONValues;
            }

            if (dict.Contains(sAttribute))
            {
                // Nested objects come back as JSON text from GetJSONString, and arrays as
                // bracketed, comma-joined items in which string items appear exactly as stored,
                // without added quotes.
                if (dict[sAttribute] is OrderedDictionary)
                    return GetJSONString(dict[sAttribute] as OrderedDictionary);

                else if (dict[sAttribute] is ArrayList)
                {
                    StringBuilder sbBuilder = new StringBuilder();

                    foreach (var query in dict[sAttribute] as ArrayList)
                    {
                        string s = string.Empty;

                        if (query is string)
                            s = query as string;
                        else if (query is OrderedDictionary)
                            s = GetJSONString(query as OrderedDictionary);

                        sbBuilder.Append(s + ",");
                    }
                    // TrimEnd drops the trailing separator, so an empty list gives "[]".
                    return "[" + sbBuilder.ToString().TrimEnd(',') + "]";
                }

                // Any other non-string value yields null through the cast.
                return dict[sAttribute] as string;
            }
            else if (dict.Count > 0)
            {
                // Fallback search reaches only one level down, and only string values are
                // returned: with {"options":{"w":"5"}}, asking for "w" or "x/w" both give "5".
                foreach (object dt in dict.Values)
                {
                    if (dt.GetType() == typeof(OrderedDictionary))
                    {
                        OrderedDictionary dtTemp = dt as OrderedDictionary;
                        if (dtTemp.Contains(sAttribute))
                        {
                            return dtTemp[sAttribute] as string;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a list of the attributes in this JSONString.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetAttributes()
        {
            // Returns null rather than an empty list when there are no entries at all.
            if (m_odJSONValues.Count > 0)
            {
                ArrayList lAttributes = new ArrayList();

                foreach (string key in m_odJSONValues.Keys)
                {
                    // With {tagName:"t", font:{size:"2"}, options:{...}} the result is tagName,
                    // font/size, options; values of other types are not listed.
                    if (m_odJSONValues[key] is string || m_odJSONValues[key] is ArrayList)
                    {
                        lAttributes.Add(key);
                    }
                    else if (m_odJSONValues[key] is OrderedDictionary)
                    {
                        if (key == OPTIONS || key == SQLOPTIONS || key == SOURCE)
                        {
                            lAttributes.Add(key);
                        }
                        else
                        {
                            foreach (string sKey in (m_odJSONValues[key] as OrderedDictionary).Keys)
                            {
                                lAttributes.Add((key + "/" + sKey));
                            }
                        }                        
                    }
                }
                return lAttributes;
            }
            return null;
        }

        /// <summary>
        /// Encodes every value in the given dictionary because
        /// json-net does not like braces at all.
        /// </summary>
        /// <param name="dictionary"></param>
        public static void EncodeBraces(OrderedDictionary Dictionary)
        {
            if (Dictionary.Count > 0)
            {
                for (int i = 0; i < Dictionary.Keys.Count; i++)
                {
                    if (Dictionary[i] is OrderedDictionary)
                    {
                        EncodeBraces(Dictionary[i] as OrderedDictionary);
                    }
                    else if (Dictionary[i] is string)
                    {
                        Dictionary[i] = EncodeValue(Dictionary[i] as string);
                    }
                    else if (Dictionary[i] is ArrayList)
                    {
                        ArrayList queryParms = Dictionary[i] as ArrayList;

                        for (int j = 0; j < queryParms.Count; j++)
                        {
                            if (queryParms[j] is OrderedDictionary)
                            {
                                EncodeBraces(queryParms[j] as OrderedDictionary);
                            }
                            else
                            {
                                queryParms[j] = EncodeValue(queryParms[j] as string);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the braces in every value of the given dictionary.
        /// </summary>
        /// <param name="dictionary"></param>
        public static void DecodeBraces(OrderedDictionary Dictionary)
        {
            // Mirror of EncodeBraces, applying the reverse replacement through the same recursion.
            if (Dictionary.Count > 0)
            {
                for (int i = 0; i < Dictionary.Keys.Count; i++)
                {
                    if (Dictionary[i] is OrderedDictionary)
                    {
                        DecodeBraces(Dictionary[i] as OrderedDictionary);
                    }
                    else if (Dictionary[i] is string)
                    {
                        Dictionary[i] = UnEncodeValue(Dictionary[i] as string);
                    }
                    else if (Dictionary[i] is ArrayList)
                    {
                        ArrayList queryParms = Dictionary[i] as ArrayList;

                        for (int j = 0; j < queryParms.Count; j++)
                        {
                            if (queryParms[j] is OrderedDictionary)
                            {
                                DecodeBraces(queryParms[j] as OrderedDictionary);
                            }
                            else
                            {
                                queryParms[j] = UnEncodeValue(queryParms[j] as string);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the string representation of this JSON String.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Scalars are written as quoted strings after EncodeSpecialCharacters, while string
            // items inside arrays are written as stored.
            return GetJSONString(m_odJSONValues);
        }

        /// <summary>
        /// Splits a saved JSON array into CJSONString objects.
        /// </summary>
        /// <param name="sSavedJSON">string being passed from the client delimited with '[' and ']' character</param>
        public static CJSONString[] ProcessSavedJSON(string sSavedJSON)
        {
            // Null or empty input returns null rather than an empty array.
            if (null == sSavedJSON || sSavedJSON == string.Empty)
                return null;

            // Drops the first character, then trims any '[' or ']' from both ends:
            // "[{"a":"1"},{"b":"2"}]" becomes {"a":"1"},{"b":"2"}, which splits into two objects.
            string[] sArray = SplitSavedJSON(sSavedJSON.Substring(1).Trim(new char[] { '[', ']' }));

            if (sArray.Length == 0)
                return null;

            CJSONString[] oCJSONArray = new CJSONString[sArray.Length];
            try
            {
                for (int i = 0; i < oCJSONArray.Length; i++)
                {
                    string sJSONString = sArray[i];
                    // Each piece is unescaped before parsing, and brace escapes are reversed only
                    // after parsing, on the parsed values.
                    sJSONString = DecodeSpecialCharacters(sJSONString);

                    oCJSONArray[i] = new CJSONString(sJSONString);

                    DecodeBraces(oCJSONArray[i].m_odJSONValues);
                }
            }
            catch (Exception)
            {
                // A failure in any element discards the whole batch, and the original exception is
                // not kept as the inner exception.
                throw new InvalidJSONStringException("Error creationg JSONString object.");
            }
            return oCJSONArray;
        }
        private void RemoveAttribute(string sObjectType, string sAttribute)
        {
            // An array slot is removed whole whatever sAttribute is; a nested object loses only
            // that key and is itself removed once empty; anything else removes sAttribute from the
            // top level.
            if(sObjectType != null && m_odJSONValues[sObjectType] is ArrayList)
            {
                m_odJSONValues.Remove(sObjectType);
            }
            else if(sObjectType != null && m_odJSONValues[sObjectType] is OrderedDictionary)
            {
                OrderedDictionary odTemp = m_odJSONValues[sObjectType] as OrderedDictionary;
                if (odTemp.Contains(sAttribute))
                {
                    odTemp.Remove(sAttribute);

                    if (odTemp.Count == 0)
                        m_odJSONValues.Remove(sObjectType);
                }
            }
            else
            {
                m_odJSONValues.Remove(sAttribute);
            }
        }

        #endregion

        /// <summary>
        /// Splits a JSON array into individual CJSONStrings 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string[] SplitSavedJSON(string sSavedJSON)
        {
            // Counts braces outside double-quoted text; a piece ends at a closing brace that
            // brings the depth back to zero and is followed by ",{" or by the end of the string.
            List<string> lReturnList = new List<string>();

            bool bInTheMiddle = false;
            bool bInAString = false;
            int nOpenBrackets = 0;
            int nLast = 0;

            for (int i = 0; i < sSavedJSON.Length; i++)
            {
                char c = sSavedJSON[i];
                if (c == '"')
                {
                    if (bInAString)
                        bInAString = false;
                    else
                        bInAString = true;
                }
                if (c == '{' && !bInAString)
                {
                    bInTheMiddle = true;
                    nOpenBrackets++;
                }
                if (c == '}' && !bInAString)
                {
                    nOpenBrackets--;
                    if (nOpenBrackets == 0)
                        bInTheMiddle = false;

                    // A closing brace at depth zero followed by anything else does not end a
                    // piece, so "{a}, {b}" with a space stays one piece.
                    if (!bInTheMiddle)
                    {
                        // Look for a comma after this bracket, or if this is the end of the string
                        if (AtDelimiter(sSavedJSON, i) || i + 1 == sSavedJSON.Length)
                        {
                            // {"a":{"b":"1"}},{"c":"2"} is cut after the second '}' into
                            // {"a":{"b":"1"}} and {"c":"2"}.
                            lReturnList.Add(sSavedJSON.Substring(nLast, i - nLast + 1));
                            // i + 2 is the '{' of the next object, because AtDelimiter has just
                            // checked the comma at i + 1.
                            nLast = i + 2; // Skip the bracket and the comma.
                            bInTheMiddle = false;
                        }
                    }
                }
            }
            return lReturnList.ToArray();
        }

        private static bool AtDelimiter(string sJSON, int nIndex)
        {
            // True only when the two characters right after nIndex are exactly ',' and '{'; too
            // near the end gives false.
            if (nIndex + 2 >= sJSON.Length)
                return false;
            if (sJSON[nIndex + 1] != ',')
                return false;
            else if (sJSON[nIndex + 2] != '{')
                return false;

            return true;
        }

        /// <summary>
        /// Creates a JSON Format String from the given OrderedDictionary
        /// </summary>
        /// <param name="Dictionary">Dictionary of values to convert to a JSON String</param>
        /// <returns>JSON Format String from the given OrderedDictionary</returns>
        private static string GetJSONString(OrderedDictionary Dictionary)
        {
            StringBuilder sBody = new StringBuilder();
            string sJSONString;
            string sStringEntry;

            // Keeps dictionary order and writes keys without escaping: {tagName:"t",
            // font:{size:"2"}} becomes {"tagName": "t","font":{"size": "2"}}, and an empty
            // dictionary gives "{}".
            foreach (string key in Dictionary.Keys)
            {
                string s = string.Empty;

                if (Dictionary[key] is OrderedDictionary)
                {
                    OrderedDictionary dict = Dictionary[key] as OrderedDictionary;
                    s = "\"" + key + "\":" + GetJSONString(dict) + ",";
                }
                else if (Dictionary[key] is ArrayList)
                {
                    StringBuilder sbBuilder = new StringBuilder();

                    foreach (var query in Dictionary[key] as ArrayList)
                    {
                        string sJSONArrayString = string.Empty;

                        if (query is string)
                            sJSONArrayString = query as string;
                        else if (query is OrderedDictionary)
                            sJSONArrayString = GetJSONString(query as OrderedDictionary);

                        // Array items that are neither strings nor dictionaries add an empty entry
                        // between commas.
                        sbBuilder.Append(sJSONArrayString + ",");
                    }
                    s = "\"" + key + "\": [" + sbBuilder.ToString().TrimEnd(',') + "],";
                }
                else
                {
                    string op = Dictionary[key].ToString();
                    op = EncodeSpecialCharacters(op);
                    s = "\"" + key + "\": \"" + op + "\",";
                }
                sBody.Append(s);
            }

            // Only the final separator should be trimmed, since each entry above ends in a comma.
            sStringEntry = sBody.ToString().TrimEnd(',');
            sJSONString = "{" + sStringEntry + "}";
            return sJSONString;
        }

        private static string EncodeSpecialCharacters(string sJSON)
        {
            // Backslashes are doubled first so the \r and \n escapes added after are not doubled
            // again; a"b followed by a newline and c becomes a&quot;b\nc.
            sJSON = sJSON.Replace("\\", "\\\\");
            sJSON = sJSON.Replace("\"", "&quot;");
            sJSON = sJSON.Replace("\r", "\\r");
            sJSON = sJSON.Replace("\n", "\\n");
            return sJSON;
        }


        private static string DecodeSpecialCharacters(string sJSON)
        {

            // Regex.Unescape turns escapes such as \\ and \n back into characters and throws
            // ArgumentException on an unrecognized escape, which ProcessSavedJSON converts; &quot;
            // is not turned back here.
            sJSON = Regex.Unescape(sJSON);
            sJSON = sJSON.Replace("&apos;", "'");
            return sJSON;
        }

        private static string EncodeValue(string sValue)
        {
            // Verbatim strings make these the literal six-character texts, not the brace
            // characters themselves.
            sValue = sValue.Replace("{", @"\u007B");
            sValue = sValue.Replace("}", @"\u007D");

            return sValue;
        }

        private static string UnEncodeValue(string sValue)
        {
            sValue = sValue.Replace(@"\u007B", "{");
            sValue = sValue.Replace(@"\u007D", "}");

            return sValue;
        }

        private bool IsValidChar(char c)
        {
            if (('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '-')
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Thrown by ProcessSavedJSON when any saved element fails; the constructors only forward to
    /// Exception.
    /// </summary>
    [Serializable]
    public class InvalidJSONStringException : Exception
    {
        public InvalidJSONStringException() : base() { }
        public InvalidJSONStringException(String message) : base(message) { }
        public InvalidJSONStringException(String message, Exception inner) : base(message, inner) { }
    }
}

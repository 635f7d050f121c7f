/*
 * Hand-written JSON reader that builds OrderedDictionary and ArrayList trees by scanning
 * characters, with no tokenizer. ParseJsonString walks an object, collecting a quoted key up to
 * ':' and then a value up to ',', '}' or ']'. When it meets '{' or '[', it scans ahead to the
 * matching close and parses that slice, recursing into itself for objects and calling
 * ParseJsonArray for arrays. ParseJsonArray splits on commas and calls back into ParseJsonString
 * for each embedded object. Every scalar, numbers and booleans included, comes out as a string.
 */
using System.Text;
using System.Collections;
using System.Collections.Specialized;

namespace Meldator
{
    /**
     * Sample usage: 
     * OrderedDictionary data = new OrderedDictionary();
     * 
     * String sJson = "{\"test1\":{\"test2\":{\"test3\":{\"test4\":\"aaa\"},\"test5\":[23.32,545232]}}}";
     * CJSONParser.ParseJsonString(sJson, data);
     * 
     * OrderedDictionary actual = (OrderedDictionary)(((OrderedDictionary)(data["test1"]))["test2"]);
     * OrderedDictionary expected = (OrderedDictionary)(((OrderedDictionary)(((OrderedDictionary)(data["test1"]))["test2"]))["test3"]);
     * 
     * Console.Write("Actual: " + actual["test5"] + " Expected: [23.32, 545232]");
     * 
     * 
     * sJson = "{\"test1\":[{\"test2\":{\"test3\":\"aaa\"},\"test4\":\"Lorem Ipsum Consecutor Est\"},{\"test2\":{\"test3\":\"aaa\"},\"test4\":\"bbb\"}]}";
     * CJSONParser.ParseJsonString(sJson, data);
     * 
     * ArrayList list = ((ArrayList)data["test1"]);
     * for(int i = 0; i < list.Count; i++)
     * {
     *     OrderedDictionary dict = (OrderedDictionary) list[i];
     * 
     *     foreach(DictionaryEntry o in dict)
     *     {
     *         Console.Write(o.Key + "=" + o.Value);
     *     }
     * }
     */


    public static class CJSONParser
    {
        /**
         * JSON parser. Takes in a JSON encoded string and parses it into the provided dictionary.
         * Structured into Key/Value pairs.
         */
        public static void ParseJsonString(string sJson, OrderedDictionary Dictionary)
        {

            bool bInsideString = false;
            bool bIsArray = false;
            bool bIsObject = false;
            // This is only the loop flag for the two scan-ahead loops. It is set back to true
            // after each one so the next nested block can scan.
            bool bEndOfObject = true;

            // True means the next quoted text is a key; false means the value after ':' is being
            // collected.
            bool bInObject = true;

            StringBuilder sKey = new StringBuilder();
            StringBuilder sValue = new StringBuilder();

            // This index moves with i in the for header and is set to i after each scan-ahead. So
            // at the top of each pass it equals i, and slices start at the opening brace or
            // bracket.
            int iDelimeterIndex = 0;
            // TrimStart drops every leading '{', so both the top-level call and recursive calls
            // given "{...}" begin at the first key. The closing '}' stays, because it is what
            // commits the last pair.
            sJson = sJson.TrimStart(new char[] { '{' });


            // These carry a parsed nested value from the scan-ahead to the commit branch below,
            // which stores it under the current key.
            OrderedDictionary obj = new OrderedDictionary();
            ArrayList arr = new ArrayList();

            for (int i = 0; i < sJson.Length; iDelimeterIndex++, i++)
            {

                char cValue = sJson[i];

                if (cValue == '\"' && !bInsideString) // start of String
                {
                    bInsideString = true;
                }
                else if (cValue == '\"' & bInsideString) // end of String
                {
                    bInsideString = false;
                }

                else if (cValue == '{' && !bInsideString) //start of object
                {
                    // Counts braces opened inside the nested object, and only a '}' at depth zero
                    // ends it. Quotes are not considered in this scan. With no matching '}',
                    // sJson[i] runs past the end and throws IndexOutOfRangeException.
                    int iSubObj = 0;
                    bIsObject = true;
                    while (bEndOfObject)
                    {
                        i++;
                        cValue = sJson[i];

                        if (cValue == '}')
                        {
                            if (iSubObj == 0)
                            {
                                // Example: for {"a":{"b":"c"}}, the trim leaves "a":{"b":"c"}}.
                                // The inner '{' is at index 4 and its '}' at 12, so val is the 9
                                // characters {"b":"c"}, which are parsed into obj.
                                string val = sJson.Substring(iDelimeterIndex, (i - iDelimeterIndex) + 1);
                                iDelimeterIndex = i;
                                bEndOfObject = false;
                                ParseJsonString(val, obj);
                            }
                            else
                            {
                                // If we hit a closing bracket, but we're currently nested, decrease nest count
                                iSubObj--;

                            }
                        }
                        if (cValue == '{')
                        {
                            iSubObj++;
                        }
                    }
                    bEndOfObject = true;
                }
                else if (cValue == '[' && !bInsideString) //start of array
                {
                    // The same scan for arrays, counting '[' depth. The slice keeps its brackets,
                    // goes to ParseJsonArray, and the result waits in arr until the commit.
                    int iArray = 0;
                    bIsArray = true;
                    while (bEndOfObject)
                    {
                        i++;
                        cValue = sJson[i];

                        if (cValue == ']')
                        {
                            if (iArray == 0)
                            {
                                string val = sJson.Substring(iDelimeterIndex, (i - iDelimeterIndex) + 1);
                                iDelimeterIndex = i;
                                bEndOfObject = false; //while loop

                                arr = ParseJsonArray(val);

                            }
                            else
                            {
                                iArray--;
                            }
                        }
                        if (cValue == '[')
                        {
                            iArray++;
                        }
                    }
                    bEndOfObject = true;
                }

                // may have changed since first 'if'
                if (cValue != '\"' & bInsideString)
                {
                    // Characters between quotes go to the key while bInObject is set, and to the
                    // value otherwise. The quote marks themselves are never kept.
                    if (bInObject)
                    {
                        sKey.Append(cValue);
                    }
                    else
                    {
                        sValue.Append(cValue);
                    }

                }
                else if (!bInsideString && !bInObject && cValue != '\"' && cValue != ',' && cValue != '}' && cValue != ']' && !char.IsWhiteSpace(cValue))
                {
                    // Unquoted value characters such as digits, signs and the letters of true or
                    // null are kept as text, while whitespace and delimiters are dropped. So 12 is
                    // stored as "12".
                    sValue.Append(cValue);
                }
                // Only the first ':' outside a string switches to value mode. Later colons are
                // appended to the value.
                if (!bInsideString && cValue == ':' & bInObject)
                {
                    bInObject = false;
                }
                else if (!bInsideString && (cValue == '}' || cValue == ',' || cValue == ']'))
                {
                    // A '}', ',' or ']' outside a string ends a pair. Right after a nested block,
                    // its own closing character stores obj or arr. The ',' that follows then finds
                    // an empty key and stores nothing. Keys are written through the indexer, so a
                    // repeated key replaces the earlier value in its original position.
                    bInObject = true;
                    if (bIsObject)
                    {
                        bIsObject = false;
                        Dictionary[sKey.ToString()] = obj;
                        // A new dictionary is needed because the one just stored now belongs to
                        // the result.
                        obj = new OrderedDictionary();
                    }
                    else if (bIsArray)
                    {
                        bIsArray = false;
                        Dictionary[sKey.ToString()] = arr;
                    }
                    else if (sKey.Length > 0)
                    {
                        // The entity &quot; is turned back into a literal double quote.
                        string replacementValue = sValue.ToString().Replace("&quot;", "\"");
                        Dictionary[sKey.ToString()] = replacementValue;
                    }
                    sKey = new StringBuilder();
                    sValue = new StringBuilder();
                }

            }

        }

        /**
         * Parses a JSON encoded array string into a list of values and objects
         */
        public static ArrayList ParseJsonArray(string sJson)
        {
            // The input is expected to include its brackets, as cut out by ParseJsonString.
            ArrayList arr = new ArrayList();

            StringBuilder sValue = new StringBuilder();

            bool bInsideString = false; // if we are inside an item in the array.

            for (int iCharIterator = 0; iCharIterator < sJson.Length; iCharIterator++)
            {
                char cChar = sJson[iCharIterator];
                // This flag only guards the comma split, so commas inside quotes do not end an
                // element.
                if (cChar == '\"' && !bInsideString)
                {
                    bInsideString = true;
                }
                else if (cChar == '\"' & bInsideString)
                {
                    bInsideString = false;
                }


                if (cChar == '{') //New Json Object
                {
                    // Unlike the object scan in ParseJsonString, this one tracks quotes, so braces
                    // inside string values leave the depth alone. It stops on the matching '}',
                    // which the outer loop then steps past. The ',' after it adds nothing because
                    // sValue is empty.
                    bool bInnerString = false;
                    int iInnerJson = 0;
                    int iDelimiter = iCharIterator;
                    iCharIterator = iCharIterator + 1;
                    for (; iCharIterator < sJson.Length; iCharIterator++)
                    {
                        cChar = sJson[iCharIterator];
                        if (iInnerJson == 0 && cChar == '}' && bInnerString == false)
                        {
                            break;
                        }

                        if (cChar == '\"')
                        {
                            bInnerString = !bInnerString;
                        }
                        if (cChar == '{' && bInnerString == false)
                        {
                            iInnerJson += 1;
                        }
                        else if (cChar == '}' && bInnerString == false)
                        {
                            iInnerJson -= 1;
                        }
                    }
                    // The slice runs from '{' to its '}' inclusive, which is the form
                    // ParseJsonString expects.
                    string innerJson = sJson.Substring(iDelimiter, (iCharIterator - iDelimiter) + 1);
                    OrderedDictionary obj = new OrderedDictionary();
                    ParseJsonString(innerJson, obj);
                    arr.Add(obj);


                }
                else if (cChar == ',' && sValue.Length > 0 && !bInsideString)
                {
                    // Elements are stored as raw text without trimming, so [1, 2] yields "1" and "
                    // 2".
                    arr.Add(sValue.ToString());
                    sValue.Clear();
                }
                else if (cChar == '\"' || cChar == '[' || cChar == ']')
                {
                    // Quotes and brackets are skipped, so the elements of an inner array join this
                    // same flat list.
                    continue;
                }
                else if (cChar != ',')
                {
                    sValue.Append(cChar);
                }
            }
            // The last element has no trailing comma and is added here. The check trims, but the
            // stored text is not trimmed.
            if (sValue.ToString().Trim().Length > 0)
            {
                arr.Add(sValue.ToString());
            }
            return arr;
        }

    }

}

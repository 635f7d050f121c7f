/*
 * Holds a query name and an ordered list of CPrestoQueryParm name/value pairs. The object can be
 * built empty, copied from another query, parsed from JSON with "name" and "parms" keys, or
 * derived from a CDynamicSqlQuery by scanning its SQL text for colon-prefixed parameter names.
 * Parameters are matched by exact, case-sensitive name: the AddOrUpdate methods append unknown
 * names, while the Update methods only change names already present.
 * ReplaceParmsFromSQLQueryString combines both to rebuild the list from new SQL while keeping
 * values for names that survive. As an IGridProperty it renders the edited query as JSON text.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Meldator
{
    public class CDynamicDataQuery : IGridProperty
    {
        protected string m_sQueryName;
        /// <summary>
        /// Searched linearly by name, and its order is kept by the parms property. The
        /// PrestoQueryParms getter hands out this same list, and its setter or
        /// ReplaceParmsFromSQLQueryString can swap it out, so a list fetched earlier stops being
        /// this query's list.
        /// </summary>
        protected List<CPrestoQueryParm> m_PrestoQueryParms;
        /// <summary>
        /// Top-level keys the JSON constructor reads for the query name and for the nested object
        /// of parameters.
        /// </summary>
        protected const string NAME = "name";
        protected const string PARAMS = "parms";

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CDynamicDataQuery()
        {
            this.m_sQueryName = string.Empty;
            this.m_PrestoQueryParms = new List<CPrestoQueryParm>();
        }

        /// <summary>
        /// Constructs a new instance of this <see cref="CDynamicDataQuery"/> with the values of an existing object.
        /// </summary>
        /// <param name="OtherQuery">An existing <see cref="CDynamicDataQuery"/> object.</param>
        public CDynamicDataQuery(CDynamicDataQuery OtherQuery)
        {
            // The copy gets its own list filled through AddOrUpdateParameter, with new
            // CPrestoQueryParm objects; duplicate names in OtherQuery collapse, so [a=1, a=2]
            // copies as [a=2].
            this.m_sQueryName = OtherQuery.m_sQueryName;
            this.m_PrestoQueryParms = new List<CPrestoQueryParm>();
            this.SetParametersFromQuery(OtherQuery);
        }

        public CDynamicDataQuery(string sJSONFormat)
        {
            this.m_PrestoQueryParms = new List<CPrestoQueryParm>();

            OrderedDictionary odParsedJSON = new OrderedDictionary();
            CJSONParser.ParseJsonString(sJSONFormat, odParsedJSON);

            // The "as string" cast yields null when the key is absent or not a string, so unlike
            // the other constructors the name can end up null here.
            this.m_sQueryName = odParsedJSON[NAME] as string;
            OrderedDictionary odParms = odParsedJSON[PARAMS] as OrderedDictionary;
            // When "parms" is missing or is not a nested object, the query simply has no
            // parameters.
            if (odParms != null)
            {
                foreach (string key in odParms.Keys)
                {
                    // Each raw value is passed through CJSONSerializer.UnescapeString before
                    // storing; keys come from an OrderedDictionary, so names are already unique.
                    string sEncodedParm = CJSONSerializer.UnescapeString(odParms[key] as string);
                    this.m_PrestoQueryParms.Add(new CPrestoQueryParm(key, sEncodedParm));
                }
            }
        }
        public CDynamicDataQuery(CDynamicSqlQuery SqlQuery)
        {
            this.m_sQueryName = SqlQuery.Name;
            this.m_PrestoQueryParms = new List<CPrestoQueryParm>();
            // Every name found in the SQL text is added with an empty value.
            AddParmsFromSQLQueryString(SqlQuery.Query);
        }

        #endregion

        #region PROPERTIES 

        public OrderedDictionary parms
        {
            get
            {
                // Built fresh on each read, so edits to the returned dictionary never reach
                // m_PrestoQueryParms; Add would throw if two entries shared a ParmName, which
                // AddOrUpdateParameter prevents but direct edits through PrestoQueryParms do not.
                OrderedDictionary parms = new OrderedDictionary();
                foreach (CPrestoQueryParm oPrestoParm in m_PrestoQueryParms)
                {
                    parms.Add(oPrestoParm.ParmName, oPrestoParm.ParmValue);
                }
                return parms;
            }
        }
        public string name { get { return m_sQueryName; } set { m_sQueryName = value; } }

        #endregion

        public void AddOrUpdateParameter(string sParmName, string sParmValue)
        {
            // An existing name keeps its position and takes the new value; only an unknown name is
            // appended at the end.
            if (!UpdateParameter(sParmName, sParmValue))
            {
                m_PrestoQueryParms.Add(new CPrestoQueryParm(sParmName, sParmValue));
            }
        }

        public bool UpdateParameter(string sParmName, string sParmValue)
        {
            foreach (CPrestoQueryParm parm in m_PrestoQueryParms)
            {
                // Stops at the first match, so only one entry is changed and the result says
                // whether any name matched.
                if (sParmName == parm.ParmName)
                {
                    parm.ParmValue = sParmValue;
                    return true;
                }
            }
            return false;
        }

        public void SetParametersFromQuery(CDynamicDataQuery otherQuery)
        {
            // Clearing first makes the result a copy of otherQuery's parameters rather than a
            // union with the current ones.
            this.m_PrestoQueryParms.Clear();
            this.AddOrUpdateParametersFromQuery(otherQuery);
        }

        public void ClearParameters()
        {
            this.m_PrestoQueryParms.Clear();
        }

        #region IGridProperty Members

        public string GetPropertyValue(PropertySpecEventArgs EventArgs)
        {
            string sValue = string.Empty;

            // Serializes the value under edit, not this instance; anything other than a
            // CDynamicDataQuery gives an empty string.
            if (EventArgs.Value is CDynamicDataQuery)
            {
                sValue = CJSONSerializer.ToJSON((EventArgs.Value as CDynamicDataQuery), (int)CJSONSerializer.ESerialization.DataQuery);
            }
            return sValue;
        }

        #endregion

       

        public override string ToString()
        {
            // Only the name is shown, so queries that differ only in parameters display the same.
            return m_sQueryName;
        }

        public void AddOrUpdateParametersFromQuery(CDynamicDataQuery OtherQuery)
        {
            foreach (CPrestoQueryParm parm in OtherQuery.m_PrestoQueryParms)
            {
                AddOrUpdateParameter(parm.ParmName, parm.ParmValue);
            }
        }

        /// <summary>
        /// Copies values only for names this query already has; with this = [a, b] and otherQuery =
        /// [a=1, c=2], a becomes 1 and c is ignored.
        /// </summary>
        public void UpdateParametersFromQuery(CDynamicDataQuery otherQuery)
        {
            foreach (CPrestoQueryParm parm in otherQuery.m_PrestoQueryParms)
            {
                UpdateParameter(parm.ParmName, parm.ParmValue);
            }
        }

        /// <summary>
        /// Scans a SQL query string for parms and adds new parms to this query
        /// as necessary.
        /// </summary>
        /// <param name="sQuery">The SQL query string.</param>
        public void AddParmsFromSQLQueryString(string sQuery)
        {
            // These flags let a colon inside '...' or "..." text be skipped; each quote kind is
            // ignored while inside the other kind.
            bool inSingleQuote = false;
            bool inDoubleQuote = false;
            for (int i = 0; i < sQuery.Length; i++)
            {
                switch (sQuery[i])
                {
                    case '"':
                        // Ignore quotes when we're in a string literal.
                        if (inSingleQuote)
                        {
                            continue;
                        }
                        if (inDoubleQuote)
                        {
                            // This could be an escaped quote, in which case, back it up.
                            if (i + 1 < sQuery.Length && sQuery[i + 1] == '"')
                            {
                                i++;
                                continue;
                            }

                            // The end of a string literal.
                            inDoubleQuote = false;
                        }
                        else
                        {
                            // The beginning of a string literal.
                            inDoubleQuote = true;
                        }
                        continue;

                    case '\'':
                        // Ignore apostrophes when we're in a string literal.
                        if (inDoubleQuote)
                        {
                            continue;
                        }
                        if (inSingleQuote)
                        {
                            // This could be an escaped apostrophe, in which case, back it up.
                            if (i + 1 < sQuery.Length && sQuery[i + 1] == '\'')
                            {
                                i++;
                                continue;
                            }

                            // The end of a string literal.
                            inSingleQuote = false;
                        }
                        else
                        {
                            // The beginning of a string literal.
                            inSingleQuote = true;
                        }
                        continue;

                    case ':':
                        // Only a colon falls through to the parameter check below; every other
                        // character has already continued the loop.
                        break;

                    default:
                        continue;
                }

                if (inDoubleQuote || inSingleQuote)
                {
                    continue;
                }
                // The colon must be followed directly by a name character, so a trailing colon or
                // ": x" adds nothing.
                if ((i + 1) >= sQuery.Length || !IsValidParmNameChar(sQuery[i + 1]))
                {
                    continue;
                }
                // For "WHERE id = :user_id AND s = ':x'", this reads "user_id" and adds it with an
                // empty value, resetting the value if the name already exists; the ':x' inside
                // quotes never gets here.
                string parmName = GetParameterName(sQuery.Substring(i + 1));
                AddOrUpdateParameter(parmName, string.Empty);
                i = i + parmName.Length + 1;
            }
        }

        public string GetParameterName(string sParmString)
        {
            // Collects the leading run of name characters: "abc) x" gives "abc", a string starting
            // with a non-name character gives "".
            string parmName = string.Empty;

            for (int i = 0; i < sParmString.Length; i++)
            {
                if (IsValidParmNameChar(sParmString[i]))
                {
                    parmName += sParmString[i].ToString();
                }
                else
                {
                    return parmName;
                }
            }
            return parmName;
        }

        public bool IsValidParmNameChar(char c)
        {
            // Only ASCII letters, digits and underscore count; accented letters and other Unicode
            // characters end a name.
            if ((('a' <= c) && (c <= 'z')) || (('A' <= c) && (c <= 'Z')) || (c == '_') || (('0' <= c) && (c <= '9')))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the Presto query params directly.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public List<CPrestoQueryParm> PrestoQueryParms 
        {
            // ScriptIgnore keeps this list out of JavaScriptSerializer output, where the parms
            // dictionary carries the parameters instead.
            get { return m_PrestoQueryParms; }
            set { m_PrestoQueryParms = value; }
        }

        /// <summary>
        /// Clears all of the current parameters and adds all parameters from the given SQL query string.
        /// Any parameters from this query that correspond to a parameter from the new SQL string will
        /// replace that SQL string's default value with this one.
        /// </summary>
        public void ReplaceParmsFromSQLQueryString(string sQueryString)
        {
            // With this = [a=1, b=2] and new SQL using :a and :c, the fresh query gets a="" and
            // c="", UpdateParametersFromQuery then sets a=1, and b is dropped; order follows the
            // new SQL.
            CDynamicDataQuery oNewQuery = new CDynamicDataQuery();
            oNewQuery.AddParmsFromSQLQueryString(sQueryString);
            oNewQuery.UpdateParametersFromQuery(this);
            this.PrestoQueryParms = oNewQuery.PrestoQueryParms;
        }
    }
}

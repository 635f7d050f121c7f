/*
 * A matching criterion of type "text" that joins a text, a matcher and a case flag with a screen
 * position given as row, column and length. It is read from a JSON token or created empty, and is
 * serialized under text, matcher, row, col, length and caseSensitive.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CTextMatchingCriterion : CMatchingCriterion, IMatchingCriterionText, IMatchingCriterionPosition
    {
        #region Private Members
        private string m_sText = string.Empty;
        private string m_sMatcher = string.Empty;
        private int m_nRow;
        private int m_nCol;
        private int m_nLength;
        #endregion
        #region Constructors
        /// <summary>
        /// Used for newly added criteria: text and matcher stay empty, the position values stay 0
        /// and CaseSensitive stays false.
        /// </summary>
        public CTextMatchingCriterion()
        {
            m_sType = "text";
        }

        public CTextMatchingCriterion(JToken jObj)
            : base(jObj)
        {
            m_sType = "text";

            // The base constructor has already read name. Missing strings become empty, and a null
            // token or absent key gives 0 for each position value and false for CaseSensitive.
            m_sText = (string)jObj?["text"] ?? string.Empty;
            m_sMatcher = (string)jObj?["matcher"] ?? string.Empty;
            m_nRow = (int)(jObj?["row"] ?? 0);
            m_nCol = (int)(jObj?["col"] ?? 0);
            m_nLength = (int)(jObj?["length"] ?? 0);
            CaseSensitive = (bool)(jObj?["caseSensitive"] ?? false);
        }
        #endregion
        #region Public Accessors

        [JsonProperty(PropertyName = "text")]
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value; }
        }

        [JsonProperty(PropertyName = "matcher")]
        public string Matcher
        {
            get { return m_sMatcher; }
            set { m_sMatcher = value; }
        }
        /// <summary>
        /// Row, Column and Length appear in the tool tip as "(row, col, length n)", for example
        /// "(1, 2, length 4)".
        /// </summary>
        [JsonProperty(PropertyName = "row")]
        public int Row
        {
            get { return m_nRow; }
            set { m_nRow = value; }
        }
        [JsonProperty(PropertyName = "col")]
        public int Column
        {
            get { return m_nCol; }
            set { m_nCol = value; }
        }
        [JsonProperty(PropertyName = "length")]
        public int Length
        {
            get { return m_nLength; }
            set { m_nLength = value; }
        }
        [JsonProperty(PropertyName = "caseSensitive")]
        public bool CaseSensitive { get; set; }
        #endregion
    }
}

/*
 * A matching criterion of type "field" that holds a row, a column and a length, all integers. It
 * is read from a JSON token or created empty, and is serialized under row, col and length.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CFieldMatchingCriterion : CMatchingCriterion, IMatchingCriterionPosition
    {
        private int m_nRow;
        private int m_nCol;
        private int m_nLength;

        #region Constructors
        public CFieldMatchingCriterion()
        {
            m_sType = "field";
        }

        public CFieldMatchingCriterion(JToken jObj)
            : base(jObj)
        {
            m_sType = "field";

            // A null token or an absent key gives 0 for each value; the base constructor has
            // already read the name.
            m_nRow = (int)(jObj?["row"] ?? 0);
            m_nCol = (int)(jObj?["col"] ?? 0);
            m_nLength = (int)(jObj?["length"] ?? 0);
        }
        #endregion

        #region Public Accessors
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
        /// <summary>
        /// A Length of -1 makes CMatchingCriteriaFactory leave the length out of the tool tip, so
        /// "(5, 10)" is shown instead of "(5, 10, length 8)".
        /// </summary>
        [JsonProperty(PropertyName = "length")]
        public int Length
        {
            get { return m_nLength; }
            set { m_nLength = value; }
        }
        #endregion
    }
}

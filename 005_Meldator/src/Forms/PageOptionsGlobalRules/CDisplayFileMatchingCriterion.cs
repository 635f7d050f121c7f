/*
 * A matching criterion of type "displayfile" that carries a text, a matcher name and a
 * case-sensitivity flag. It is either created empty or read from a JSON token, and Json.NET writes
 * it back under the keys text, matcher and caseSensitive.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CDisplayFileMatchingCriterion : CMatchingCriterion, IMatchingCriterionText
    {
        #region Private Members
        private string m_sText = string.Empty;
        private string m_sMatcher = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Used for newly added criteria: only the type tag is set, so text and matcher stay empty
        /// and CaseSensitive stays false.
        /// </summary>
        public CDisplayFileMatchingCriterion()
        {
            m_sType = "displayfile";
        }
        public CDisplayFileMatchingCriterion(JToken jObj)
            : base(jObj)
        {
            m_sType = "displayfile";

            // The base constructor has already read name. A null token or a missing key leaves
            // text and matcher empty and CaseSensitive false.
            m_sText = (string)jObj?["text"] ?? string.Empty;
            m_sMatcher = (string)jObj?["matcher"] ?? string.Empty;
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

        [JsonProperty(PropertyName = "caseSensitive")]
        public bool CaseSensitive { get; set; }
        #endregion
    }
}

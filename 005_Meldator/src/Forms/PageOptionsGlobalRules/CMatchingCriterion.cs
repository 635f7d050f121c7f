/*
 * Base for matching criteria: it holds a type tag and a name, and Json.NET serializes them as type
 * and name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CMatchingCriterion : IExpression, IMatchingCriterion
    {
        #region Protected Members
        protected string m_sType = string.Empty;
        protected string m_sName = string.Empty;
        #endregion
        #region Constructors
        public CMatchingCriterion() { }

        /// <summary>
        /// Reads only the name. A null token or a missing key leaves it empty, and the type is left
        /// for the subclass constructor to set.
        /// </summary>
        public CMatchingCriterion(JToken jObj) 
        {
            m_sName = (string)jObj?["name"] ?? string.Empty;
        }
        #endregion
        #region Public Accessors

        /// <summary>
        /// Read-only from outside; each subclass writes m_sType in its constructors, and the base
        /// leaves it empty.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type
        {
            get { return m_sType; }
        }

        [JsonProperty(PropertyName = "name")]
        public string Name 
        {
            get { return m_sName; }
            set { m_sName = value; }
        }
        #endregion
    }
}

/*
 * A matching criterion of type "window" with no values beyond its name.
 */
using Newtonsoft.Json.Linq;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CWindowMatchingCriterion : CMatchingCriterion
    {
        #region Constructors
        public CWindowMatchingCriterion()
        {
            m_sType = "window";
        }

        public CWindowMatchingCriterion(JToken jObj)
            : base(jObj)
        {
            m_sType = "window";
        }
        #endregion
    }
}

namespace Meldator.Forms.PageOptionsGlobalRules
{
    /// <summary>
    /// A criterion with an empty type and name, returned instead of null.
    /// </summary>
    public class CNullMatchingCriterion : CMatchingCriterion
    {
        public CNullMatchingCriterion()
        {
            m_sType = string.Empty;
        }
    }
}

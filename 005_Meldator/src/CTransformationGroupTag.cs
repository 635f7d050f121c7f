namespace Meldator
{
    /// <summary>
    /// Held in the Tag of a transformations list group: what selects the element on the page (id,
    /// identifier, type, value) and where it sits on the screen. Row 0 means the element has no
    /// screen position. Fields, so that int.TryParse can fill the row and column directly.
    /// </summary>
    public class CTransformationGroupTag
    {
        public string m_sId;
        public string m_sIdentifier;
        public string m_sType;
        public string m_sValue;
        public int m_nRow;
        public int m_nCol;
    }
}

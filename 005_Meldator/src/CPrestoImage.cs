namespace Meldator
{
    /// <summary>
    /// An image value of the property grids: the path of the image file that CustomFileNameEditor
    /// picked, or empty for none.
    /// </summary>
    public class CPrestoImage : IGridProperty
    {
        private string m_sImagePath;

        public CPrestoImage()
        {
            m_sImagePath = string.Empty;
        }

        public CPrestoImage(string sImagePath)
        {
            m_sImagePath = sImagePath;
        }

        public string ImagePath
        {
            get { return m_sImagePath; }
            set { m_sImagePath = value; }
        }

        public string GetPropertyValue(PropertySpecEventArgs EventArgs)
        {
            string sValue = string.Empty;
            if (EventArgs.Value is CPrestoImage)
            {
                sValue = EventArgs.Value.ToString();
            }
            return sValue;
        }

        public override string ToString()
        {
            return m_sImagePath ?? string.Empty;
        }
    }
}

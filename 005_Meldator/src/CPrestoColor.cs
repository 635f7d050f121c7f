using System.ComponentModel;
using System.Drawing;

namespace Meldator
{
    /// <summary>
    /// A colour value of the property grids (element properties, global transformations, skin
    /// editor), edited with CustomColorEditor. Its text is the HTML form of the colour ("#FF8000"
    /// or a known name), and empty for no colour.
    /// </summary>
    public class CPrestoColor : IGridProperty
    {
        private Color m_Color;

        public CPrestoColor()
        {
            m_Color = Color.Empty;
        }

        public CPrestoColor(Color Color)
        {
            m_Color = Color;
        }

        [Browsable(false)]
        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>
        /// Formats the grid value instead of this instance, and returns an empty string when the
        /// value is not a CPrestoColor.
        /// </summary>
        public string GetPropertyValue(PropertySpecEventArgs EventArgs)
        {
            string sValue = string.Empty;
            if (EventArgs.Value is CPrestoColor)
            {
                sValue = EventArgs.Value.ToString();
            }
            return sValue;
        }

        public override string ToString()
        {
            // ColorTranslator.ToHtml gives "" for Color.Empty.
            return ColorTranslator.ToHtml(m_Color);
        }
    }
}

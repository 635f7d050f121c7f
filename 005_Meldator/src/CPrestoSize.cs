/*
 * A width/height pair exposed as an editable grid property through CPrestoSizeConverter,
 * defaulting to 0 by 0 and rendered as "width,height".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Meldator
{
  [TypeConverter(typeof(CPrestoSizeConverter))]
  internal class CPrestoSize : IGridProperty
  {
    private int m_nWidth;
    private int m_nHeight;

    public CPrestoSize()
    {
      m_nWidth = 0;
      m_nHeight = 0;
    }

    public CPrestoSize(int nWidth, int nHeight)
    {
      m_nWidth = nWidth;
      m_nHeight = nHeight;
    }

    [DescriptionAttribute("The width property sets the width of an element. The width property does not include padding, borders, or margins!")]
    public int width
    {
      get 
      { 
        return m_nWidth; 
      }
      set 
      {   
        m_nWidth = value;
      }
    }

    [DescriptionAttribute("The height property sets the height of an element. The height property does not include padding, borders, or margins!")]
    public int height
    {
      get 
      { 
        return m_nHeight; 
      }
      set 
      {   
        m_nHeight = value;
      }
    }

    /// <summary>
    /// Reads the value carried by the event, not this instance: a size of 300 by 200 gives
    /// "300,200", and a value of any other type gives an empty string.
    /// </summary>
    public string GetPropertyValue(PropertySpecEventArgs EventArg)
    {
      string sValue = String.Empty;
      if (EventArg.Value is CPrestoSize)
      {
        CPrestoSize Size = (CPrestoSize)EventArg.Value;
        sValue = Size.width + "," + Size.height;
      }
      return sValue;
    }

    public override string ToString()
    {
      return m_nWidth.ToString() + "," + m_nHeight.ToString();
    }
  }
}

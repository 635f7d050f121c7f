/*
 * A left/top pair shown as an editable grid property through CPrestoPointConverter, with
 * description text for the grid, and rendered as "left,top".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Meldator
{
	[TypeConverter(typeof(CPrestoPointConverter))]
  public class CPrestoPoint : IGridProperty
  {
    private int m_nTop;
    private int m_nLeft;

    /// <summary>
    /// The arguments come left first, although top is stored first.
    /// </summary>
    public CPrestoPoint(int nLeft, int nTop)
    {
      m_nTop = nTop;
      m_nLeft = nLeft;
    }

    [DescriptionAttribute("For absolutely positioned elements, the left property sets the left edge of an element to a unit to the left/right of the left edge of its containing element. For relatively positioned elements, the left property sets the left edge of an element to a unit to the left/right to its normal position. ")]
    public int left
    {
      get { return m_nLeft; }
      set { m_nLeft = value; }
    }

    [DescriptionAttribute("For absolutely positioned elements, the top property sets the top edge of an element to a unit above/below the top edge of its containing element. For relatively positioned elements, the top property sets the top edge of an element to a unit above/below its normal position. ")]
    public int top
    {
      get { return m_nTop; }
      set { m_nTop = value; }
    }

    /// <summary>
    /// Formats the value carried by the event, not this instance: a point (10, 20) gives "10,20",
    /// and any other value gives an empty string.
    /// </summary>
    public string GetPropertyValue(PropertySpecEventArgs EventArgs)
    {
      string sValue = String.Empty;
      if (EventArgs.Value is CPrestoPoint)
      {
        CPrestoPoint Pos = (CPrestoPoint)EventArgs.Value;
        sValue = Pos.left + "," + Pos.top;
      }
      return sValue;
    }

    public override string ToString()
    {
      return left + "," + top;
    }
  }
}

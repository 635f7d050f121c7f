/*
 * Holds a query parameter as a mutable pair of name and value strings, both set at construction.
 */
namespace Meldator
{
  public class CPrestoQueryParm
  {
    private string m_sParmName;
    private string m_sParmValue;
    
    public CPrestoQueryParm(string sParmName, string sParmValue)
    {
      m_sParmName = sParmName;
      m_sParmValue = sParmValue;
    }

    public string ParmName
    {
      get { return m_sParmName; }
      set { m_sParmName = value; }
    }

    public string ParmValue
    {
      get { return m_sParmValue; }
      set { m_sParmValue = value; }
    }
  }
}

/*
 * Holds one JSON string, which stays empty until set through sJSON.
 */
namespace Meldator
{
 public class CTransformation
 {
  private string m_sJSON;
  public string sJSON
  {
   set { m_sJSON = value; }
   get { return m_sJSON; }
  }

  public CTransformation()
  {
   m_sJSON = string.Empty;
  }
 }
}

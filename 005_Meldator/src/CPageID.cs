/*
 * Identifies a page by an integer key, an integer sequence and a type string, and converts between
 * that form and fixed-width text or UTF-8 bytes. Equality compares all three parts, and the ==
 * operator handles nulls before deferring to Equals.
 */
using System;
using System.Text;
using Meldator.HelperClasses;

namespace Meldator
{
  public class CPageID
  {
    private int m_nKey;
    private int m_nSequence;
    private string m_sType;

    /// <summary>
    /// The default page is key 0, sequence 0, type "D".
    /// </summary>
    public CPageID()
    {
      m_nKey = 0;
      m_nSequence = 0;
      m_sType = "D";
    }

    public CPageID(int nKey, int nSeq, string sType)
    {
      m_nKey = nKey;
      m_nSequence = nSeq;
      m_sType = sType;
    }

    public CPageID(string sKey, string sSequence, string sType)
    {
      // TrimEnd with an empty array removes trailing white space before parsing.
      m_nKey = IntParser.Parse(sKey.TrimEnd(new char[] { }));
      m_nSequence = IntParser.Parse(sSequence.TrimEnd(new char[] { }));
      m_sType = sType;
    }

    public CPageID(byte[] Key, byte[] Sequence, byte[] Type)
    {
      m_nKey = IntParser.Parse(Encoding.UTF8.GetString(Key));
      m_nSequence = IntParser.Parse(Encoding.UTF8.GetString(Sequence));
      m_sType = Encoding.UTF8.GetString(Type);
    }

    /// <summary>
    /// Zero-padded to 9 digits, so key 42 gives "000000042"; Key returns the UTF-8 bytes of that
    /// text.
    /// </summary>
    public string sKey
    {
      get { return m_nKey.ToString().PadLeft(9, '0'); }
    }

    /// <summary>
    /// Zero-padded to 5 digits, so sequence 7 gives "00007".
    /// </summary>
    public string sSequence
    {
      get { return m_nSequence.ToString().PadLeft(5, '0'); }
    }

    public string sType
    {
      get { return m_sType; }
      set { m_sType = value; }
    }

    public byte[] Key
    {
      get { return Encoding.UTF8.GetBytes(sKey); }
    }

    public byte[] Sequence
    {
      get { return Encoding.UTF8.GetBytes(sSequence); }
    }

    public byte[] Type
    {
      get { return Encoding.UTF8.GetBytes(sType); }
    }

    public int nKey
    {
      get { return m_nKey; }
      set { m_nKey = value; }
    }

    public int nSequence
    {
      get { return m_nSequence; }
      set { m_nSequence = value; }
    }

    public override bool Equals(object Obj)
    {
      CPageID PageId = Obj as CPageID;
      if(PageId == null)
        return false;

      return (this.nKey == PageId.nKey && this.nSequence == PageId.nSequence && this.sType == PageId.sType);
    }

    public static bool operator ==(CPageID Obj1, CPageID Obj2)
    {
      if ((object)Obj1 == null)
        return (object)Obj2 == null;
      return Obj1.Equals(Obj2);
    }
    
    public static bool operator !=(CPageID Obj1, CPageID Obj2)
    {
      return !(Obj1 == Obj2);
    }

    /// <summary>
    /// The type is left out of the hash. Equal pages still share key and sequence, so equal objects
    /// hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      return (sKey.GetHashCode() + sSequence.GetHashCode());
    }

    /// <summary>
    /// Unpadded, unlike sKey and sSequence: key 42 with sequence 7 gives "42,7".
    /// </summary>
    public string GetKeySeq()
    {
      return m_nKey.ToString() + "," + m_nSequence.ToString();
    }
  }
}

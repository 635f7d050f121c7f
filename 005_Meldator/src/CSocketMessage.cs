/*
 * CSocketMessage holds one message in three parallel forms, as bytes, as a string and as chars,
 * and each constructor and AppendBytes keeps the three in step, decoding with Encoding.Default.
 * Fixed-position getters cut a range out of one form and parse it as an int, a float or a
 * yyyyMMddHHmmss timestamp; when the range does not fit they return 0, null, an empty string or
 * DateTime.MinValue. CSocketMessageUtf8 lets the base constructor fill all three forms first and
 * then overwrites the text or the bytes with their UTF-8 form. CHashIdentifier holds three strings
 * and compares them by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Meldator
{
	public class CSocketMessage : ICloneable
	{
		protected eSocketMsgType m_pType;
		protected byte[] m_pBytes;
		protected string m_sString;
		protected char[] m_pChars;

		public eSocketMsgType pType { get { return m_pType; } }
		/// <summary>
		/// Counts bytes, not characters; with no bytes it gives 0.
		/// </summary>
		public int nLength { get { if (m_pBytes != null) return m_pBytes.Length; else return 0; } }
		public byte[] pAsBytes { get { return m_pBytes; } }
		public string sAsString { get { return m_sString; } }
		public char[] pAsChars { get { return m_pChars; } }
		/// <summary>
		/// Passes the byte count as the length, so when the bytes outnumber the decoded characters
		/// the range check in GetSubMsgAsInt fails and 0 is returned.
		/// </summary>
		public int nAsInt { get { return this.GetSubMsgAsInt(0, m_pBytes.Length); } }
		public DateTime pAsDateTime
		{
			get
			{
				// Only a text of exactly 14 characters is parsed. The "0" prefix turns a blank
				// field into 0, so a blank month becomes 0 and the DateTime constructor throws
				// ArgumentOutOfRangeException, which is caught as MinValue.
				if (m_sString.Length == 14)
				{
					try
					{
					// yyyyMMddHHmmss
					return new DateTime(Convert.ToInt32("0" + m_sString.Substring(0, 4).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(4, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(6, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(8, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(10, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(12, 2).Trim()));
					}
					catch (ArgumentOutOfRangeException)
					{
						return DateTime.MinValue;
					}
					catch (FormatException)
					{
						return DateTime.MinValue;
					}
				}
				return DateTime.MinValue;
			}
		}

		public CSocketMessage()
		{
			m_pType = eSocketMsgType.NONE;
			m_pBytes = null;
			// The text starts empty rather than null, so the string getters can read its Length;
			// the bytes and chars stay null until data is given.
			m_sString = "";
			m_pChars = null;
		}

		public CSocketMessage(eSocketMsgType pType)
		{
			m_pType = pType;
			m_pBytes = null;
			m_sString = "";
			m_pChars = null;
		}

		public CSocketMessage(eSocketMsgType pType, byte[] pIncomingMsg)
		{
			m_pType = pType;
			m_pBytes = pIncomingMsg;
			m_sString = Encoding.Default.GetString(pIncomingMsg);
			m_pChars = m_sString.ToCharArray();
		}

		public CSocketMessage(eSocketMsgType pType, string sIncomingMsg)
		{
			m_pType = pType;
			m_pBytes = Encoding.Default.GetBytes(sIncomingMsg);
			m_sString = sIncomingMsg;
			m_pChars = sIncomingMsg.ToCharArray();
		}

		public CSocketMessage(eSocketMsgType pType, char[] pIncomingMsg)
		{
			m_pType = pType;
			m_pBytes = Encoding.Default.GetBytes(pIncomingMsg);
			m_sString = new string(pIncomingMsg);
			m_pChars = pIncomingMsg;
		}

		public byte[] GetSubMsgAsBytes(int nStartPos, int nLength)
		{
			// The slice must end inside the buffer: with 10 bytes, start 8 and length 3 give 11 >
			// 10, so null is returned.
			if (nLength > 0 && (nStartPos + nLength) <= m_pBytes.Length)
			{
				int a;
				byte[] pBytes = new byte[nLength];
				for (a = 0; a < nLength; a++)
					pBytes[a] = m_pBytes[a + nStartPos];
				return pBytes;
			}
			else return null;
		}

		public string GetSubMsgAsString(int nStartPos, int nLength)
		{
			if (nLength > 0 && (nStartPos + nLength) <= m_sString.Length)
				return m_sString.Substring(nStartPos, nLength);
			else return string.Empty;
		}

		public char[] GetSubMsgAsChars(int nStartPos, int nLength)
		{
			if (nLength > 0 && (nStartPos + nLength) <= m_pChars.Length)
			{
				int a;
				char[] pChars = new char[nLength];
				for (a = 0; a < nLength; a++)
					pChars[a] = m_pChars[a + nStartPos];
				return pChars;
			}
			else return null;
		}

		public int GetSubMsgAsInt(int nStartPos, int nLength)
		{
			int nVal;
			if (nLength > 0 && (nStartPos + nLength) <= m_sString.Length && Int32.TryParse(m_sString.Substring(nStartPos, nLength).Trim(), out nVal)  )
				return nVal;
			else return 0;
		}

		public float GetSubMsgAsFloat(int nStartPos, int nLength, int nDecimalPlaces)
		{
			if (nLength > 0 && (nStartPos + nLength) <= m_sString.Length)
			{
				double nVal;
				// The separator sits just before the decimal digits: with length 8 and 2 places it
				// is index 5, so "00012.50" becomes "00012,50" under a comma culture and parses as
				// 12.5. Whatever character is at that index gets overwritten.
				int nDecimalSepPos = nLength - nDecimalPlaces - 1;
				String strValue = m_sString.Substring(nStartPos, nLength);

				if (strValue.Substring(nDecimalSepPos, 1) != System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
				{
					strValue = strValue.Substring(0, nDecimalSepPos) + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + strValue.Substring(nDecimalSepPos + 1);
				}
				if (Double.TryParse(strValue, out nVal))
					return (float)nVal;
			}
			return (float)0.0;
		}

		public DateTime GetSubMsgAsDateTime(int nStartPos)
		{
			// An all-blank 14-character field returns MinValue without any parsing.
			if (nStartPos + 14 <= m_sString.Length && (m_sString.Substring(nStartPos, 14).Trim() != string.Empty))
			{
				try
				{
					return new DateTime(Convert.ToInt32("0" + m_sString.Substring(nStartPos, 4).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(nStartPos + 4, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(nStartPos + 6, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(nStartPos + 8, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(nStartPos + 10, 2).Trim()),
										Convert.ToInt32("0" + m_sString.Substring(nStartPos + 12, 2).Trim()));
				}
				catch (ArgumentOutOfRangeException)
				{
					return DateTime.MinValue;
				}
				catch (FormatException)
				{
					return DateTime.MinValue;
				}
			}
			else return DateTime.MinValue;
		}

		/// <summary>
		/// Only the first nLength bytes of pIncomingMsg are taken.
		/// </summary>
		public void AppendBytes(byte[] pIncomingMsg, int nLength)
		{
			if (pIncomingMsg != null)
			{
				if (m_pBytes != null)
				{
					List<byte> pBytesNew = new List<byte>();
					pBytesNew.AddRange(m_pBytes);
					int nn;
					for (nn = 0; nn < nLength; nn++)
						pBytesNew.Add(pIncomingMsg[nn]);
					m_pBytes = pBytesNew.ToArray();
				}
				else
				{
					m_pBytes = new byte[nLength];
					int nn;
					for (nn = 0; nn < nLength; nn++)
						m_pBytes[nn] = pIncomingMsg[nn];
				}
				// The whole buffer is decoded again, not just the new bytes, so the text and chars
				// always match every byte held.
				m_sString = Encoding.Default.GetString(m_pBytes);
				m_pChars = m_sString.ToCharArray();
			}
		}

		/// <summary>
		/// The clone is built from the same byte array, so both messages share it, and its text is
		/// decoded with Encoding.Default even when called on a CSocketMessageUtf8.
		/// </summary>
		public object Clone()
		{
			if (this.m_pBytes == null)
				return new CSocketMessage(this.m_pType);
			return new CSocketMessage(this.m_pType, this.m_pBytes);
		}
	}

	public class CSocketMessageUtf8 : CSocketMessage
	{
		public CSocketMessageUtf8(eSocketMsgType pType, byte[] pIncomingMsg) :
			base(pType, pIncomingMsg)
		{
			// The base constructor decoded the text with Encoding.Default. It is decoded again as
			// UTF-8 here, and m_pChars is rebuilt from it.
			m_sString = Encoding.UTF8.GetString(pIncomingMsg);
			m_pChars = m_sString.ToCharArray();
		}

		public CSocketMessageUtf8(eSocketMsgType pType, string sIncomingMsg) :
			base(pType, sIncomingMsg)
		{
			// The base constructor has already stored the Encoding.Default bytes; they are
			// replaced only in the case tested below.
			int nLen = sIncomingMsg.Length;
			byte[] pBytes = Encoding.UTF8.GetBytes(sIncomingMsg);
			// Keeps every UTF-8 byte, which are more than the string has characters when any
			// character is outside ASCII.
			if (pBytes.Length > nLen)
			{
				m_pBytes = pBytes;
			}
		}

		public CSocketMessageUtf8(eSocketMsgType pType, string sIncomingMsg, int nMaxLenInBytes) :
			base(pType, sIncomingMsg)
		{
			byte[] pBytes = Encoding.UTF8.GetBytes(sIncomingMsg);
			if (pBytes.Length > nMaxLenInBytes)
			{
				// Drops one character at a time from the end until the UTF-8 bytes fit: "aé" with
				// a limit of 2 is 3 bytes, so "a" (1 byte) is kept. The string and chars still
				// hold the full untrimmed text.
				int j = sIncomingMsg.Length;
				while (pBytes.Length > nMaxLenInBytes)
				{
					j--;
					pBytes = Encoding.UTF8.GetBytes(sIncomingMsg.Substring(0, j));
				}
				m_pBytes = new byte[pBytes.Length];
				Array.Copy(pBytes, m_pBytes, pBytes.Length);
			}
			else
			{
				m_pBytes = Encoding.UTF8.GetBytes(sIncomingMsg);
			}
		}

		public CSocketMessageUtf8(eSocketMsgType pType, char[] pIncomingMsg) :
			base(pType, pIncomingMsg)
		{
			m_pBytes = Encoding.UTF8.GetBytes(pIncomingMsg);
		}

		/// <summary>
		/// Takes the type and shares the byte array of pMsg, then decodes it as UTF-8; pMsg must
		/// carry bytes, as GetString needs a non-null array.
		/// </summary>
		public CSocketMessageUtf8(CSocketMessage pMsg)
		{
			m_pType = pMsg.pType;
			m_pBytes = pMsg.pAsBytes;
			m_sString = Encoding.UTF8.GetString(m_pBytes);
			m_pChars = m_sString.ToCharArray();
		}

		/// <summary>
		/// This hides the base method instead of overriding it, so a call through a CSocketMessage
		/// reference runs the base version and leaves Encoding.Default text.
		/// </summary>
		public new void AppendBytes(byte[] pIncomingMsg, int nLength)
		{
			if (pIncomingMsg != null)
			{
				base.AppendBytes(pIncomingMsg, nLength);
				// The base call has already grown m_pBytes; only the text is redone here.
				m_sString = Encoding.UTF8.GetString(m_pBytes);
				m_pChars = m_sString.ToCharArray();
			}
		}
	}

	public class CHashIdentifier
	{
		public string Row { get; set; }
		public string Column { get; set; }
		public string Length { get; set; }

		public CHashIdentifier()
		{
			this.Row = string.Empty;
			this.Column = string.Empty;
			this.Length = string.Empty;
		}

		public CHashIdentifier(string sRow, string sCol, string sLen)
		{
			this.Row = sRow;
			this.Column = sCol;
			this.Length = sLen;
		}

		public CHashIdentifier Clone()
		{
			return new CHashIdentifier(this.Row, this.Column, this.Length);
		}

		public override bool Equals(object obj)
		{
			// A null or a different type gives false; otherwise all three strings must match
			// exactly.
			CHashIdentifier pIdentifier = obj as CHashIdentifier;
			if (pIdentifier != null && this.Row == pIdentifier.Row && this.Column == pIdentifier.Column && this.Length == pIdentifier.Length)
				return true;
			else return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}

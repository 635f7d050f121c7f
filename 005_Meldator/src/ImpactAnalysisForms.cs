/*
 * Two plain data holders. ScreenDetails carries a screen's unique key, sequence number,
 * description and a flag saying whether it has customizations. ScreenCustomizations carries one
 * customization's type, key and description. Neither class checks its values or refers to the
 * other.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meldator
{
	#region CustomizationsForms
	/// <summary>
	/// This contains all screen details provided by the user (Screen Sequence Number, Unique Key & Description)
	/// </summary>
	public class ScreenDetails
	{
		/// <summary>
		/// Backing field for UniquKey; the property is the only way callers reach it.
		/// </summary>
		private string    m_sUniqueKey;
		private string    m_sSequenceNumber;
		private string    m_sDescription;
		private bool      m_bHasCustomizations;

		/// <summary>
		/// Every string starts as empty rather than null, so callers can read these properties
		/// before assigning them without checking for null.
		/// </summary>
		public ScreenDetails()
		{
			m_sUniqueKey         = string.Empty;
			m_sSequenceNumber    = string.Empty;
			m_sDescription       = string.Empty;
			m_bHasCustomizations = false;
		}

		/// <summary>
		/// Arguments are stored exactly as passed, so a null argument stays null and is returned by
		/// the matching property.
		/// </summary>
		public ScreenDetails(string sUniqueKey, string sSeqNumber, string sDesc, bool bHasCustomizations )
		{
			m_sUniqueKey         = sUniqueKey;
			m_sSequenceNumber    = sSeqNumber;
			m_sDescription       = sDesc;
			m_bHasCustomizations = bHasCustomizations;
		}

		public string UniquKey
		{
			get { return m_sUniqueKey; }
			set { m_sUniqueKey = value; }
		}

		public string SequenceNumber
		{
			get { return m_sSequenceNumber; }
			set { m_sSequenceNumber = value; }
		}

		public string Description
		{
			get { return m_sDescription; }
			set { m_sDescription = value;  }
		}

		public bool HasCustomizations
		{
			get { return m_bHasCustomizations; }
			set { m_bHasCustomizations = value; }
		}

	}

	/// <summary>
	/// This holds Customization information for each screen within a report.
	/// </summary>
	public class ScreenCustomizations
	{
		private string m_sCustomizationType;
		private string m_sCustomizationKey;
		private string m_sCustomizationDesc;

		/// <summary>
		/// Like ScreenDetails, each string starts empty instead of null.
		/// </summary>
		public ScreenCustomizations()
		{
			m_sCustomizationType = string.Empty;
			m_sCustomizationKey  = string.Empty;
			m_sCustomizationDesc = string.Empty;
		}

		/// <summary>
		/// Stores the values unchanged; an empty type or key is accepted.
		/// </summary>
		public ScreenCustomizations(string sType, string sKey, string sDescription)
		{
			m_sCustomizationType = sType;
			m_sCustomizationKey = sKey;
			m_sCustomizationDesc = sDescription;
		}

		public string Type
		{
			get { return m_sCustomizationType; }
			set { m_sCustomizationType = value; }
		}
		public string Key
		{
			get { return m_sCustomizationKey; }
			set { m_sCustomizationKey = value; }
		}
		public string Description
		{
			get { return m_sCustomizationDesc; }
			set { m_sCustomizationDesc = value; }
		}
	}
	#endregion
}

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

namespace Meldator.Api
{
	partial class CPrestoApi : CApiRequest
	{
		/// <summary>
		/// Parses a compact "yyyyMMddHHmmss" stamp, e.g. "20240131235959" gives 31 Jan 2024
		/// 23:59:59; blank or unparseable input yields DateTime.MinValue.
		/// </summary>
		static private System.DateTime ChangeDate(string sChangeDate)
		{
			// MinValue is the "no date" result, since TryParseExact also writes MinValue into dt
			// when parsing fails.
			System.DateTime dt = System.DateTime.MinValue;

			try
			{
				// Try to convert to a valid date
				if (!string.IsNullOrWhiteSpace(sChangeDate))
				{
					string format = "yyyyMMddHHmmss";
					// A null format provider uses the current culture, which matters little here
					// because the format holds digits only.
					System.DateTime.TryParseExact(
							sChangeDate.Trim(),
							format,
							null,
							DateTimeStyles.None,
							out dt
					);
				} // if
			} // try
			catch (System.FormatException)
			{
			} // catch

			return dt;
		} // ChangeDate

		public List<string> GetSkinsList()
		{
			List<string> l = null;
			NameValueCollection data = new NameValueCollection();

			// Clear the last error received
			LastError = string.Empty;

			// Request the list of available skins
			var result = Send("/skins", "GET", data);

			if (result.Status == "success")
			{
				l = new List<string>();
				if (result.Data != null)
				{
					for (int i = 0; i < result.Data.Count; i++)
					{
						// Each entry's dynamic "dir" member is read as the skin name; an entry
						// without it throws at run time.
						l.Add(result.Data[i].dir.ToString());
					} // for
				} // if
				else
				{
					// A success status with no data still returns an empty list, so callers must
					// also check LastError to tell this apart from an empty skin list.
					LastError = "Content is not returned";
				} // else
			} // if
			else
			{
				LastError = result.Message;
			} // else

			// Null means the request failed, while an empty list means it succeeded.
			return l;
		} // GetSkinsList

		public int DetachCustomization(ECustomizationType eType, int nCustomId, CPageID Page, string sScreenType)
		{
			NameValueCollection customdata = new NameValueCollection();

			// The enum member's name, not its numeric value, is sent as the type.
			customdata.Add("type", System.Enum.GetName(typeof(ECustomizationType), eType));
			customdata.Add("customId", nCustomId.ToString());
			customdata.Add("key", Page.sKey);
			customdata.Add("seq", Page.sSequence);
			customdata.Add("screenType", sScreenType);

			// Send request to detach the customization
			var result = Send("/customizations", "PATCH", customdata);

			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return 0;
			} // if

			if (result.Data != null)
			{
				// Only the first data row is read, and its "rowcount" is cast to int, which throws
				// if the value is not an integer.
				return (int)result.Data[0]["rowcount"];
			} // if
			else
			{
				// Zero is returned for both a failure and a detach that affected no rows, so
				// callers can't tell these apart by the value alone.
				return 0;
			}
		} // DetachCustomization


		public bool EnableCustomization(CPageID Page, string sEnabled, string sScreenType)
		{
			NameValueCollection customdata = new NameValueCollection();

			customdata.Add("key", Page.sKey);
			customdata.Add("seq", Page.sSequence);
			customdata.Add("screenType", sScreenType);
			// This uses the same route and verb as the detach call, and only the set of fields
			// sent differs.
			customdata.Add("enabled", sEnabled);

			// Send request to enable or disable the customization
			var result = Send("/customizations", "PATCH", customdata);

			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return false;
			} // if

			return true;
		} // EnableCustomization

		public bool DeleteCustomTableWindow(CPageID Page, string sDltType)
		{
			NameValueCollection customdata = new NameValueCollection();

			customdata.Add("key", Page.sKey);
			// The panel option calls send "sequence", while the customization calls send "seq" for
			// the same page field.
			customdata.Add("sequence", Page.sSequence);
			customdata.Add("type", Page.sType);
			customdata.Add("target", sDltType);

			// Send request to delete one of custom configuration
			var result = Send("/paneloptions", "DELETE", customdata);

			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return false;
			}
			return true;
		}//DeleteCustomTableWindow

		public bool ResetPanelOption(CPageID Page)
		{
			NameValueCollection data = new NameValueCollection();

			data.Add("key", Page.sKey);
			data.Add("sequence", Page.sSequence);
			data.Add("type", Page.sType);

			// Send request to reset to default
			var result = Send("/paneloptions", "PATCH",
				null, data);

			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return false;
			}
			return true;
		}//ResetPanelOption

		public bool SavePanelOption(
			CPageID Page,
			string sConfig,
			string sTableDetail,
			string sWindowDetail)
		{
			NameValueCollection customdata = new NameValueCollection();

			customdata.Add("key", Page.sKey);
			customdata.Add("sequence", Page.sSequence);
			customdata.Add("type", Page.sType);

			NameValueCollection formdata = new NameValueCollection();

			formdata.Add("config", sConfig);
			formdata.Add("table", sTableDetail);
			formdata.Add("window", sWindowDetail);

			// Send request to save the panel options in the form data
			var result = Send("/paneloptions", "POST",
				null, customdata, formdata);

			if (result.Status != "success")
			{
				LastError = result.Message;
				return false;
			}
			return true;

		}//SavePanelOption

		public int AddCustomJs(CPageID Page, string sType, string sCustomizationName)
		{
			NameValueCollection urlparams = new NameValueCollection();

			urlparams.Add("id", Page.sKey);
			urlparams.Add("sequence", Page.sSequence);
			urlparams.Add("type", sType);
			// The name check result is sent as a "1"/"0" flag and the name is sent either way.
			urlparams.Add("isNameValid", UiHelpers.IsValidName(sCustomizationName) ? "1" : "0");

			NameValueCollection formparams = new NameValueCollection();

			formparams.Add("name", sCustomizationName);
			// A new script is created with empty content, and its body is stored later through the
			// PUT call.
			formparams.Add("content", "");

			// Create the customization
			var result = Send("/customjs", "POST",
				null,	// URL params not needed. In the URL for reference only.
				urlparams,
				formparams);

			// Zero means the script was not created.
			if (result.Data != null && result.Status == "success")
			{
				// Response JSON Object returned: {"id":58}
				return result.Data.id;
			} // if
			else
			{
				LastError = result.Message;
				return 0;
			} // else

		} // AddCustomJs

		public bool UpdateCustomJs(int nJsId, string sDescription)
		{
			NameValueCollection urlcustom = new NameValueCollection();

			urlcustom.Add("id", nJsId.ToString());
			urlcustom.Add("isNameValid", UiHelpers.IsValidName(sDescription) ? "1" : "0");

			NameValueCollection formdata = new NameValueCollection();

			// store sdescription data in the formdata variable
			formdata.Add("description", sDescription.PadRight(250));

			var result = Send("/customjs", "PATCH",
				null,	// URL params not needed. In the URL for reference only.
				urlcustom,
				formdata);

			if (result.Status == "success")
			{
				return true;
			} // if
			else
			{
				LastError = result.Message;
				return false;
			}
		} // UpdateCustomJs

		public bool SaveCustomJs(int nId, string sContent)
		{
			NameValueCollection urlparams = new NameValueCollection();

			urlparams.Add("id", nId.ToString());

			NameValueCollection formparams = new NameValueCollection();

			// store the js in a variable
			formparams.Add("content", sContent);

			// call the api
			var result = Send("/customjs", "PUT",
				null,	// URL params not needed. In the URL for reference only.
				urlparams,
				formparams);

			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return false;
			}
			return true;
		} // SaveCustomJs

		public bool DeleteJs(int nId)
		{
			NameValueCollection data = new NameValueCollection();
			data.Add("id", nId.ToString());

			var result = Send("/customjs", "DELETE", data);
			if (result == null || result.Status != "success")
			{
				LastError = result.Message;
				return false;
			}
			return true;
		}//DeleteJs
	}
}

/*
 * Lists, deletes and creates screen identities through the "/identity" endpoint, using the
 * inherited Send call. Each method builds its parameter collections, sends one request and, when
 * the status is not "success", copies the response message into LastError. Listing turns each
 * returned row into an Identity, and creation returns the sequence number from the response.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Meldator.HelperClasses;

namespace Meldator.Api
{
	internal partial class CPrestoApi : CApiRequest
	{
		/// <summary>
		/// Returns an empty list both on failure and when no rows come back, so callers tell the
		/// two apart by LastError, which is cleared before sending.
		/// </summary>
		public List<Identity> GetScreenIdentityList(int nKey)
		{
			List<Identity> lIdentitys = new List<Identity>();

			NameValueCollection nvGetParams = new NameValueCollection();
			nvGetParams.Add("key", nKey.ToString());

			LastError = string.Empty;
			CApiResponse apiResponse = Send("/identity", "GET", nvGetParams, null, null, false);

			if (apiResponse.Status == "success")
			{
				if (apiResponse.Data != null)
				{

					for (int i = 0; i < apiResponse.Data.Count; i++)
					{
						int Seq = 0;

						// A non-numeric ID leaves Seq at 0 instead of throwing.
						Int32.TryParse(apiResponse.Data[i]["ID"].ToString(), out Seq);

						string sDesc = "";
						if (apiResponse.Data[i]["DESC"] != null)
						{
							// DESC is passed through HexToUtf8 and then trimmed, which strips the
							// space padding that CreateIdentity adds.
							sDesc = TextHelpers.HexToUtf8(apiResponse.Data[i]["DESC"].ToString());
							sDesc = sDesc.Trim();
						}

						lIdentitys.Add(new Identity(nKey, Seq, sDesc, CMainForm.Main.PageMode));
					}
				}
			}
			else
			{
				LastError = apiResponse.Message;
			}
			return lIdentitys;
		}

		public bool DeleteIdentity(Identity Ident)
		{
			NameValueCollection nvGetParams = new NameValueCollection();
			nvGetParams.Add("key", Ident.Id.sKey);
			nvGetParams.Add("sequence", Ident.Id.sSequence);

			CApiResponse apiResponse = Send("/identity", "DELETE", nvGetParams, null, null, false);

			if (apiResponse == null || apiResponse.Status != "success")
			{
				LastError = apiResponse.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the new sequence, or 0 when the request fails or the response carries no
		/// sequence.
		/// </summary>
		public int CreateIdentity(Identity Ident, string sScreenSize, string sRawScreen, string sOptions, string sTableOptions, string sScreenFields)
		{
			NameValueCollection nvGetParams = new NameValueCollection();

			nvGetParams.Add("key", Ident.Id.sKey);
			nvGetParams.Add("sequence", Ident.Id.sSequence);
			nvGetParams.Add("screenSize", sScreenSize);
			nvGetParams.Add("options", sOptions);
			nvGetParams.Add("tableOptions", sTableOptions);
			nvGetParams.Add("screenFields", sScreenFields);

			NameValueCollection nvPostParams = new NameValueCollection();
			// Pads with spaces to 256 characters, so "Login" gets 251 trailing spaces; longer
			// descriptions are left unchanged.
			nvPostParams.Add("description", Ident.Description.PadRight(256));
			nvPostParams.Add("rawScreen", sRawScreen);

			CApiResponse apiResponse = Send("/identity", "POST", null, nvGetParams, nvPostParams, false);
			int nSeq = 0;

			if (apiResponse == null || apiResponse.Status != "success")
			{
				LastError = apiResponse.Message;
				return 0;
			}
			if (apiResponse.Data.sequence != null)
			{
				nSeq = (int)apiResponse.Data.sequence;
			}
			return nSeq;
		}
	}
}

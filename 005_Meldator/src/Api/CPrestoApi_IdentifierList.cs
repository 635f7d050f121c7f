/*
 * Fetches the identifiers for one page from the /identifiers endpoint and turns each returned row
 * into an Identifier with name, position, size and optional content. API failures are reported
 * through LastError and leave the returned list empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Specialized;

namespace Meldator.Api
{
	internal partial class CPrestoApi : CApiRequest
	{
		public List<Identifier> GetIdentifierList(CPageID Page)
		{
			List<Identifier> output = new List<Identifier>();
			NameValueCollection args = new NameValueCollection
				{
					{ "key", Page.sKey },
					{ "sequence", Page.sSequence }
				};

			// Cleared first so a message left by an earlier call is not read as this call's
			// failure.
			LastError = string.Empty;
			CApiResponse response = Send("/identifiers", "GET", args, null, null, false);
			if (response.Status == "success")
			{
				if (response.Data != null)
				{
					for (int i = 0; i < response.Data.Count; i++)
					{
						Identifier identifier = new Identifier();
						identifier.sName = response.Data[i]["NAME"].ToString().Trim();
						// int.Parse throws on a non-numeric ROW, COL, HEIGHT or WIDTH, so one bad
						// row aborts the whole call rather than being skipped.
						identifier.nStartRow = int.Parse(response.Data[i]["ROW"].ToString().Trim());
						identifier.nStartColumn = int.Parse(response.Data[i]["COL"].ToString().Trim());
						identifier.nHeight = int.Parse(response.Data[i]["HEIGHT"].ToString().Trim());
						identifier.nWidth = int.Parse(response.Data[i]["WIDTH"].ToString().Trim());

						string sContent = "";
						// CONTENT may be absent; the row is then still added, with sContent left
						// at the Identifier's default.
						if (response.Data[i]["CONTENT"] != null)
						{
							sContent = Meldator.HelperClasses.TextHelpers.HexToUtf8(response.Data[i]["CONTENT"].ToString().Trim());
							identifier.sContent = sContent;
						}
						output.Add(identifier);
					}
				}
				else
					LastError = "Content is not returned";
			}
			else
				LastError = response.Message;

			return output;
		}
	}
}

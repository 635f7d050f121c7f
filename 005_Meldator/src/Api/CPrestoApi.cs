/*
 * Reads, saves, renames, deletes and attaches transformations and adds and reads custom pages by
 * calling routes through a single shared instance. Every request goes through the overridden Send,
 * which copies the server message and response code onto the instance. Callers can therefore read
 * LastError and LastResponseCode after a method returns false, -1, 0 or nothing. The read methods
 * ask for file contents and hand back the data as text, or an empty string when there is none.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meldator.Api
{
	partial class CPrestoApi : CApiRequest
	{
    /// <summary>
    /// Created on the first read of Instance and reused by every later read.
    /// </summary>
    private static CPrestoApi m_Instance;
    /// <summary>
    /// Overwritten by Send after each request, together with LastError.
    /// </summary>
    public CApiResponse.ResponseCode LastResponseCode;
    private const int ENCODING_UTF8 = 1208;

    public static CPrestoApi Instance
    {
      get
      {
        if (m_Instance == null)
        {
          m_Instance = new CPrestoApi();
        }
        return m_Instance;
      }
    }

    public override CApiResponse Send(string sRoute,
                                      string sMethod,
                                      NameValueCollection Parameters = null,
                                      NameValueCollection PostParameters = null,
                                      NameValueCollection Files = null,
                                      bool bExpectFileContents = false)
    {
      // Runs the request in the base class and then records its outcome, so wrappers that discard
      // the response still leave the result readable.
      CApiResponse result = base.Send(sRoute,
                                      sMethod,
                                      Parameters,
                                      PostParameters,
                                      Files,
                                      bExpectFileContents);

      // Both fields reflect only the most recent request, so read them before making another call.
      LastError = result.Message;
      LastResponseCode = result.Code;

      return result;
    }

    public string GetTransformationsById(int nId)
    {
      NameValueCollection parameters = new NameValueCollection
      {
        {"TransformationId", nId.ToString()}
      };

      // Passing true asks the base for file contents, and the data is returned as text; null data
      // gives "".
      CApiResponse response = Send("/transformations", "GET", parameters, null, null, true);
      return (response.Data == null) ? "" : response.Data.ToString();
    }

    public void DeleteTransformationById(int nId)
    {

      NameValueCollection parameters = new NameValueCollection
      {
        {"TransformationId", nId.ToString()}
      };

      // The response is not returned, so callers learn the outcome only from LastError and
      // LastResponseCode.
      Send("/transformations", "DELETE", parameters, null, null, false);
    }

    public bool RenameTransformation(int nId, string sDescription, string sIsValidName)
    {

      NameValueCollection url = new NameValueCollection
      {
        {"mode", "rename"},
        {"TransformationId", nId.ToString()},
        {"IsValidName", sIsValidName}
      };

      NameValueCollection post = new NameValueCollection
      {
        {"Description", sDescription}
      };

      CApiResponse response = Send("/transformations", "PATCH", null, url, post, false);

      // Any status other than "success" counts as failure, and LastError then holds the response
      // message.
      if (response == null || response.Status != "success")
      {
        LastError = response.Message;
        return false;
      }

      return true;
    }

    public int SaveTransformation(int nId, string sDescription, bool bIsValidName, string sContent)
    {
      // Converts Windows line endings before upload, so "a\r\nb" becomes "a\nb"; a lone "\r" is
      // left as it is.
      sContent = sContent.Replace("\r\n", "\n");
      NameValueCollection url = new NameValueCollection
      {
        {"TransformationId", nId.ToString()},
        {"IsValidName", bIsValidName ? "1" : "0"}
      };

      NameValueCollection post = new NameValueCollection
      {
        {"Description", sDescription},
        {"content", sContent}
      };

      CApiResponse response = Send("/transformations", "POST", null, url, post, false);

      // True when the call failed, either with no response or with status "error".
      dynamic bFailed = response == null || (response.Status == "error");

      // Only the status "error", missing data or a missing id count as failure; any other status
      // that carries an id is treated as success.
      if (bFailed || response.Data == null || response.Data.id == null)
      {
        // Starts from a generic message and replaces it with the server's message when one is
        // present.
        LastError = "No response from server";

        if (response != null && response.Message != null)
        {
          LastError = response.Message;
        }

        return -1;
      }

      // The dynamic id is converted to the int return value.
      return response.Data.id;
    }

    public bool AttachTransformationById(int nId, string sPanelKey, string sScreenSeq, string sType)
    {
      // Key is zero-padded to 9 characters and Seq to 5, so "42" becomes "000000042" and "7"
      // becomes "00007"; longer values pass through unchanged.
      NameValueCollection parameters = new NameValueCollection
      {
        {"mode", "attach"},
        {"TransformationId", nId.ToString()},
        {"Key", sPanelKey.PadLeft(9, '0')},
        {"Seq", sScreenSeq.PadLeft(5, '0')},
        {"Type", sType}
      };

      CApiResponse response = Send("/transformations", "PATCH", parameters, null, null, false);

      if (response == null || response.Status != "success")
      {
        LastError = response.Message;
        return false;
      }

      return true;
    }

    public int AddCustomPage(int nKey, ref int nSequence, string sScreenSize, string sRawScreen, string sType, string sCustomizationName, string sContent )
    {
      NameValueCollection url = new NameValueCollection
      {
        {"key", nKey.ToString()},
        {"sequence", nSequence.ToString()},
        {"type", sType},
        {"screenSize", sScreenSize},
        {"rawScreen", sRawScreen},
        {"isNameValid", UiHelpers.IsValidName(sCustomizationName) ? "1" : "0"}
      };

      NameValueCollection post = new NameValueCollection
      {
        {"customizationName", sCustomizationName},
        {"content", sContent}
      };

      CApiResponse response = Send("/custompages", "POST", null, url, post, false);

      if (response == null || response.Status != "success")
      {
        LastError = response.Message;
        return 0;
      }

      // A success without data also returns 0, so 0 alone does not tell failure apart from a
      // missing id.
      return (response.Data == null) ? 0 : response.Data.id;
    }

    public string GetCustomHtmlById(int nId)
    {
      NameValueCollection parameters = new NameValueCollection
      {
        {"id", nId.ToString()}
      };

      CApiResponse response = Send("/custompages", "GET", parameters, null, null, true);
     
      // Same pattern as GetTransformationsById, but keyed by "id".
      return (response.Data == null) ? "" : response.Data.ToString();
    }
  }
}

/*
 * Turns plain text into HTML fragments for the browser. BuildHtmlString walks the text character
 * by character into a StringBuilder, turning line breaks into <br>, the ¶ character into <p>,
 * spaces in runs or at the start into encoded non-breaking spaces, and encoding or delegating
 * every other character. The EncodeTextWithMnumonic overloads strip '&' markers, underline the
 * marked character and report it as an access key, which GetMnumonic returns on its own.
 * GetDhtmlText applies the same space, paragraph and line-break rules by editing the string in
 * place but leaves all other characters unencoded.
 */
using System;
using System.Text;
using System.Web;

namespace obderio.Web.Helpers
{
    /// <summary>
    /// Helps with HTML strings to render in the browser
    /// </summary>
    public static class HtmlStringHelper
    {
        #region fields
        /// <summary>
        /// Converted to HTML form in BuildHtmlString
        /// </summary>
        private const char PararagraphChar = '¶';

        /// <summary>
        /// non-breaking html space
        /// </summary>
        private const char NonBreakSpaceChar = '\u00A0';
        #endregion fields

        #region methods
        /// <summary>
        /// Matches the Func&lt;char, string&gt; shape of extendedCharProcessingFunc, so passing it
        /// to BuildHtmlString appends every other character as-is instead of HTML-encoded.
        /// </summary>
        public static string AllowHtml(char currentChar)
        {
            return Convert.ToString(currentChar);
        }

        /// <summary>
        /// Builds HTML from a string for display in the browser.
        /// Embedded spaces stay as spaces, paragraph character is turned into a paragraph tag,
        /// begin and trailing spaces and tabs are converted to non breaking spaces.
        /// Specified characters are HTMLEncoded.
        /// </summary>
        /// <param name="textToUpdate">text to update</param>
        public static string BuildHtmlString(this string textToUpdate)
        {
            return BuildHtmlString(textToUpdate, null);
        }

        /// <summary>
        /// Builds HTML from a string for display in the browser.
        /// Embedded spaces stay as spaces, paragraph character is turned into a paragraph tag,
        /// begin and trailing spaces and tabs are converted to non breaking spaces.
        /// Specified characters are HTMLEncoded.
        /// </summary>
        /// <param name="textToUpdate">text to update</param>
        /// <param name="extendedCharProcessingFunc">Function to process extended chars - if null, extended chars are ignored </param>
        public static string BuildHtmlString(this string textToUpdate, Func<char, string> extendedCharProcessingFunc)
        {
            StringBuilder htmlStringBuilder = new StringBuilder();
            for (int i = 0; i < textToUpdate.Length; i++)
            {
                // A CR LF pair produces a single <br>; i is advanced past the LF so it is not
                // turned into a second break.
                if (textToUpdate.Substring(i).StartsWith("\r\n", StringComparison.Ordinal))
                {
                    htmlStringBuilder.Append("<br>");
                    i++;
                    continue;
                }
                char currentChar = textToUpdate[i];
                switch (currentChar)
                {
                    case ' ':
                        // leading or trailing space?
                        {
                            bool processAsNonBreakingSpace = false;
                            // A space becomes a non-breaking space when it is the first character
                            // or touches another space or non-breaking space on either side.
                            // Example: "a  b" gives two non-breaking spaces, while "a b" keeps its
                            // single plain space.
                            if (i == 0)
                            {
                                processAsNonBreakingSpace = true;
                            }
                            else if (i < textToUpdate.Length - 1 && (' ' == textToUpdate[i + 1] ||
                                                                     NonBreakSpaceChar == textToUpdate[i + 1]))
                            {
                                processAsNonBreakingSpace = true;
                            }
                            else if (i > 0 && (' ' == textToUpdate[i - 1] || NonBreakSpaceChar == textToUpdate[i - 1]))
                            {
                                processAsNonBreakingSpace = true;
                            }

                            if (processAsNonBreakingSpace)
                            {
                                // The non-breaking space is HTML-encoded here, unlike
                                // GetDhtmlText, which inserts the raw character.
                                htmlStringBuilder.Append(HttpUtility.HtmlEncode(NonBreakSpaceChar.ToString()));
                            }
                            else
                            {
                                htmlStringBuilder.Append(currentChar);
                            }
                            break;
                        }
                    case PararagraphChar:
                        // Only an opening <p> is emitted; no closing tag is added.
                        htmlStringBuilder.Append("<p>");
                        break;
                    // A CR or LF that is not part of a CR LF pair gives one <br> each.
                    case '\r':
                        htmlStringBuilder.Append("<br>");
                        break;
                    case '\n':
                        htmlStringBuilder.Append("<br>");
                        break;
                    default:
                        // Without a callback each remaining character is HTML-encoded; with one,
                        // its return value is appended unencoded, so the callback owns any
                        // escaping.
                        if (extendedCharProcessingFunc == null)
                        {
                            htmlStringBuilder.Append(HttpUtility.HtmlEncode(currentChar));
                        }
                        else
                        {
                            htmlStringBuilder.Append(extendedCharProcessingFunc(currentChar));
                        }
                        break;
                }
            }
            return htmlStringBuilder.ToString();
        }

        public static string EncodeTextWithMnumonic(this string textToUpdate)
        {
            return EncodeTextWithMnumonic(textToUpdate, HttpUtility.HtmlEncode);
        }

        public static string EncodeTextWithMnumonic(this string textToUpdate, Func<string, string> htmlEncodeFunc)
        {
            string accessKey;
            return EncodeTextWithMnumonic(textToUpdate, htmlEncodeFunc, out accessKey);
        }

        public static string EncodeTextWithMnumonic(string textToUpdate, Func<string, string> htmlEncodeFunc, out string accessKey)
        {
            // Empty and null input both give an empty result and an empty access key.
            accessKey = string.Empty;
            if (String.IsNullOrEmpty(textToUpdate))
            {
                return string.Empty;
            }
            int idx = -1;
            for (int i = 0; i < textToUpdate.Length; i++)
            {
                // Each '&' that has a following character is removed. After removal the loop's i++
                // steps over the character that followed, so "&&" leaves one literal '&' and marks
                // nothing, while a '&' at the very end is kept.
                if ('&' == textToUpdate[i] && i + 1 < textToUpdate.Length)
                {
                    if ('&' != textToUpdate[i + 1])
                    {
                        // Only the last single '&' decides the mnemonic because later ones
                        // overwrite idx. Example: "Mne&monic" sets idx to 3, the text becomes
                        // "Mnemonic" and the access key "M".
                        idx = i; //  mnemonic s mne&monic
                    }
                    // remove '&'
                    textToUpdate = textToUpdate.Substring(0, i) + textToUpdate.Substring(i + 1);
                }
            }

            if (-1 != idx)
            {
                // underscore mnemonic
                accessKey = textToUpdate[idx].ToString().ToUpper();
                // The three pieces are encoded separately so the <u> tags themselves stay
                // unencoded, giving "Mne<u>m</u>onic" for the example.
                textToUpdate = htmlEncodeFunc(textToUpdate.Substring(0, idx)) + "<u>" + htmlEncodeFunc(textToUpdate[idx].ToString()) + "</u>" +
                               htmlEncodeFunc(textToUpdate.Substring(idx + 1));
            }
            else
            {
                textToUpdate = htmlEncodeFunc(textToUpdate);
            }
            return textToUpdate;
        }

        public static string GetMnumonic(this string text)
        {
            string accessKey;
            // Runs the full encoding only for its access key; the encoded text is discarded.
            EncodeTextWithMnumonic(text, HttpUtility.HtmlEncode, out accessKey);
            return accessKey;
        }

        public static string GetDhtmlText(string text)
        {
            string innerText = text;
            // Null or empty text is returned unchanged, so null stays null.
            if (string.IsNullOrEmpty(innerText))
            {
                return innerText;
            }
            for (int i = 0; i < innerText.Length; i++)
            {
                if (' ' == innerText[i])
                {
                    bool processAsNonBreakingSpace = false;
                    if (i == 0)
                    {
                        processAsNonBreakingSpace = true;
                    }
                    else if (i < innerText.Length - 1 &&
                             (' ' == innerText[i + 1] || NonBreakSpaceChar == innerText[i + 1]))
                    {
                        processAsNonBreakingSpace = true;
                    }
                    else if (i > 0 && (' ' == innerText[i - 1] || NonBreakSpaceChar == innerText[i - 1]))
                    {
                        processAsNonBreakingSpace = true;
                    }

                    // The NonBreakSpaceChar test on the left neighbour matters here: the earlier
                    // space in a run has already been replaced, so the last space of "a   b" is
                    // found through it.
                    if (processAsNonBreakingSpace)
                    {
                        innerText = innerText.Remove(i, 1);
                        innerText = innerText.Insert(i, NonBreakSpaceChar.ToString());
                    }
                } // end space character processing
                else if (PararagraphChar == innerText[i])
                {
                    innerText = innerText.Remove(i, 1);
                    innerText = innerText.Insert(i, "<p>");
                }
                else if ('\r' == innerText[i])
                {
                    innerText = innerText.Remove(i, 1);
                    // After removing the CR, an LF now sitting at i is removed too so CR LF yields
                    // one <br>; the guard handles a CR at the very end.
                    if (i < innerText.Length && '\n' == innerText[i])
                    {
                        innerText = innerText.Remove(i, 1);
                    }
                    // Inserted tags are scanned by later iterations, but their characters match no
                    // case, so they pass through unchanged.
                    innerText = innerText.Insert(i, "<br>");
                }
                else if ('\n' == innerText[i])
                {
                    innerText = innerText.Remove(i, 1);
                    innerText = innerText.Insert(i, "<br>");
                }
            } // end for
            return innerText;
        }
        #endregion methods
    }
}

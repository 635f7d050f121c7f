/*
 * Holds string utilities with no shared state. They split a flat terminal screen buffer into
 * display lines, convert text to and from an uppercase hex encoding of its UTF-8 bytes, and locate
 * the first space outside double quotes.
 */
using System;
using System.Linq;

namespace Meldator.HelperClasses
{
    public class TextHelpers
    {
        public static string AddLinesToRawScreen(int nScreenWidth, string sRawScreen)
        {
            if (sRawScreen == null || sRawScreen.Length == 0) { return string.Empty; }

            // Widths below 80 are raised to 80; only a width of exactly 132 switches to the
            // 27-line layout, so a width of 100 still gives 24 lines.
            if (nScreenWidth < 80) { nScreenWidth = 80; }

            int nNumLines = 24;
            if (nScreenWidth == 132) { nNumLines = 27; }

            string sNewScreen = string.Empty;

            // Each pass copies one row of nScreenWidth characters, and a short final row is copied
            // as is. For width 80 and 200 characters the rows are 0-79, 80-159 and 160-199. Text
            // past the last allowed row is dropped.
            for (int nStringStart = 0, nLineNumber = 0; nLineNumber < nNumLines && nStringStart < sRawScreen.Length; nStringStart = (nLineNumber + 1) * nScreenWidth, nLineNumber++)
            {
                if (nStringStart + nScreenWidth > sRawScreen.Length)
                {
                    int nLength = sRawScreen.Length - nStringStart;
                    sNewScreen += sRawScreen.Substring(nStringStart, nLength);
                }
                else
                {
                    sNewScreen += sRawScreen.Substring(nStringStart, nScreenWidth);
                }

                // Only the last possible row (row 23, or row 26 in the 27-line layout) omits the
                // newline, so a buffer shorter than a full screen ends with a newline.
                if (nLineNumber < nNumLines -1)
                {
                    sNewScreen += Environment.NewLine;
                }
            }

            return sNewScreen;
        }

        public static string Utf8ToHex(string sValue)
        {
            System.Text.StringBuilder sHex = new System.Text.StringBuilder();
            foreach (byte bHex in System.Text.Encoding.UTF8.GetBytes(sValue)) { sHex.Append(bHex.ToString("X2")); }
            return sHex.ToString();
        }

        public static string HexToUtf8(string sValue)
        {
            // Each pair of hex digits becomes one byte. With an odd length the final digit is
            // ignored, and a pair that is not hex makes Convert.ToByte throw.
            byte[] arrBytes = new byte[sValue.Length / 2];
            for (int nCharStart = 0; nCharStart < arrBytes.Length; nCharStart++)
            {
                arrBytes[nCharStart] = Convert.ToByte(sValue.Substring(nCharStart * 2, 2), 16);
            }
            return System.Text.Encoding.UTF8.GetString(arrBytes);
        }

        /// <summary>
        /// Each double quote toggles the quoted state. For the text "b c" d, including its quotes,
        /// the space at index 2 is skipped and index 5 is returned. The scan assumes nStartPos is
        /// outside quotes, and -1 means no unquoted space was found.
        /// </summary>
        public static int FindUnquotedSpace(string sValue, int nStartPos = 0)
        {
            bool bInQuotedSection = false;
            for (int nCurrentIdx = nStartPos; nCurrentIdx < sValue.Length; nCurrentIdx++)
            {
                if (sValue[nCurrentIdx] == '"') { bInQuotedSection = !bInQuotedSection; }
                if (!bInQuotedSection && sValue[nCurrentIdx] == ' ') { return nCurrentIdx; }
            }

            return -1;
        }
    }
}

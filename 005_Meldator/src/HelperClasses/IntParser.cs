namespace Meldator.HelperClasses
{
    /// <summary>
    /// Reads the whole number at the start of a text, as the page and the forms send them: leading
    /// white space is skipped, a sign is allowed, and whatever follows the digits is ignored, so
    /// "112px" and "112r" give 112 and " 07" gives 7. Null, empty or text without leading digits
    /// gives 0, as does a number too large for an int.
    /// </summary>
    public static class IntParser
    {
        public static int Parse(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                return 0;
            }

            int nPos = 0;
            while (nPos < sValue.Length && char.IsWhiteSpace(sValue[nPos]))
            {
                nPos++;
            }

            bool bNegative = false;
            if (nPos < sValue.Length && (sValue[nPos] == '-' || sValue[nPos] == '+'))
            {
                bNegative = sValue[nPos] == '-';
                nPos++;
            }

            long nResult = 0;
            int nDigits = 0;
            while (nPos < sValue.Length && sValue[nPos] >= '0' && sValue[nPos] <= '9')
            {
                nResult = nResult * 10 + (sValue[nPos] - '0');
                if (nResult > int.MaxValue + 1L)
                {
                    return 0;
                }
                nPos++;
                nDigits++;
            }

            if (nDigits == 0)
            {
                return 0;
            }

            if (bNegative)
            {
                nResult = -nResult;
            }

            if (nResult > int.MaxValue || nResult < int.MinValue)
            {
                return 0;
            }

            return (int)nResult;
        }
    }
}

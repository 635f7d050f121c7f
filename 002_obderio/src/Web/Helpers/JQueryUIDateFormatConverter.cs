/*
 * Rewrites a .NET date format string into jQuery UI datepicker notation by successive text
 * replacements, e.g. "dd/MM/yyyy" becomes "dd/mm/yy".
 */
namespace obderio.Web.Helpers
{
    public static class JQueryUIDateFormatConverter
    {
        public static string ConvertDateFormat(string format)
        {
            var newDateFormat = format;

            newDateFormat = newDateFormat.Replace("dddd", "DD"); //Day of week is done first.
            newDateFormat = newDateFormat.Replace("ddd", "D");

            // The longest month pattern is tested first and only one branch runs, so "MMMM" turned
            // into "MM" is not then lowered to "mm".
            if (newDateFormat.Contains("MMMM"))
            {
                newDateFormat = newDateFormat.Replace("MMMM", "MM"); //Full month name
            }
            else if (newDateFormat.Contains("MMM"))
            {
                newDateFormat = newDateFormat.Replace("MMM", "M"); //Abbreviated month name.
            }
            else if (newDateFormat.Contains("MM"))
            {
                newDateFormat = newDateFormat.Replace("MM", "mm"); //2-digit month.
            }
            else
            {
                newDateFormat = newDateFormat.Replace("M", "m"); // 1-digit month
            }

            // In jQuery UI "yy" means a four-digit year and "y" two digits, hence the one-step
            // shift.
            newDateFormat = newDateFormat.Contains("yyyy") ? newDateFormat.Replace("yyyy", "yy") : newDateFormat.Replace("yy", "y"); //Change year format

            return newDateFormat;
        }
    }
}

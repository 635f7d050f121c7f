/*
 * Static helpers for settings forms: showing and clearing ErrorProvider messages, checking names
 * against a fixed set of characters, sizing a combo-box drop-down to its longest item, and
 * clamping integers.
 */
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Meldator
{
    class UiHelpers
    {
        // List of allowed characters in a name validator.
        private const string VALID_NAME_PATTERN = @"^[0-9A-Za-z_\[\]\(\)\-\.+=;,`!?@#&%$~^ ]+$";

        /// <summary>
        /// The message is set only on enabled controls; ClearError clears the message whether the
        /// control is enabled or not.
        /// </summary>
        internal static void FlagBlankName( ErrorProvider ep, Control control )
        {
            if ( control.Enabled )
                ep.SetError( control, "This name cannot be left blank." );
        }

        internal static void ClearError( ErrorProvider ep, Control control )
        {
            ep.SetError( control, "" );
        }

        internal static void FlagError( ErrorProvider ep, Control control, string sMessage )
        {
            if ( control.Enabled )
                ep.SetError( control, sMessage );
        }

        /// <summary>
        /// Returns the pixel width of the widest item text in the combo's font, or 0 for an empty
        /// list; no padding or scrollbar width is added.
        /// </summary>
        internal static int GetDropDownWidth( ComboBox comboBox )
        {
            int nMaximumWidth = 0;

            // Loop through each item.
            foreach ( var item in comboBox.Items )
            {
                // Calculate text width.
                int nCurrentWidth = TextRenderer.MeasureText( item.ToString(), comboBox.Font ).Width;

                // Check if current width is greater than maximum width calculated so far.
                if ( nCurrentWidth > nMaximumWidth )
                    nMaximumWidth = nCurrentWidth;
            }

            // Return computed drop down width
            return nMaximumWidth;
        }

        /// <summary>
        /// The pattern needs one or more allowed characters, so an empty name fails; "Rev (2).txt"
        /// passes and "a/b" fails. A null name makes Regex.IsMatch throw.
        /// </summary>
        internal static bool IsValidName( string sName )
        {
            return Regex.IsMatch( sName, VALID_NAME_PATTERN );
        }

        /// <summary>
        /// Example: (120, 1, 100) gives 100, and (0, 1, 100) gives 1.
        /// </summary>
        internal static int ClampInteger( int nValue, int nMin, int nMax )
        {
            if ( nValue < nMin )
                return nMin;

            if ( nValue > nMax )
                return nMax;

            return nValue;
        }

        /// <summary>
        /// Decimal bounds are truncated toward zero first, so a bound of 99.9 becomes 99.
        /// </summary>
        internal static int ClampInteger( int nValue, decimal dMin, decimal dMax )
        {
            return ClampInteger( nValue, decimal.ToInt32( dMin ), decimal.ToInt32( dMax ) );
        }
    }
}

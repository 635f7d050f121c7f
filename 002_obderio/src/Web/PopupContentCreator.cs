/*
 * Adds a row of command buttons to a popup screen for each standard button set and records the
 * numeric result each button stands for. Each Create method takes the screen, the icon field and
 * the first-button position in the same order ShowPopup passes them to its delegate. It places the
 * buttons left to right from that position, sets each button's click handler name and font, and
 * stores a name-to-code entry in m_ButtonsToOutput. A caller can then look up the button name that
 * ShowPopup returns in ButtonsToOutput to get its code.
 */
using System.Collections.Generic;
using ixrinia.Fields;
using ixrinia.Objects;
using System.Collections.ObjectModel;

namespace obderio.Web
{
    public class PopupContentCreator
    {
        /// <summary>
        /// Result codes are stored per button name; each button set uses a subset of 1 to 7.
        /// </summary>
        const int IDOK = 1;
        const int IDCANCEL = 2;
        const int IDABORT = 3;
        const int IDRETRY = 4;
        const int IDIGNORE = 5;
        const int IDYES = 6;
        const int IDNO = 7;

        #region Popup constants

        string DEFAULT_FONT = "Arial";

        private const int CX_POPUP = 400;
        private const int CX_GAP = 10;
        private const int CY_GAP = 10;
        private const int CX_ICON = 32;
        private const int CY_ICON = 32;
        private const int CX_MESSAGE = 342;
        private const int CY_MESSAGE = 13;
        private const int CX_BUTTON = 70;
        private const int CX_LONGBUTTON = 90;
        private const int CY_BUTTON = 25;
        private const int FT_PUSHBUTTON = 9;
        
        #endregion

        /// <summary>
        /// Each read wraps the live dictionary in a new read-only view without copying it, so
        /// entries added later show through, and the dictionary cannot be modified through this
        /// property.
        /// </summary>
        public ReadOnlyDictionary<string, int> ButtonsToOutput => new ReadOnlyDictionary<string, int>(m_ButtonsToOutput);
        
        /// <summary>
        /// Entries accumulate over calls on the same instance, and no method here clears them.
        /// Reusing one creator for OkCancel and then YesNo leaves four entries.
        /// </summary>
        public Dictionary<string, int> m_ButtonsToOutput = new Dictionary<string, int>();

        /// <summary>
        /// Create the abortRetryIgnore popup content.
        /// </summary>
        public void CreateAbortRetryIgnorePopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            // Buttons are 70 px wide and placed 80 px apart, which leaves a 10 px gap: they sit at
            // x, x + 80 and x + 160.
            ICommandButtonField cancelButtonControl;
            cancelButtonControl = (ICommandButtonField)popupScreen.Controls.Add("abortButton", ControlType.Button, "Abort", xOffset, yOffset, CX_BUTTON, CY_BUTTON);
            cancelButtonControl.OnClick = "OnAbort";
            cancelButtonControl.FontName = DEFAULT_FONT;
            // Indexer assignment overwrites an existing key rather than throwing, so calling a
            // Create method twice does not fail on the repeated name.
            m_ButtonsToOutput["abortButton"] = IDABORT;

            ICommandButtonField retryControl;
            retryControl = (ICommandButtonField)popupScreen.Controls.Add("retryButton", ControlType.Button, "Retry", xOffset + 80, yOffset, CX_BUTTON, CY_BUTTON);
            retryControl.OnClick = "OnRetry";
            retryControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["retryButton"] = IDRETRY;

            ICommandButtonField againButtonControl;
            againButtonControl = (ICommandButtonField)popupScreen.Controls.Add("ignoreButton", ControlType.Button, "Ignore", xOffset + 160, yOffset, CX_BUTTON, CY_BUTTON);
            againButtonControl.OnClick = "OnIgnore";
            againButtonControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["ignoreButton"] = IDIGNORE;
        }

        /// <summary>
        /// Create the Ok popup content.
        /// </summary>
        public void CreateOkPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            ICommandButtonField control;
            // A single button placed at the origin that ShowPopup computed below the message.
            control = (ICommandButtonField)popupScreen.Controls.Add("okButton", ControlType.Button, "Ok", xOffset, yOffset, CX_BUTTON, CY_BUTTON);
            control.OnClick = "OnOk";
            control.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["okButton"] = IDOK;
        }
        /// <summary>
        /// Create the OkCancel popup content.
        /// </summary>
        public void CreateOkCancelPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            ICommandButtonField control;
            // Ok and Cancel map to IDOK (1) and IDCANCEL (2).
            control = (ICommandButtonField)popupScreen.Controls.Add("okButton", ControlType.Button, "Ok", xOffset, yOffset, CX_BUTTON, CY_BUTTON);

            control.OnClick = "OnOk";
            control.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["okButton"] = IDOK;

            ICommandButtonField controlCommand;
            controlCommand = (ICommandButtonField)popupScreen.Controls.Add("cancelButton", ControlType.Button, "Cancel", xOffset + 80, yOffset, CX_BUTTON, CY_BUTTON);

            controlCommand.OnClick = "OnCancel";
            controlCommand.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["cancelButton"] = IDCANCEL;
        }
        /// <summary>
        /// Create the RetryCancel popup content.
        /// </summary>
        public void CreateRetryCancelPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            ICommandButtonField retryControl;
            // Retry maps to 4 and Cancel to 2, in the same two-slot layout as OkCancel.
            retryControl = (ICommandButtonField)popupScreen.Controls.Add("retryButton", ControlType.Button, "Retry", xOffset, yOffset, CX_BUTTON, CY_BUTTON);

            retryControl.OnClick = "OnRetry";
            retryControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["retryButton"] = IDRETRY;

            ICommandButtonField cancelButtonControl;
            cancelButtonControl = (ICommandButtonField)popupScreen.Controls.Add("cancelButton", ControlType.Button, "Cancel", xOffset + 80, yOffset, CX_BUTTON, CY_BUTTON);

            cancelButtonControl.OnClick = "OnCancel";
            cancelButtonControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["cancelButton"] = IDCANCEL;
        }
        /// <summary>
        /// Create the YesNo popup content.
        /// </summary>
        public void CreateYesNoPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            ICommandButtonField yesControl;
            // Yes maps to 6 and No to 7.
            yesControl = (ICommandButtonField)popupScreen.Controls.Add("yesButton", ControlType.Button, "Yes", xOffset, yOffset, CX_BUTTON, CY_BUTTON);

            yesControl.OnClick = "OnYes";
            yesControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["yesButton"] = IDYES;

            ICommandButtonField noControl;
            noControl = (ICommandButtonField)popupScreen.Controls.Add("noButton", ControlType.Button, "No", xOffset + 80, yOffset, CX_BUTTON, CY_BUTTON);

            noControl.OnClick = "OnNo";
            noControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["noButton"] = IDNO;
        }
        /// <summary>
        /// Create the YesNoCancel popup content.
        /// </summary>
        public void CreateYesNoCancelPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            ICommandButtonField yesControl;
            // Three buttons make the row span 230 px from xOffset (160 + 70). With ShowPopup's
            // xOffset of 42 it ends at 272, inside the 400 px popup.
            yesControl = (ICommandButtonField)popupScreen.Controls.Add("yesButton", ControlType.Button, "Yes", xOffset, yOffset, CX_BUTTON, CY_BUTTON);

            yesControl.OnClick = "OnYes";
            yesControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["yesButton"] = IDYES;

            ICommandButtonField noControl;
            noControl = (ICommandButtonField)popupScreen.Controls.Add("noButton", ControlType.Button, "No", xOffset + 80, yOffset, CX_BUTTON, CY_BUTTON);

            noControl.OnClick = "OnNo";
            noControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["noButton"] = IDNO;

            ICommandButtonField cancelButtonControl;
            cancelButtonControl = (ICommandButtonField)popupScreen.Controls.Add("cancelButton", ControlType.Button, "Cancel", xOffset + 160, yOffset, CX_BUTTON, CY_BUTTON);

            cancelButtonControl.OnClick = "OnCancel";
            cancelButtonControl.FontName = DEFAULT_FONT;
            m_ButtonsToOutput["cancelButton"] = IDCANCEL;
        }
    }
}

/*
 * Shows a message popup through the web display manager and returns the name of the field the user
 * picked. It turns each ¶ into a newline, estimates how many text lines the message needs, and
 * sizes a dialog from that count. Inside the dialog-building callback it places an icon box and
 * either a label or a read-only multiline textbox. It then hands the screen, the icon and the
 * first button position to the caller's delegate, which adds the buttons. Finally it waits for the
 * next session input, looks up the field that input names, closes the dialog and returns that
 * field's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Fields;
using ixrinia.Objects;
using System.Drawing;

namespace obderio.Web
{   
    public static class DisplayManagerExtensions
    {
        /// <summary>
        /// Icon styles live in the 0xF0 bits, which ShowPopup compares after masking icons with
        /// 0x000000F0.
        /// </summary>
        const int MB_ICONSTOP = 0x00000010;
        const int MB_ICONQUESTION = 0x00000020;
        const int MB_ICONEXCLAMATION = 0x00000030;
        const int MB_ICONINFORMATION = 0x00000040;
        const int MB_OK = 0x00000000;
        const int MB_OKCANCEL = 0x00000001;
        const int MB_ABORTRETRYIGNORE = 0x00000002;
        const int MB_YESNOCANCEL = 0x00000003;
        const int MB_YESNO = 0x00000004;        
        const int MB_RETRYCANCEL = 0x00000005;
        const int MB_CONTINUECLOSESESSION = 0x00000007;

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
        private const int CY_BORDERS_AND_TITLE = 12;
        static string DEFAULT_FONT = "Arial";

        public static string ShowPopup(this IHttpDisplayManager displayManager,
            ISessionRequestStateManager stateManager,
            string title,
            string message, int icons,
            CreatePopupContentDelegate delegateCreatePopup )
        {
            // Counting the carriage returns
            int cr = message.IndexOf('¶');
            // Swaps each ¶ for \n in place and resumes the search just past the replaced
            // character; for example, "a¶b¶c" becomes "a\nb\nc".
            while (cr >= 0)
            {
                message = message.Remove(cr, 1);
                message = message.Insert(cr, "\n");
                cr = message.IndexOf('¶', ++cr);
            }

            // The line count is the number of newlines plus one, so "a\nb\nc" gives 3.
            int iLines = 1;
            cr = message.IndexOf('\n');
            while (cr >= 0)
            {
                iLines++;
                cr = message.IndexOf('\n', ++cr);
            }

            if (iLines == 1)
            {
                // Without explicit breaks, wrapping is assumed every 50 characters: a
                // 120-character message gives 120/50+1 = 3 lines.
                iLines = Math.Max(iLines, (message.Length / 50) + 1);
            }
                        
            // One spare line is added. With 3 counted lines the dialog height is 20 + 13*4 + 25 +
            // 12 = 109.
            iLines++;

            // Show a dialog box.
            IScreen messageBox = displayManager.OpenDialogBox(new Rectangle(100, 200, CX_POPUP, 20 + CY_MESSAGE * iLines + CY_BUTTON + CY_BORDERS_AND_TITLE),
                title, (popupScreen) =>
                {
                    IControlCollection controlCollection = popupScreen.Controls;
                    // An icon value other than the four matched below leaves this picture box
                    // without a picture.
                    IPictureBoxField icon = (IPictureBoxField)controlCollection.Add("PictureBox", ControlType.Picture, "", 5, 5, CX_ICON, CY_ICON);

                    // Add the appropriate icon
                    switch (icons & 0x000000F0)
                    {
                        case MB_ICONSTOP:
                            icon.Picture = "Images/Stop.png";
                            break;
                        case MB_ICONQUESTION:
                            icon.Picture = "Images/Question.png";
                            break;
                        case MB_ICONEXCLAMATION:
                            icon.Picture = "Images/Exclamation.png";
                            break;
                        case MB_ICONINFORMATION:
                            icon.Picture = "Images/Information.png";
                            break;
                    }

                    // The message starts 42 px from the left: a 5 px margin on each side of the 32
                    // px icon.
                    int xOffset = 2 * 5 + CX_ICON;
                    int yOffset = 5;

                    int cyMessage = CY_MESSAGE * iLines + 6; // + 6 for the border, this causes all to go ok.

                    // This tests the count after the spare line is added, so three or more counted
                    // lines get a read-only multiline textbox and shorter messages get a label.
                    if (iLines > 3)
                    {
                        ITextBoxField messageControl = controlCollection.Add("MultilineTextbox", ControlType.Textbox, message, xOffset, yOffset, CX_MESSAGE, cyMessage) as ITextBoxField;
                        messageControl.MultiLine = true;
                        messageControl.ReadOnly = true;
                        messageControl.FontName = DEFAULT_FONT;
                    }
                    else
                    {
                        IField messageControl = controlCollection.Add("MessageTextbox", ControlType.Label, message, xOffset, yOffset, CX_MESSAGE, cyMessage);
                    }

                    int xFirstButton = xOffset;
                    // Buttons start 10 px below the message. For iLines 4, cyMessage is 58, so the
                    // first button sits at y = 5 + 58 + 10 = 73.
                    int yFirstButton = yOffset + cyMessage + CY_GAP;

                    // delegateCreatePopup()
                    delegateCreatePopup(popupScreen, icon, xFirstButton, yFirstButton );

                });

            // Wait for input
            SessionInput input = stateManager.WaitForInput();

            // Get the button picked
            IField buttonPicked = messageBox.FindFieldById((uint)input.FieldID);
            // Input on a field id the dialog does not contain yields an empty name rather than a
            // null.
            string buttonName = buttonPicked != null ? buttonPicked.Name : string.Empty;

            // The dialog is closed whatever field was picked, before the name is returned.
            displayManager.CloseDialogBox();

            return buttonName;
        }
    }
}

/*
 * Turns a script or macro runtime error into an ErrorAction by showing a web popup and reading
 * which button was pressed. The state manager, display manager and screen factory are lazy and
 * resolved only on first use, which happens only when an error is actually shown. Errors are
 * ignored without a popup when input cannot be awaited or the client type is Eds. Scripts get an
 * Abort-only popup and macros a Continue/Abort popup. Only Continue on a macro lets execution go
 * on.
 */
using System;
using System.Text;

using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace obderio.Web
{
    public class HttpErrorHandler
    {
        /// <summary>
        /// Layout sizes in pixels; CX_LONGBUTTON and CY_BUTTON size the buttons added below.
        /// </summary>
        private const int CX_POPUP = 400;
        private const int CX_GAP = 10;
        private const int CY_GAP = 10;
        private const int CX_ICON = 32;
        private const int CY_ICON = 32;
        private const int CX_MESSAGE = 342;
        private const int CY_MESSAGE = 13;
        private const int CX_LONGBUTTON = 90;
        private const int CY_BUTTON = 25;

        private readonly Lazy<ISessionRequestStateManager> m_LazyStateManager;
        private readonly Lazy<IHttpDisplayManager> m_LazyDisplayManager;
        private readonly Lazy<IScreenFactory> m_LazyScreenFactory;

        private const int MB_ICONEXCLAMATION = 0x30;

        /// <summary>
        /// Builds the two-button variant. Continue sits at xOffset and Abort 100 pixels to its
        /// right, which leaves a 10-pixel gap after the 90-pixel Continue button.
        /// </summary>
        private void CreateContinueCloseSessionPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            // The control names are the values ShowPopup returns, and ShowRuntimeError compares
            // them with "yesButton".
            var yesButton = popupScreen.Controls.Add("yesButton", ControlType.CtPushButton, "Continue", xOffset, yOffset, CX_LONGBUTTON, CY_BUTTON) as ICommandButtonField;
            yesButton.OnClick = "OnYes";
            ((IFontFacet) yesButton).FontName = DEFAULT_FONT;
            var noButton = popupScreen.Controls.Add("noButton", ControlType.CtPushButton, "Abort", xOffset + 100, yOffset, CX_LONGBUTTON, CY_BUTTON) as ICommandButtonField;
            noButton.OnClick = "OnNo";
            ((IFontFacet) noButton).FontName = DEFAULT_FONT;
        }

        /// <summary>
        /// Builds the single-button variant, placing Abort at the same position it has in the
        /// two-button layout.
        /// </summary>
        private void CreateCloseSessionPopupContent(IScreen popupScreen, IField iconField, int xOffset, int yOffset)
        {
            var noButton = popupScreen.Controls.Add("noButton", ControlType.CtPushButton, "Abort", xOffset + 100, yOffset, CX_LONGBUTTON, CY_BUTTON) as ICommandButtonField;
            noButton.OnClick = "OnNo";
            ((IFontFacet) noButton).FontName = DEFAULT_FONT;
        }

        private readonly string DEFAULT_FONT = "Arial";

        public HttpErrorHandler(ClientType clientType, Lazy<ISessionRequestStateManager> stateManager, Lazy<IHttpDisplayManager> displayManager, Lazy<IScreenFactory> screenFactory)
        {
            ClientType = clientType;
            m_LazyStateManager = stateManager;
            m_LazyDisplayManager = displayManager;
            m_LazyScreenFactory = screenFactory;
        }

        private ClientType ClientType { get; }

        private IHttpDisplayManager DisplayManager { get { return m_LazyDisplayManager.Value; } }

        private IScreenFactory ScreenFactory { get { return m_LazyScreenFactory.Value; } }

        private ISessionRequestStateManager StateManager { get { return m_LazyStateManager.Value; } }

        /// <summary>
        /// The public entry point; all work happens in ShowRuntimeError.
        /// </summary>
        public ErrorAction OnError(RuntimeContext runtimeContext, RuntimeError runtimeError)
        {
            return ShowRuntimeError(runtimeContext, runtimeError);
        }

        private ErrorAction ShowRuntimeError(RuntimeContext runtimeContext, RuntimeError runtimeError)
        {
            // Both early exits return Ignore without showing anything, because no user can answer
            // the popup.
            if (!StateManager.WaitForInputAllowed)
                return ErrorAction.Ignore;

            if (ClientType == ClientType.Eds)
                return ErrorAction.Ignore;

            // Only IScript runnables are labelled "Script"; every other runnable is labelled
            // "Macro".
            var runnableType = ((runtimeContext.Runnable is IScript)
                                    ? "Script"
                                    : "Macro");

           
            var sb = new StringBuilder();
            sb.AppendLine("The following runtime-error has occured:");
            sb.AppendLine();
            // Trailing newlines are trimmed from the description so the next line follows without
            // a blank gap.
            sb.Append(runtimeError.Description.TrimEnd('\n'));
            sb.AppendLine();
            // The code is printed as eight uppercase hex digits; for example 0x1F shows as "Error
            // Code: 0x0000001F".
            sb.AppendFormat("Error Code: 0x{0:X08}", runtimeError.ErrorCode);
            sb.AppendLine();
            sb.AppendFormat(runnableType + ": " + runtimeError.RunnableName);
            sb.AppendLine();
            // The action name is shown only for Macro runnables.
            if (runtimeContext.Runnable is Macro)
            {
                sb.AppendFormat("Action: {0}", runtimeError.ActionName);
                sb.AppendLine();
            }
            sb.AppendFormat("Line number: {0}", runtimeError.LineNumber + 1);
            sb.AppendLine();

            var message = sb.ToString();

            var isMacro = (runtimeContext.Runnable is Macro);
            // The Continue/Abort layout is the default and is replaced by Abort-only for scripts.
            CreatePopupContentDelegate dialogFunction = CreateContinueCloseSessionPopupContent;
            if (runtimeContext.Runnable is IScript)
                dialogFunction = CreateCloseSessionPopupContent;

            var buttonPressed = DisplayManager.ShowPopup(StateManager, "Run-Time Error", message, MB_ICONEXCLAMATION, dialogFunction);
            // Continue is returned only when the runnable is a Macro and "yesButton" was pressed.
            // A runnable that is neither IScript nor Macro gets both buttons, but Continue still
            // yields Exit, because isMacro is false.
            return ((isMacro) && (buttonPressed == "yesButton")) ? ErrorAction.Continue : ErrorAction.Exit;
        }       
    }
}

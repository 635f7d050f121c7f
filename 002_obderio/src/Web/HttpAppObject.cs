/*
 * Adapts the shared application object to a web session, so that script-level dialogs and host
 * calls run through the HTTP display and request-state managers rather than native windows. MsgBox
 * and InputBox each check that the session may wait for user input. They then show a popup screen
 * and block on StateManager until a button event arrives. Connect and OpenFile wait for the first
 * screen after the base call succeeds. WebCall and WebCallEx go through a single
 * DynamicWebServiceProxy that WebDescription prepares first. Record values are copied to and from
 * the proxy's generated objects by reflection, one field per record member.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ixrinia.ApplicationContext;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using ixrinia.License;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;
using ixrinia.Tools.Web.Services.DynamicProxy;
using ixrinia.Utilities;
using ixrinia.Resources;

namespace obderio.Web
{
    public class HttpAppObject : ApplicationObject
    {
        /// <summary>
        /// Button result codes returned by MsgBox and InputBox; the values follow the Windows
        /// message-box result codes, and IDCANCEL doubles as the fallback result.
        /// </summary>
        private const int IDOK = 1;
        public const int IDCANCEL = 2;
        private const int IDABORT = 3;
        private const int IDRETRY = 4;
        private const int IDIGNORE = 5;
        private const int IDYES = 6;
        private const int IDNO = 7;

        /// <summary>
        /// Icon flags sit in the high nibble and button layouts in the low nibble, so a caller can
        /// OR one of each into a single style value.
        /// </summary>
        private const int MB_ICONSTOP = 0x10; //    0x00000010L;
        private const int MB_ICONQUESTION = 0x20; //    0x00000020L;
        private const int MB_ICONEXCLAMATION = 0x30; //    0x00000030L;
        private const int MB_ICONINFORMATION = 0x40; //    0x00000040L;
        private const int MB_OK = 0x0; //    0x00000000L;
        private const int MB_OKCANCEL = 0x1; //    0x00000001L;
        private const int MB_ABORTRETRYIGNORE = 0x2; //    0x00000002L;
        private const int MB_YESNOCANCEL = 0x3; //    0x00000003L;
        private const int MB_YESNO = 0x4; //    0x00000004L;
        private const int MB_RETRYCANCEL = 0x5; //    0x00000005L;

        private const int MB_CONTINUECLOSESESSION = 7;

        /// <summary>
        /// One proxy per application object, so operations described through WebDescription stay
        /// known to later WebCall and WebCallEx calls.
        /// </summary>
        private readonly DynamicWebServiceProxy m_WebServiceProxy;

        private IHttpDisplayManager DisplayManager { get; }

        private ISessionRequestStateManager StateManager { get; }

        public HttpAppObject(IHttpDisplayManager displayManager,
            HostInstance hostInstance,
            ISettings settings, IRepository repository, IEventQueue eventQueue,
            ISessionRequestStateManager stateManager, IRuntimeEnvironment runtimeEnvironment, ILicenseProvider licenseProvider, Func<RpcObject> createRpcObject, Func<string, ixrinia.Fields.DBServerType, string, DbConnectionObject> createDbObject)
            : base(displayManager, hostInstance, settings, repository, eventQueue, runtimeEnvironment, licenseProvider, createRpcObject, createDbObject)
        {
            DisplayManager = displayManager;
            StateManager = stateManager;
            // The proxy is created here rather than injected, so it lives exactly as long as this
            // object.
            m_WebServiceProxy = new DynamicWebServiceProxy();
        }

        /// <summary>
        /// Returns the ID of the pressed button, or IDCANCEL when input cannot be awaited or the
        /// pressed button is not in the popup's mapping.
        /// </summary>
        public override int MsgBox(string sPrompt, string sTitle, int iIcons = 0, int iButtons = 0)
        {
            // With no way to wait for a reply, the box is not shown at all and the call answers as
            // if Cancel had been pressed.
            if (!StateManager.WaitForInputAllowed)
              return IDCANCEL;

            var popupContent = new PopupContentCreator();
            var button = string.Empty;
            // Only the low nibble picks the layout; for example 0x24 (MB_YESNO | MB_ICONQUESTION)
            // & 0xF gives 4, the Yes/No popup. Any other value shows nothing and leaves button
            // empty.
            switch (iButtons & 0xF)
            {
                case MB_ABORTRETRYIGNORE:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateAbortRetryIgnorePopupContent);
                    break;
                case MB_OK:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateOkPopupContent);
                    break;
                case MB_OKCANCEL:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateOkCancelPopupContent);
                    break;
                case MB_RETRYCANCEL:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateRetryCancelPopupContent);
                    break;
                case MB_YESNO:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateYesNoPopupContent);
                    break;
                case MB_YESNOCANCEL:
                    button = DisplayManager.ShowPopup(StateManager, sTitle, sPrompt, iIcons, popupContent.CreateYesNoCancelPopupContent);
                    break;
            }

            int clickedButton;
            // The popup content maps the returned button name to its ID; a name with no entry
            // falls back to IDCANCEL.
            if (!popupContent.ButtonsToOutput.TryGetValue(button, out clickedButton))
                clickedButton = IDCANCEL;
            return clickedButton;
        }

        /// <summary>
        /// Shows a modal prompt with one text entry and Ok/Cancel. sValue is updated only when Ok
        /// is pressed.
        /// </summary>
        public override int InputBox(string sPrompt, string sTitle, ref string sValue, string helpFile = "", int helpContext = 0)
        {
            if (!StateManager.WaitForInputAllowed)
                return IDCANCEL;

            ITextBoxField entry = null;
            ICommandButtonField okButton = null;
            // A ref parameter cannot be captured by a lambda in C#, so the initial text is copied
            // into a local for the populate delegate.
            var val = sValue;

            FlagContextWillChange();

            // The dialog is placed at left 100, top 200, 300 wide and 140 high; the control
            // coordinates below are relative to that popup.
            DisplayManager.OpenDialogBox(new Rectangle(100, 200, 300, 140), sTitle, (popupScreen) =>
            {
                var controls = popupScreen.Controls;
                popupScreen.CssClass = string.Join(" ", popupScreen.CssClass, "look-inputbox");
                popupScreen.Name = "A";
                var staticField = controls.Add("B", ControlType.CtStatic, sPrompt, 60,30,200,20);
                staticField.CssClass = string.Join(" ", staticField.CssClass, "look-inputbox-static");
                entry = (ITextBoxField)controls.Add("C", ControlType.CtPbsEntryField, val, 60, 60, 200, 20);
                okButton = (ICommandButtonField)controls.Add("D", ControlType.CtPushButton, "Ok", 60, 90, 50, 20);
                okButton.OnClick = "OnOk";
                var cancelButton = (ICommandButtonField) controls.Add("E", ControlType.CtPushButton, "Cancel", 160, 90, 50, 20);
                cancelButton.OnClick = "OnCancel";
            });
            // Blocks until a field event arrives. Any field other than the Ok button, including
            // Cancel, leaves the result at IDCANCEL.
            var buttonPressed = StateManager.WaitForInput().FieldID;
            var idButton = IDCANCEL;
            if (buttonPressed == okButton.ID)
            {
                idButton = IDOK;
                // The entry text is read before the dialog is closed, while the field still
                // belongs to the open popup.
                sValue = entry.Text;
            }

            DisplayManager.CloseDialogBox();

            return idButton;
        }

        public override bool Connect(string connection, int iAlreadyConnected = 0)
        {
            if (base.Connect(connection, iAlreadyConnected))
            {
                // Waits for the host to deliver its first screen, so that script code following
                // Connect sees a populated display.
                DisplayManager.WaitForScreen();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Disconnects only when the option matches the connection's device type. Host options
        /// apply to the two session device types and script options to the two script device types.
        /// </summary>
        public override void Disconnect(DisconnectOption disconnectOption = 0)
        {
            var disconnect = false;
            var connection = (DisplayManager.Session as IHostSession)?.Connection;

            // No host session or connection means there is nothing to disconnect.
            if (connection == null)
                return;

            if ((disconnectOption == DisconnectOption.Host || disconnectOption == DisconnectOption.Both) &&
                (connection.DeviceType == ConnectionDevices.cMkdSession ||
                 connection.DeviceType == ConnectionDevices.cLkdSession))
                disconnect = true;
            else
            if ((disconnectOption == DisconnectOption.Script || disconnectOption == DisconnectOption.Both) &&
                (connection.DeviceType == ConnectionDevices.cScript ||
                 connection.DeviceType == ConnectionDevices.cScriptSource))
                disconnect = true;

            // After the session disconnects, the form properties are refreshed to match the new
            // state.
            if (disconnect)
            {
                ((IHostSession) DisplayManager.Session).Disconnect();
                UpdateFormProperties();
            }
        }

        public override bool OpenFile(string fileName, int alreadyConnected = 1)
        {
            if (base.OpenFile(fileName, alreadyConnected))
            {
                // As in Connect, waits for the first screen produced by the opened file before
                // reporting success.
                DisplayManager.WaitForScreen();
                return true;
            }

            return false;
        }

        public override string RegisteredUser
        {
            get
            {
                // Each null-conditional step yields null when there is no current request or no
                // authenticated identity.
                return System.Web.HttpContext.Current?.User?.Identity?.Name;
            }
        }

        public override string RegisteredCompany
        {
            get { return string.Empty; }
        }

        public override object[] WebCall(string sOperation, uint dwTimeOut, params object[] args)
        {
            // Passing no return arguments makes WebCallEx always convert the call's result into
            // the returned array.
            return WebCallEx(sOperation, dwTimeOut, args, new LValue[0]);
        }

        /// <summary>
        /// Sends an operation through the dynamic proxy and returns a one-element array holding the
        /// converted result. Complex results can be written into the record in returnArgs[0]
        /// instead.
        /// </summary>
        public override object[] WebCallEx(string sOperation, uint dwTimeOut, object[] args, LValue[] returnArgs)
        {
            try
            {
                // A LicenseException raised while reading the license is rewrapped as a runtime
                // exception with the same message.
                if (!m_LicenseProvider.License.IsWebServiceSupportAllowed)
                    throw new NewlookRuntimeEnumException<RuntimeErrors>(RuntimeErrors.WebServicesDisabledForRuntime);
            }
            catch (LicenseException licenseException)
            {
                throw new NewlookRuntimeException(licenseException.Message, licenseException);
            }

            try
            {
                // Arguments are converted by position, because record arguments need the proxy's
                // parameter type at the same index i.
                var arguments = new object[args.Length];
                for (var i = 0; i < args.Length; ++i)
                {
                    object argument = args[i];
                    var argumentValue = Value.Converter.ToValue(argument);
                    object arg = null;
                    // A record becomes an instance of the operation's generated parameter type,
                    // with its string and integer members copied into fields of the same name.
                    if (argumentValue.IsRecord)
                    {
                        // Create an instance of the specific instance
                        var parameterInfo = Helpers.DynamicWebServiceProxyHelper.GetParameterTypeName(m_WebServiceProxy, sOperation, i);
                        arg = m_WebServiceProxy.CreateObject(parameterInfo);
                        CopyRecordToObject(argumentValue, arg);
                    }
                    else
                    {
                        // Any non-record argument is sent as its string form.
                        arg = argument.ToString();
                    }

                    arguments.SetValue(arg, i);
                }

                var resultObject = Helpers.DynamicWebServiceProxyHelper.WebCall(m_WebServiceProxy, sOperation, arguments);

                var resultObjectType = resultObject.GetType();
                var result = new Value();
                var dynamicWebServiceProxyNamespace = "ixrinia.Tools.Web.Services.DynamicProxy";
                // The result is copied into the caller's record only when a return argument exists
                // and the result's type was generated in the proxy's namespace, matched by ordinal
                // comparison. In that case the returned array holds an empty Value.
                if ((returnArgs.Length > 0) &&
                    (string.Compare(dynamicWebServiceProxyNamespace, resultObjectType.Namespace, StringComparison.Ordinal) == 0))
                {
                    var returnArg = returnArgs[0];
                    var returnValue = Value.Converter.ToValue(returnArg);
                    if (returnValue.IsRecord)
                    {
                        CopyObjectToRecord(resultObject, ref returnValue);
                    }

                    // Writes the refreshed record back through the LValue so the caller's variable
                    // sees the copied fields.
                    returnArg.Set(returnValue);
                }
                else
                {
                    result = Value.Converter.ToValue(resultObject);
                }

                return new[] { Value.Converter.ToObject(result) };
            }
            catch (Exception ex)
            {
                // Any failure in conversion or in the call surfaces as a runtime exception that
                // carries only the original message.
                throw new NewlookRuntimeException(ex.Message);
            }
        }

        /// <summary>
        /// Registers an operation from a WSDL description on the shared proxy, optionally under an
        /// alias. Later WebCall and WebCallEx calls then resolve that operation by name.
        /// </summary>
        public override void WebDescription(string wsdl, string sOperation, string sAlias = "")
        {
            try
            {
                // The license check sits inside the try, so a disallowed license also reaches the
                // caller as a NewlookRuntimeException.
                if (!m_LicenseProvider.License.IsWebServiceSupportAllowed)
                    throw new NotSupportedException();

                Helpers.DynamicWebServiceProxyHelper.WebDescription(m_WebServiceProxy, wsdl, sOperation, sAlias);
            }
            catch (Exception ex)
            {
                throw new NewlookRuntimeException(ex.Message);
            }
        }

        /// <summary>
        /// Copies the values of a record to an object.
        /// </summary>
        /// <param name="recordValue">A constant value that must be a record.</param>
        /// <param name="destinationObject">The object instance to copy to.</param>
        private static void CopyRecordToObject(Value recordValue, object destinationObject)
        {
            // A non-record value is rejected before the cast below.
            if (!recordValue.IsRecord)
                throw new InvalidOperationException("Value is not a record.");

            var sourceRecord = (VRecord)recordValue;
            // Members are copied by index, and each one is set on the field whose name matches the
            // member definition's name.
            for (var i = 0; i < sourceRecord.Count; ++i)
            {
                var newValue = new[] { new object() };
                var valueSource = sourceRecord[i];
                newValue[0] = null;
                // Only string and integer members are carried over. Any member of another kind
                // leaves newValue[0] null and is skipped.
                if (valueSource.Value.IsString)
                    newValue[0] = (string)valueSource.Value;
                else if (valueSource.Value.IsInteger)
                    newValue[0] = (int)valueSource.Value;
                if (newValue[0] != null)
                {
                    // InvokeMember with SetField assigns the field by name and takes the new value
                    // from the single-element argument array.
                    destinationObject.GetType().InvokeMember(valueSource.Definition.Name, BindingFlags.SetField,
                                                             null, destinationObject, newValue);
                }
            }
        }

        /// <summary>
        /// Copies the values of an object to a record.
        /// </summary>
        /// <param name="sourceObject">The object to read fields from.</param>
        /// <param name="recordValue">A constant value of a record.</param>
        private static void CopyObjectToRecord(object sourceObject, ref Value recordValue)
        {
            // The same check as CopyRecordToObject; only records can receive copied fields.
            if (!recordValue.IsRecord)
                throw new InvalidOperationException("Value is not a record.");

            var newRecord = (VRecord)recordValue;
            // A record with no definition has no member names to read, so recordValue is left
            // unchanged.
            if ((null == newRecord) || (null == newRecord.Definition))
                return;

            // A fresh record with the same definition is filled and then swapped in, rather than
            // writing into the original record.
            var anotherRecord = new VRecord(newRecord.Definition);
            foreach (var def in newRecord.Definition)
            {
                // Each definition name is read as a field of the source object, so the generated
                // type must expose fields with the same names.
                var value = sourceObject.GetType().InvokeMember(def.Name, BindingFlags.GetField,
                                                                null, sourceObject, null);
                // Every member is stored as the string form of the field's value, whatever its
                // type. For example, an integer field holding 42 becomes "42".
                anotherRecord.Set(def.Name, Value.From(value.ToString()));
            }

            // The ref parameter is replaced, so the caller sees the new record.
            recordValue = Value.From(anotherRecord);
        }
    }
}

/*
 * View model for a session page. Screens, title and the last postback exception are read straight
 * from the wrapped session. The action, active and focused inputs, screen and option strings are
 * posted back from the form. ActionResult turns the posted values into an ActionConversionResult,
 * and ToString renders the whole model as JSON.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using obderio.Web;
using Newtonsoft.Json;

namespace obderio.Models.Session
{
    public class SessionModel
    {
        /// <summary>
        /// Set only by the constructor. The pass-through properties below read it on every access,
        /// so it must not be null when they are used.
        /// </summary>
        public IHttpSession Session { get; private set; }

        public IScreen TopScreen => Session.TopScreen;
        public IScreen BaseScreen => Session.BaseScreen;
        public IScreen MasterScreen => Session.MasterScreen;
        public string Title => Session.Title;
        public Exception LastPostBackException => Session.LastPostBackException;

        public string Action { get; set; }

        public InputIdentifier? ActiveInput { get; set; }
        public InputIdentifier? FocusedInput { get; set; }

        public ScreenType Screen { get; set; }

        /// <summary>
        /// Keeps an empty posted option as an empty string instead of letting MVC turn it into
        /// null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastOption { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string OldOption { get; set; }

        /// <summary>
        /// Builds a new result on each read; missing IDs, rows or columns become -1, and any screen
        /// other than MasterScreen maps to the active screen.
        /// </summary>
        public ActionConversionResult ActionResult
        {
            get
            {
                // InputAction is always copied. The input and focus fields keep their defaults
                // when the matching identifier was not posted.
                var conversionResult = new ActionConversionResult
                    {
                        InputAction = Action
                    };

                if (ActiveInput != null)
                {
                    var inputID = ActiveInput.Value;
                    conversionResult.InputScreen = inputID.Screen == ScreenType.MasterScreen ? InputScreenType.MasterScreen : InputScreenType.ActiveScreen;
                    conversionResult.InputFieldID = inputID.FieldID ?? -1;
                    conversionResult.InputColumn = inputID.Column ?? -1;
                    conversionResult.InputRow = inputID.Row ?? -1;
                }
                if (FocusedInput != null)
                {
                    var inputFocus = FocusedInput.Value;
                    conversionResult.FocusScreen = inputFocus.Screen == ScreenType.MasterScreen ? InputScreenType.MasterScreen : InputScreenType.ActiveScreen;
                    conversionResult.InputFocusID = inputFocus.FieldID ?? -1;
                    conversionResult.InputFocusColumn = inputFocus.Column ?? -1;
                    conversionResult.InputFocusRow = inputFocus.Row ?? -1;
                }

                conversionResult.LastOption = LastOption;
                conversionResult.OldOptionValue = OldOption;

                return conversionResult;
            }
        }


        public SessionModel(IHttpSession session)
        {
            Session = session;
        }

        public override string ToString()
        {
            // Serialization reads every public property, so the session-backed getters and
            // ActionResult are evaluated too.
            return JsonConvert.SerializeObject(this);

        }
    }
}

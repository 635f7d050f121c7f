/*
 * Builds the page model for a session: the active form, the base form that wraps it, the visible
 * function keys and the status line. The layout follows the screens. A master-form outer screen
 * wraps either the active form or, for a popup, a form for the base screen. A popup without a
 * master gets a base form built from the outer screen. Otherwise BaseForm and ActiveForm are the
 * same object. Scaling is applied last, to BaseForm.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using obderio.Web;
using obderio.Web.Extensions;
using obderio.ViewModels.Session.Controls;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.ViewModels.Session
{
	public class SessionViewModel : ViewModelBase
	{
		public SessionViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSession session) : base(browserCapabilities)
		{
			var activeScreen = session.ActiveScreen;
			var masterScreen = session.OuterMostScreen;

			Title = session.Title;

			ActiveForm = new FormViewModel(browserCapabilities, session.Resources.Settings, activeScreen)
			{
				ID = TopScreenString,
				Level = 0
			};
			// Level 3 for the master and Level 1 for the base, with the active form at 0.
			if (masterScreen.MasterForm)
			{
				var topScreen = ActiveForm;
				if (activeScreen.Popup)
				{
					topScreen = new FormViewModel(browserCapabilities, session.Resources.Settings, session.BaseScreen)
					{
						ID = BaseScreenString,
						Level = 1,
					};
				}
				BaseForm = new FormViewModel(browserCapabilities, session.Resources.Settings, masterScreen, topScreen)
				{
					ID = MasterScreenString,
					Level = 3,
				};
			}
			else if (activeScreen.Popup)
			{
				BaseForm = new FormViewModel(browserCapabilities, session.Resources.Settings, masterScreen)
				{
					ID = BaseScreenString,
					Level = 1
				};
			}
			else
			{
				BaseForm = ActiveForm;
			}

			var bgColor = session?.BackColor;
			// The session's back color is not applied when it is Transparent, and a screen that
			// sets its own BackColor keeps it.
			if (bgColor != null && !bgColor.Equals(LookColor.Transparent))
			{
				if (!ActiveForm.Screen.HasPropertyValue("BackColor"))
				{
					ActiveForm.Attributes.AppendCssClass("look-background");
					ActiveForm.Attributes.CssStyle["background-color"] = bgColor.ToHtmlColorString();
				}
				// The second check is skipped when BaseForm is ActiveForm, so the style is not
				// added twice.
				if (!ActiveForm.Equals(BaseForm) && !BaseForm.Screen.HasPropertyValue("BackColor"))
				{
					BaseForm.Attributes.AppendCssClass("look-background");
					BaseForm.Attributes.CssStyle["background-color"] = bgColor.ToHtmlColorString();
				}
			}

			#region FunctionKeys
			// The query is deferred, so new FunctionKeyViewModel objects are created each time
			// FunctionKeys is enumerated.
			FunctionKeys = activeScreen.FunctionKeys.Cast<IFunctionKeyField>()
				.Where(functionKey => functionKey.Visible)
				.OrderBy(functionKey => functionKey.ZOrder)
				.Select(functionKey => new FunctionKeyViewModel(browserCapabilities, session.Resources.Settings, functionKey));
			#endregion

			Status = new StatusViewModel
			{
				Message = activeScreen.Message,
				MessageColor = activeScreen.MessageColor?.ToHtmlColorString(),
				GenerateLoadingAnchor = !session.PushUpdatesQueue.IsEnabled && activeScreen.Transitional
			};

			// This runs after BaseForm is set, and in the plain case it scales ActiveForm, because
			// the two are the same object.
			BaseForm.ApplyScaling();
		}

		public FormViewModel BaseForm { get; private set; }

		public FormViewModel ActiveForm { get; private set; }

		public AttributeCollection ActiveFormAttributes 
		{
			get { return ActiveForm.Attributes.GetFormDataAttributes(); }
		}

		public IEnumerable<FunctionKeyViewModel> FunctionKeys { get; private set; }

		public StatusViewModel Status { get; private set; }

		public string Title { get; }

		private const string MasterScreenString = "MasterScreen";
		private const string TopScreenString = "TopScreen";
		private const string BaseScreenString = "BaseScreen";
	}

	/// <summary>
	/// Holds the active screen's message, its color as an HTML color string (null when the screen
	/// has no color) and the loading-anchor flag.
	/// </summary>
	public class StatusViewModel
	{
		public string MessageColor { get; set; }
		public string Message { get; set; }
		public bool GenerateLoadingAnchor { get; set; }
	}
}

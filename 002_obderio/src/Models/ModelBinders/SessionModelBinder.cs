/*
 * Binds a posted form onto a SessionModel that wraps a live session rather than a new object.
 * CreateModel chooses a child session from route values or the current session, and records a
 * model error when neither is found. BindModel then runs default binding, with special handling
 * for ActiveInput, FocusedInput and Screen. Unless the top screen is transitional, it also binds
 * posted values under the TopScreen and MasterScreen prefixes onto those screens' fields and
 * option button groups. A model that still has no Action after binding gets an "Input required"
 * error.
 */
#nullable enable
using Autofac.Integration.Mvc;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using obderio.Models.Session;
using obderio.Web;
using obderio.Web.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace obderio.Models.ModelBinders
{
	/// <summary>
	/// Autofac's attribute registers this binder for SessionModel, so the session provider is
	/// injected through the constructor.
	/// </summary>
	[ModelBinderType(typeof(SessionModel))]
	public class SessionModelBinder : DefaultModelBinder
	{
		private ISessionProvider SessionProvider { get; }

		private const String MasterScreenString = "MasterScreen";
		private const String TopScreenString = "TopScreen";

		public SessionModelBinder(ISessionProvider sessionProvider)
		{
			this.SessionProvider = sessionProvider;
		}

		public override Object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			// The base call creates the model through CreateModel and then calls BindProperty for
			// each property; it returns null when CreateModel found no session.
			var model = (SessionModel)base.BindModel(controllerContext, bindingContext);
			if (model == null)
			{
				return null;
			}

			IScreen topScreen = model.TopScreen;
			IScreen masterScreen = model.MasterScreen;

			// For a transitional top screen, Action is forced to "1" and no posted screen values
			// are bound.
			if (topScreen != null && topScreen.Transitional)
			{
				model.Action = "1";
			}
			else
			{
				//set the top screen
				if (topScreen != null)
				{
					this.BindModelToScreen(topScreen, TopScreenString, controllerContext, bindingContext);
				}

				//set the master screen
				if (masterScreen != null)
				{
					this.BindModelToScreen(masterScreen, MasterScreenString, controllerContext, bindingContext);
				}
			}

			// Checked after all binding, so an Action supplied by the form or set above avoids the
			// error.
			if (String.IsNullOrEmpty(model.Action))
			{
				bindingContext.ModelState.AddModelError("Session", "Input required");
			}

			return model;
		}

		protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
		{
			// We ignore what's passed in here and instead construct a specific concrete SessionModel
			if (modelType != typeof(SessionModel))
			{
				return null;
			}

			// The child path is taken only for ChildSession or ChildActiveForm routes with a
			// non-blank child value. A child that cannot be found gives "Session not found" and
			// does not fall back to the main session.
			if (controllerContext.RouteData.Values.TryGetValue("action", out object actionValue) &&
				actionValue is string action &&
				(action == "ChildSession" || action == "ChildActiveForm") &&
				controllerContext.RouteData.Values.TryGetValue("child", out object childValue) &&
				childValue is string child &&
				!String.IsNullOrWhiteSpace(child))
			{
				if (SessionProvider.TryGetChildSession(controllerContext.HttpContext, child, out var childSession))
				{
					return new SessionModel(childSession);
				}
				else
				{
					bindingContext.ModelState.AddModelError("Session", "Session not found");
					return null;
				}
			}

			// Unlike the API controller, this lookup uses no options, so a missing session is
			// reported as destroyed.
			if (SessionProvider.TryGetSession(controllerContext.HttpContext, SessionOptions.None, out IHttpSession session))
			{
				return new SessionModel(session);
			}

			bindingContext.ModelState.AddModelError("Session", "Session Destroyed");
			return null;
		}

		protected override void BindProperty(ControllerContext controllerContext, ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor)
		{
			// No session was found, so there is nothing to bind.
			if (bindingContext.Model == null)
			{
				return;
			}

			var propertyName = propertyDescriptor.Name;

			switch (propertyName)
			{
				// we expect ActiveInput and FocusedInput to be serialized as JSON objects
				// so we want to deserialize those successfully
				case "ActiveInput":
					BindJsonProperty(bindingContext, propertyDescriptor, nameof(SessionModel.ActiveInput));
					break;
				case "FocusedInput":
					BindJsonProperty(bindingContext, propertyDescriptor, nameof(SessionModel.FocusedInput));
					break;
				case nameof(SessionModel.Screen):
					// With an empty model name, CreateSubPropertyName returns just "Screen". A
					// value that does not parse as a ScreenType, ignoring case, leaves the
					// property unchanged.
					var screenKey = CreateSubPropertyName(bindingContext.ModelName, nameof(SessionModel.Screen));
					var value = bindingContext.ValueProvider.GetValue(screenKey)?.AttemptedValue;
					if (!String.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase: true, out ScreenType screenType))
					{
						propertyDescriptor.SetValue(bindingContext.Model, screenType);
					}
					break;
				default:
					base.BindProperty(controllerContext, bindingContext, propertyDescriptor);
					break;
			}
		}

		protected override void OnModelUpdated(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			// Skipping the base call avoids validation when CreateModel returned no model.
			if (bindingContext.Model == null)
			{
				return;
			}

			base.OnModelUpdated(controllerContext, bindingContext);
		}

		/// <summary>
		/// Deserializes property into an InputIdentifier
		/// </summary>
		private static void BindJsonProperty(ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor, String propertyName)
		{
			var key = CreateSubPropertyName(bindingContext.ModelName, propertyName);
			var value = bindingContext.ValueProvider.GetValue(key);
			// A blank or absent value leaves the property unchanged; otherwise the text must be
			// JSON for an InputIdentifier.
			if (!String.IsNullOrWhiteSpace(value?.AttemptedValue))
			{
				var val = JsonConvert.DeserializeObject<InputIdentifier>(value.AttemptedValue);
				propertyDescriptor.SetValue(bindingContext.Model, val);
			}
		}

		private void BindModelToScreen(IScreen screen, String screenID, ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			// Field binding needs the provider to enumerate keys under a prefix; other providers
			// bind nothing.
			if (!(bindingContext.ValueProvider is IEnumerableValueProvider valueProvider))
			{
				return;
			}

			// Bind OptionButtonGroups
			var screenValues = valueProvider.GetKeysFromPrefix(screenID);

			this.BindModelToOptionGroups(screen, screenID, controllerContext, bindingContext, screenValues);

			// Bind all other Fields
			BindModelToFields(screen, screenID, controllerContext, bindingContext, screenValues);
		}

		/// <summary>
		/// Handles binding a screen that contains fields.
		/// </summary>
		private static void BindModelToFields(IScreen screen, String screenID, ControllerContext controllerContext,
			ModelBindingContext bindingContext, IDictionary<String, String> screenValues)
		{
			// Dictionary keys are already distinct, so each group holds exactly one entry.
			foreach (var group in screenValues.GroupBy(screenValue => screenValue.Key).Select(controlValues => new
			{
				// We are binding to the field model. We do not bind to primitive type so the fieldID needs to be converted
				// back to the actual field model
				FieldKey = controlValues.Key,
				FieldValues = controlValues.ToList()
			}))
			{
				var fieldID = BrowserToServerIDConverter.ControlIDToFieldID(group.FieldKey);
				// A negative result means the key is not a field control.
				if (fieldID < 0)
				{
					// if invalid field id, skip it
					continue;
				}

				// The cast is safe only because negative ids were skipped above.
				var field = screen.FindFieldById((UInt32)fieldID);
				if (field == null)
				{
					continue;
				}

				var provider = new EmptyModelMetadataProvider();
				var metaDataObject = field as object;

				// Metadata is built for the field's runtime type, so the binder lookup and nested
				// binding see the concrete field class.
				var metadata = provider.GetMetadataForType(() =>
				{
					return metaDataObject;
				}, metaDataObject.GetType());

				// The model name, such as TopScreen.<key>, makes the nested binder read values
				// under that field's own prefix.
				var bindingCtx = new ModelBindingContext(bindingContext)
				{
					ValueProvider = bindingContext.ValueProvider,    //get the original value provider
					ModelMetadata = metadata,
					ModelName = String.Format(CultureInfo.InvariantCulture, "{0}.{1}", screenID, group.FieldKey)
				};

				var supportedBinder = System.Web.Mvc.ModelBinders.Binders.GetBinder(metaDataObject.GetType());

				//if we support binding the particular type of model, then bind it
				supportedBinder?.BindModel(controllerContext, bindingCtx);
			}
		}

		/// <summary>
		/// Creates the needed models for the OptionButtonGroups.
		/// </summary>
		private void BindModelToOptionGroups(IScreen screen, String screenID, ControllerContext controllerContext,
			ModelBindingContext bindingContext, IDictionary<String, String> screenValues)
		{
			if (!(bindingContext.ValueProvider is IEnumerableValueProvider valueProvider))
			{
				return;
			}

			// Option groups are matched by group name against the child names posted under the
			// screen prefix; the posted value is the key of the chosen button.
			var joinedGroups = OptionButtonField.OptionButtonGroups(screen)
				.Join(screenValues, optionButtonGroup => optionButtonGroup.GroupName, screenValue => screenValue.Key, (optionButtonGroup, screenValue) => new
				{
					OptionButtonFieldKey = screenValue.Value,
					OptionGroup = optionButtonGroup
				});
			foreach (var value in joinedGroups)
			{
				if (!valueProvider.ContainsPrefix(value.OptionButtonFieldKey))
				{
					continue;
				}

				// retrieve the option button that was selected
				var expectedValue = valueProvider.GetValue(value.OptionButtonFieldKey);

				// Builds one synthetic value per button in the group: its
				// "<screen>.<control>.Value" key is set to "1" when it equals the posted selection
				// and "0" otherwise. A posted selection of TopScreen.b2.Value marks b2 with 1 and
				// every other button with 0.
				var nvc = new System.Collections.Specialized.NameValueCollection();
				foreach (var optionButtonField in value.OptionGroup.OptionButtons)
				{
					var optionButtonControlID = BrowserToServerIDConverter.BrowserControlID(optionButtonField.ID);
					var propName = DefaultModelBinder.CreateSubPropertyName(String.Format(CultureInfo.InvariantCulture, "{0}.{1}", screenID, optionButtonControlID), "Value");

					nvc.Add(propName, (expectedValue.AttemptedValue == propName) ? "1" : "0");
				}

				var nvcValueProvider = new NameValueCollectionValueProvider(nvc, System.Globalization.CultureInfo.CurrentCulture);
				var bindingCtx = new ModelBindingContext(bindingContext)
				{
					ValueProvider = nvcValueProvider,
					ModelMetadata = bindingContext.ModelMetadata
				};

				// The synthetic provider is enumerable, so this second pass binds the button
				// fields from those generated 1 and 0 values.
				this.BindModelToScreen(screen, screenID, controllerContext, bindingCtx);
			}
		}
	}
}

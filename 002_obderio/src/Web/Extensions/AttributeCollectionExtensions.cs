/*
 * Extension methods on Web Forms AttributeCollection that build up the HTML attributes of a
 * rendered control from field, screen, model-state and format metadata, then write them out as
 * name="value" pairs. Most writers merge with what is already stored instead of replacing it. CSS
 * classes are joined with spaces. Data attributes are joined with a separator, a comma by default,
 * and values already present are skipped. Script attributes are joined with semicolons. Text drawn
 * from fields, screens and tooltips is HTML-encoded by the methods that store it, and the Write
 * overloads emit stored values as they are.
 */
using System.Web.UI;

using ixrinia.Communications;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Runtime;
using ixrinia.Utilities;

using obderio.Web.Configuration;
using obderio.Web.Helpers;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace obderio.Web.Extensions
{
	public static class AttributeCollectionExtensions
	{
		/// <summary>
		/// Base class that AppendCssClasses(IField) puts before the field-specific class on every
		/// field control.
		/// </summary>
		public const string CssControl = "look-control";

		/// <summary>
		/// Appends script text to an event-style attribute: value is trimmed at the end and added
		/// after the existing text, and a semicolon is added when value does not end with one, so
		/// successive calls produce separate statements. A missing attribute reads as null and
		/// concatenates as empty.
		/// </summary>
		public static void AppendMethod(this AttributeCollection attributes, string name, string value)
		{
			attributes[name] = attributes[name] + value.TrimEnd();

			if (!value.EndsWith(";", StringComparison.Ordinal))
				attributes[name] = attributes[name] + ";";
		}

		/// <summary>
		/// Builds a call to methodName with methodArgs through JavaScriptBuilder, with the
		/// script-block wrapper turned off so only the call text is appended to the attribute.
		/// </summary>
		public static void AppendMethod(this AttributeCollection attributes, string name, string methodName, params object[] methodArgs)
		{
			var builder = new JavaScriptBuilder { WrapInScriptBlock = false };

			builder.AddStaticMethodCall(methodName, methodArgs);
			attributes.AppendMethod(name, builder.ToString());
		}

		public static void AppendCssClass(this AttributeCollection attributes, string cssClassName)
		{
			attributes.AppendCssClasses(cssClassName);
		}

		/// <summary>
		/// Adds classes to the class attribute, keeping existing ones. With several names, blank
		/// ones are dropped before joining with spaces; a single name is taken as given. The method
		/// returns early when the result is blank. Example: current "look-control" with names ("a",
		/// "", "b") gives "look-control a b". The combined string is HTML-encoded before it is
		/// stored.
		/// </summary>
		public static void AppendCssClasses(this AttributeCollection attributes, params string[] cssClassNames)
		{
			var currentValue = attributes["class"];
			string value;

			if (cssClassNames.Length == 1)
			{
				value = cssClassNames.First();
			}
			else
			{
				value = string.Join(" ", cssClassNames.Where(value1 => !string.IsNullOrWhiteSpace(value1)));
			}

			if (string.IsNullOrWhiteSpace(value))
			{
				return;
			}

			if (!string.IsNullOrWhiteSpace(currentValue))
			{
				currentValue = currentValue + " " + value;
			}
			else
			{
				currentValue = value;
			}

			attributes["class"] = HttpUtility.HtmlEncode(currentValue);
		}

		/// <summary>
		/// Gives a field control the shared look-control class plus the class name the field
		/// produces for itself; a blank field class is dropped by the multi-name path.
		/// </summary>
		public static void AppendCssClasses(this AttributeCollection attributes, IField field)
		{
			attributes.AppendCssClasses(CssControl, field.CreateCssClassName());
		}

		private static bool ContainsValue(string currentValue, string value, char seperater)
		{
			return currentValue.Split(seperater).Contains(value);
		}

		/// <summary>
		/// Sets or extends a list-valued attribute. An empty attribute takes the encoded value;
		/// otherwise the value is added after the separator, unless the stored text split on that
		/// separator already contains it. Example with the default comma: "uppercase" then
		/// "autotab" gives "uppercase,autotab", and a second "uppercase" leaves it unchanged.
		/// </summary>
		public static void AppendAttribute(this AttributeCollection attributes, string attributeName, string attributeValue, char seperator = ',')
		{
			var currentValue = attributes[attributeName];

			if (String.IsNullOrEmpty(currentValue))
			{
				attributes[attributeName] = HttpUtility.HtmlEncode(attributeValue);
			}
			else
			{
				if (!ContainsValue(currentValue, attributeValue, seperator))
				{
					attributes[attributeName] = String.Join(seperator.ToString(), currentValue, HttpUtility.HtmlEncode(attributeValue));
				}
			}
		}

		/// <summary>
		/// Prefixes dataName with "data-" and merges like AppendAttribute, so several values for
		/// one name build up a separated list.
		/// </summary>
		public static void AppendDataAttribute(this AttributeCollection attributes, string dataName, string dataValue, char seperator = ',')
		{
			attributes.AppendAttribute("data-" + dataName, dataValue, seperator);
		}

		/// <summary>
		/// Event names accumulate in data-events as a comma-separated list without duplicates.
		/// </summary>
		public static void AppendEvent(this AttributeCollection attributes, string eventName)
		{
			attributes.AppendDataAttribute("events", eventName);
		}

		/// <summary>
		/// Marks the control with look-error and uses the first error message as its tooltip when
		/// the model state holds any error; returns the same collection so calls can be chained.
		/// </summary>
		public static AttributeCollection AppendModelState(this AttributeCollection attributes, ModelState modelState)
		{
			if (modelState != null && modelState.Errors.Any())
			{
				attributes.AppendCssClass("look-error");
				attributes.SetToolTip(modelState.Errors.First().ErrorMessage);
			}

			return attributes;
		}

		public static void ReplaceCssClass(this AttributeCollection attributes, string oldClass, string newClass)
		{
			var classValues = attributes["class"];
			classValues = classValues.Replace(oldClass, newClass);
			attributes["class"] = classValues;
		}

		/// <summary>
		/// Splits the class attribute on single spaces and rejoins every token except exact matches
		/// of name, so the other classes keep their order.
		/// </summary>
		public static void RemoveCssClass(this AttributeCollection attributes, string name)
		{
			var classValue = attributes["class"];
			var classValues = classValue.Split(' ');
			var classValuesWithoutName = classValues.Where(cssName => cssName != name);
			classValue = string.Join(" ", classValuesWithoutName);
			attributes["class"] = classValue;
		}

		/// <summary>
		/// Applies the transparent background css class when the back style is transparent.
		/// </summary>
		/// <param name="attributes"> The HtmlAttribute collection of HTML attributes.</param>
		/// <param name="backStyle">Whether or not to use a transparent background.</param>
		public static void ApplyBackStyle(this AttributeCollection attributes, BackStyle backStyle)
		{
			if (backStyle == BackStyle.Transparent)
				attributes.AppendCssClass("look-transparent");
		}

		/// <summary>
		/// Writes tabindex only when HasTabIndexValue reports a value, which may be negative for a
		/// field that is not a tab stop.
		/// </summary>
		public static void ApplyTabIndex(this AttributeCollection attributes, IField field)
		{
			int tabIndex;
			if (HasTabIndexValue(field, out tabIndex))
				attributes["tabindex"] = tabIndex.ToString();
		}

		public static void Checked(this AttributeCollection attributeCollection)
		{
			attributeCollection["checked"] = "checked";
		}

		/// <summary>
		/// Adds every key of collectionToCopy with its stored value, copied as stored without
		/// further encoding.
		/// </summary>
		public static void Copy(this AttributeCollection attributeCollection, AttributeCollection collectionToCopy)
		{
			foreach (string key in collectionToCopy.Keys)
			{
				attributeCollection.Add(key, collectionToCopy[key]);
			}
		}

		public static void Disabled(this AttributeCollection attributeCollection)
		{
			attributeCollection["disabled"] = "disabled";
		}

		public static void ReadOnly(this AttributeCollection attributeCollection)
		{
			attributeCollection["readonly"] = "readonly";
		}

		public static void SetBackgroundVerticalGradient(this AttributeCollection attributeCollection, LookColor startColor, LookColor endColor)
		{
			//OLD BROWSERS
			//FF 3.6+
			//Chrome 10+,Safari 5.1+
			//Opera 11.10+
			//IE10+
			//W3C Standard

			//IE6-9
			var startColorString = startColor.ToHtmlColorString();
			var endColorString = endColor.ToHtmlColorString();
			// The background entry holds the start colour as a plain fallback followed by
			// vendor-prefixed and standard linear gradients running from startColor at the top to
			// endColor at the bottom; {0} and {1} are filled with the two HTML colour strings.
			var backgroundGradientFormat = @"background: {0}; /* Old browsers */background: -moz-linear-gradient(top,  {0} 0%, {1} 100%); /* FF3.6+ */background: -webkit-gradient(linear, left top, left bottom, color-stop(0%,{0}), color-stop(100%,{1})); /* Chrome,Safari4+ */background: -webkit-linear-gradient(top, {0} 0%,{1} 100%); /* Chrome10+,Safari5.1+ */background: -o-linear-gradient(top,  {0} 0%,{1} 100%); /* Opera 11.10+ */background: -ms-linear-gradient(top,  {0} 0%,{1} 100%); /* IE10+ */background: linear-gradient(to bottom,  {0} 0%,{1} 100%); /* W3C */";
			// A separate filter entry carries the same two colours for the DirectX gradient
			// filter.
			var filterGradientFormat = "filter: progid:DXImageTransform.Microsoft.gradient( startColorstr='{0}', endColorstr='{1}',GradientType=0 ); /* IE6-9 */";

			attributeCollection.CssStyle["background"] = string.Format(backgroundGradientFormat,
				startColorString, endColorString);
			attributeCollection.CssStyle["filter"] = string.Format(filterGradientFormat, startColorString,
				endColorString);
		}

		/// <summary>
		/// data-control-name is written, encoded, only for a field with a non-blank name; otherwise
		/// the attribute is left as it was.
		/// </summary>
		public static void SetControlName(this AttributeCollection attributeCollection, IField field)
		{
			if (!string.IsNullOrWhiteSpace(field.Name))
			{
				attributeCollection["data-control-name"] = HttpUtility.HtmlEncode(field.Name);
			}
		}

		public static void SetColumnName(this AttributeCollection attributeCollection, IDataGridColumn column)
		{
			if (!string.IsNullOrWhiteSpace(column.Name))
			{
				attributeCollection["data-subfile-column-name"] = HttpUtility.HtmlEncode(column.Name);
			}
		}

		/// <summary>
		/// The form name replaces any stored data-form-name, while title and form id go through
		/// AppendDataAttribute and so merge with values already present. The form id uses
		/// null-conditional access, so a missing ScreenID or name passes null along.
		/// </summary>
		public static void SetFormAttributes(this AttributeCollection attributeCollection, IScreen screen)
		{
			if (!string.IsNullOrWhiteSpace(screen.Name))
			{
				attributeCollection["data-form-name"] = HttpUtility.HtmlEncode(screen.Name.Trim());
			}

			attributeCollection.AppendDataAttribute("title", screen.Title.Trim());
			attributeCollection.AppendDataAttribute("formid", screen.ScreenID?.Name?.Trim());
		}

		/// <summary>
		/// Returns a new collection, backed by its own StateBag, holding only the three form data
		/// attributes set by SetFormAttributes, so they can be written onto another element.
		/// </summary>
		public static AttributeCollection GetFormDataAttributes(this AttributeCollection attributeCollection)
		{
			return new AttributeCollection(new StateBag())
			{
				["data-form-name"] = attributeCollection["data-form-name"],
				["data-title"] = attributeCollection["data-title"],
				["data-formid"] = attributeCollection["data-formid"]
			};
		}

		/// <summary>
		/// Applies a format only when the field has a Format property value, ObjectMetaInfo can
		/// read it, and that value is a Format; otherwise nothing is written.
		/// </summary>
		public static void SetFormat(this AttributeCollection attributes, IField field, bool eventCharsImmutable = false)
		{
			object format;
			if (field.HasPropertyValue("Format")
				&& ObjectMetaInfo.TryGetProperty(field, "Format", out format) 
				&& typeof(Format).IsInstanceOfType(format)
				)
			{
				attributes.SetFormat((Format)format, eventCharsImmutable);
			}
		}

		/// <summary>
		/// Stores the format's string form in data-format, with the leading "Format" removed by
		/// TrimPrefix and the rest lowercased.
		/// </summary>
		public static void SetFormat(this AttributeCollection attributes, Format editFormat, bool eventCharsImmutable = false)
		{
			attributes.AppendDataAttribute("format", editFormat.ToString().TrimPrefix("Format").ToLower());
		}

		/// <summary>
		/// Zero or negative lengths leave maxlength unset.
		/// </summary>
		public static void SetMaxLength(this AttributeCollection attributes, int maxLength)
		{
			if (maxLength > 0)
			{
				attributes["maxlength"] = maxLength.ToString();
			}
		}

		/// <summary>
		/// Blank tooltips are ignored, so an earlier title is kept.
		/// </summary>
		public static void SetToolTip(this AttributeCollection attributes, string toolTip)
		{
			if (!string.IsNullOrWhiteSpace(toolTip))
			{
				attributes["title"] = HttpUtility.HtmlEncode(toolTip);
			}
		}

		public static void IsUpperCase(this AttributeCollection attributes)
		{
			attributes.AppendDataAttribute("ffw", "uppercase");
		}

		public static void IsAutoEnter(this AttributeCollection attributes)
		{
			attributes.AppendDataAttribute("ffw", "autoenter");
		}

		public static void IsAutoTab(this AttributeCollection attributes)
		{
			attributes.AppendDataAttribute("ffw", "autotab");
		}

		public static void IsMandatoryEnter(this AttributeCollection attributes)
		{
			attributes.AppendDataAttribute("ffw", "mandatoryenter");
		}

		/// <summary>
		/// Turns field format word flags into data-ffw entries, merged as a comma-separated list.
		/// Auto-tab is the inverse case: it is added when field exit is not required. Example: a
		/// monocase word that does not require field exit gives data-ffw="uppercase,autotab".
		/// </summary>
		public static void ApplyFieldFormatWord(this AttributeCollection attributes, FieldFormatWord ffw)
		{
			if (ffw.IsMonocase)
				attributes.IsUpperCase();
			if (ffw.IsAutoEnter)
				attributes.IsAutoEnter();
			if (!ffw.IsFieldExitRequired)
				attributes.IsAutoTab();
			if (ffw.IsMandatoryEnter)
				attributes.IsMandatoryEnter();
		}

		/// <summary>
		/// Yields a tab index of ZOrder + 1 for an enabled field whose metadata has a TabStop
		/// property, negated when TabStop is false. Example: ZOrder 3 gives 4, or -4 without a tab
		/// stop, and both return true. A disabled field, or one without TabStop metadata, returns
		/// false with -1.
		/// </summary>
		private static bool HasTabIndexValue(IField field, out int tabIndex)
		{
			tabIndex = -1;

			if (!field.Enabled)
				return false;

			if (field.ObjectMetaInfo?.Properties.Find("TabStop") != null)
			{
				tabIndex = field.ZOrder + 1;

				if (!field.TabStop)
				{
					tabIndex = -tabIndex;
					return true;
				}
			}

			return tabIndex > 0;
		}

		public static void Write(this AttributeCollection attributeCollection, ViewContext viewContext)
		{
			attributeCollection.Write(viewContext.Writer);
		}

		public static void Write(this AttributeCollection attributeCollection, HttpResponse response)
		{
			attributeCollection.Write(response.Output);
		}

		/// <summary>
		/// Emits each attribute as key="value" followed by a space, in the order the collection
		/// enumerates its keys, using the stored value as is; the ViewContext and HttpResponse
		/// overloads route here through their writers.
		/// </summary>
		public static void Write(this AttributeCollection attributeCollection, System.IO.TextWriter response)
		{
			foreach (string key in attributeCollection.Keys)
			{
				response.Write("{0}=\"{1}\" ", key, attributeCollection[key]);
			}
		}
	}
}

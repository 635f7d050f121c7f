/*
 * Razor view helpers for the web UI. Two of them emit a link or script tag for the active skin's
 * files when those files exist under App_Themes. Others build labels, radio groups, validation
 * summaries and an "active" marker for navigation. The PartialFor family and MergeDataDictionary
 * render partials with copied view data whose HtmlFieldPrefix controls field names, and
 * NameForField and OptionGroupName cut that prefix at its first dot. WriteTag renders an
 * HtmlTagViewModel tree recursively through an Html32TextWriter wrapping the view's writer.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using obderio.Web.Helpers;
using obderio.ViewModels;
using ixrinia.Fields;

namespace obderio.Web.Extensions
{
	public static class HtmlHelperExtensions
	{

        /// <summary>
        /// Include the look skin css for the selected skin
        /// </summary>
        /// <param name="helper">the html helper</param>
        /// <param name="settings">the current obderio settings</param>
        /// <returns>the link to the skin css file - empty if it does not exist</returns>
        public static MvcHtmlString IncludeSkinCss(this HtmlHelper helper, Configuration.IHttpSettings settings)
        {
           // A blank or whitespace skin name yields an empty string with no warning. A named skin
           // whose file is absent on disk yields an empty string plus a trace warning.
           string activeSkin = settings.ActiveSkin;
           if(!string.IsNullOrWhiteSpace(activeSkin))
           {
                // Builds e.g. ~\App_Themes\Blue\css\skin.css. MapPath turns this into a physical
                // path for the existence check, and url.Content resolves the leading ~ into an
                // application-rooted URL for href.
                var skinPath = System.IO.Path.Combine("~\\App_Themes",activeSkin,@"css\skin.css");
                if (System.IO.File.Exists(helper.ViewContext.HttpContext.Server.MapPath(skinPath)))
                {
                    var url = new UrlHelper(helper.ViewContext.RequestContext);
                    var result = new TagBuilder("link")
                    {
                        Attributes = { 
                            { "rel", "Stylesheet" }, 
                            { "type", "text/css" }, 
                            { "href", url.Content(skinPath) }
                        }
                    }
                    .ToString(TagRenderMode.SelfClosing);

                    return new MvcHtmlString(result);
                }
                else
                {
                    helper.ViewContext.HttpContext.Trace.Warn("Obderio", String.Format("Skin resource '{0}' is missing.", skinPath));
                }
           }
           return new MvcHtmlString(String.Empty);
        }

        /// <summary>
        /// Include the look Skin javascript for the selected skin
        /// </summary>
        /// <param name="helper"> the html helper</param>
        /// <param name="settings">the current obderio settings</param>
        /// <returns>the script tag for the skin js file - empty if it does not exist</returns>
        public static MvcHtmlString IncludedSkinJs(this HtmlHelper helper, Configuration.IHttpSettings settings)
        {
            string activeSkin = settings.ActiveSkin;
            if (!string.IsNullOrWhiteSpace(activeSkin))
            {
                var skinPath = System.IO.Path.Combine("~\\App_Themes", activeSkin, @"js\skin.js");
                if (System.IO.File.Exists(helper.ViewContext.HttpContext.Server.MapPath(skinPath)))
                {
                    var url = new UrlHelper(helper.ViewContext.RequestContext);
                    // Rendered with TagRenderMode.Normal so the script gets an explicit closing
                    // tag, because browsers do not treat a self-closing script tag as closed.
                    var result = new TagBuilder("script")
                    {
                        Attributes = { 
                            { "language", "javascript" }, 
                            { "type", "text/javascript" }, 
                            { "src", url.Content(skinPath) }}
                    }
                    .ToString(TagRenderMode.Normal);
                    return new MvcHtmlString(result);
                }
                else
                {
                    helper.ViewContext.HttpContext.Trace.Warn("Obderio", String.Format("Skin resource '{0}' is missing.", skinPath));
                }
            }
            return new MvcHtmlString(String.Empty);
        }
		
		public static MvcHtmlString Label(this HtmlHelper helper, string labelText, object htmlAttributes)
		{
			// htmlAttributes is read from an anonymous object's properties via
			// RouteValueDictionary. SetInnerText HTML-encodes the text, and no for attribute is
			// written.
			TagBuilder tag = new TagBuilder("label");
			tag.MergeAttributes(new RouteValueDictionary(htmlAttributes));
			tag.SetInnerText(labelText);		
			
			return new MvcHtmlString(tag.ToString());
		}

		public static MvcHtmlString Label(this HtmlHelper helper, string htmlFieldName, string labelText, 
			object htmlAttributes)
		{
			ModelMetadata modelMetadata = ModelMetadata.FromStringExpression(htmlFieldName, helper.ViewData);
            
			// Falls back in order: explicit text, metadata DisplayName, PropertyName, then the
			// last dotted segment, so "Customer.Address.City" is labelled "City". An empty result
			// returns no markup.
			string resolvedLabelText = labelText ?? modelMetadata.DisplayName ?? 
            	modelMetadata.PropertyName
            	?? htmlFieldName.Split('.').Last();

			if (String.IsNullOrEmpty(resolvedLabelText))
				return MvcHtmlString.Empty;

			// The for attribute uses the full name including the current HtmlFieldPrefix,
			// sanitized into a valid id, so it matches the id generated for the input. Attributes
			// merged afterwards do not replace it.
			TagBuilder builder = new TagBuilder("label")
			{ 
				Attributes = { { "for", TagBuilder.CreateSanitizedId
					(helper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(htmlFieldName)) } 
				} 
			};
			builder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
			builder.SetInnerText(resolvedLabelText);

			return new MvcHtmlString(builder.ToString());
		}
		
		public static MvcHtmlString RadioButtonGroupFor<TModelType, TValueType>
			(this HtmlHelper<TModelType> helper, Expression<Func<TModelType, TValueType>> expression, 
			SelectList selectList)
		{
			// Delegates to the "RadioButtonGroup" editor template, which receives the list as the
			// view data entry SelectList.
			return helper.EditorFor(expression, "RadioButtonGroup", new {SelectList = selectList});
		}
		
		public static MvcHtmlString FixedValidationSummary(this HtmlHelper htmlHelper)
		{
			return htmlHelper.FixedValidationSummary(false);
		}

		public static MvcHtmlString FixedValidationSummary(this HtmlHelper htmlHelper, bool excludePropertyErrors)
		{
            var html = htmlHelper.ValidationSummary(excludePropertyErrors);

            // The summary is returned only when its markup lacks "display:none", that is, when it
            // is not rendered hidden. Otherwise the method returns null, so the view writes
            // nothing.
            if (html != null && !html.ToString().Contains("display:none"))
				return html;

			return null;
		}    
        
        /// <summary>
        /// Runs through a list of action names as strings and returns an HTML string "active"
        /// if that action is the action being executed, or an empty string if not.
        /// </summary>
        public static MvcHtmlString RenderActiveAction(this HtmlHelper htmlHelper, params string[] actionNames)
        {
            // Route values are keyed case-insensitively, so "Action" finds the action value, but
            // the match against actionNames is case-sensitive. E.g. current action "Index" with
            // ("Index", "Edit") gives "active".
            var currentAction = (string)htmlHelper.ViewContext.RouteData.Values["Action"];
            var result = actionNames.AsEnumerable().Contains(currentAction) ? "active" : String.Empty;
            return new MvcHtmlString(result);

        }
		
		public static MvcHtmlString PartialFor<TModel, TProperty>
			(this HtmlHelper<TModel> helper, string partialViewName, 
			 Expression<Func<TModel, TProperty>> expression,
			 ViewDataDictionary viewDataDictionary = null)
		{
			/*
			 * 1) expression (or name) allows model binding to do its thing
			 * 2) ViewData.model is the model object (in a partial the type could be different)
			 * 3) ModelMetaData.FromLambdaExpression(expression, dataContainer)
			 *		* provides nice html attributes (RowSpan, Label, etc)
			 *		* is helpful for validation
			 * 
			 * What needs to happen
			 * 1) Merge the dictionaries
			 * 2) Set the TemplateInfo.HtmlFieldPrefix of the merged dictionary to the expression text.
			 * 3) In the partial reference the attributes of the model with the names directly (no prefix).
			 */
			var htmlFieldPrefix = ExpressionHelper.GetExpressionText(expression);
			// The value the expression selects from the current model becomes the partial's model.
			var propertyValue = ModelMetadata.FromLambdaExpression(expression, helper.ViewData).Model;			
			var currentHtmlFieldPrefix = helper.ViewData.TemplateInfo.HtmlFieldPrefix;
			// Nests the prefix under any existing one: prefix "Order" with m => m.Customer gives
			// "Order.Customer", so prefix-aware helpers in the partial produce names like
			// "Order.Customer.Name".
			htmlFieldPrefix = String.IsNullOrEmpty(currentHtmlFieldPrefix) ?
				htmlFieldPrefix : currentHtmlFieldPrefix + "." + htmlFieldPrefix;			
			var newViewData = new ViewDataDictionary(helper.ViewData)
			{
				TemplateInfo = new TemplateInfo() { HtmlFieldPrefix = htmlFieldPrefix }
			};
			// Supplied entries replace same-named entries copied from the current view data
			// instead of failing on a duplicate key.
			if (viewDataDictionary != null)			
				foreach (KeyValuePair<string, object> pair in viewDataDictionary) 
				{
					if (newViewData.ContainsKey(pair.Key))
						newViewData.Remove(pair.Key);
					
					newViewData.Add(pair);
				}					
			return helper.Partial(partialViewName, propertyValue, newViewData);
		}

		public static MvcHtmlString PartialFor<TModel>
			(this HtmlHelper<TModel> helper, string partialViewName, object model, string name,
			 ViewDataDictionary viewDataDictionary = null)
		{
			ViewDataDictionary newViewData = helper.MergeDataDictionary(viewDataDictionary);   
			// Unlike the expression overload, name replaces the current prefix rather than being
			// appended to it.
			newViewData.TemplateInfo = new TemplateInfo() { HtmlFieldPrefix = name };
			return helper.Partial(partialViewName, model, newViewData);
		}

		public static string NameForField(this HtmlHelper helper, IField field)
		{
			// if the partial view context has a . then we're in a grid / collection
			// this means we want the value before the . only (the prefix)
			// so cut the . and the stuff after it off.
			//
			var fieldPrefix = helper.ViewData.TemplateInfo.HtmlFieldPrefix;
			// Inside a grid, a prefix such as "Grid.Rows[2]" becomes "Grid". A dot at position 0
			// leaves the prefix intact.
			var dotPosition = fieldPrefix.IndexOf (".", StringComparison.Ordinal);
			if (dotPosition > 0)
				fieldPrefix = fieldPrefix.Substring (0, dotPosition);

			var viewDataID = BrowserToServerIDConverter.BrowserControlID (field.ID);
			if (!String.IsNullOrEmpty (fieldPrefix))
				return fieldPrefix + "." + viewDataID;
			
			return viewDataID;
		}

		public static string IdForField(this HtmlHelper helper, IField field)
		{
			// Same name with dots replaced by HtmlHelper.IdAttributeDotReplacement, so "Grid.F1"
			// becomes "Grid_F1" with the default "_".
			return helper.NameForField(field).Replace(".", HtmlHelper.IdAttributeDotReplacement);
		}

		public static MvcHtmlString PartialForField<TModel>
			(this HtmlHelper<TModel> helper, string partialViewName, IField field,
			 ViewDataDictionary viewDataDictionary = null)
		{
			// The field itself becomes the partial's model, and its computed name replaces the
			// prefix.
			var name = helper.NameForField(field);
			ViewDataDictionary newViewData = helper.MergeDataDictionary(viewDataDictionary);
			newViewData.TemplateInfo = new TemplateInfo() { HtmlFieldPrefix = name };
			return helper.Partial(partialViewName, field, newViewData);
      	}

		public static ViewDataDictionary MergeDataDictionary<TModel>
			(this HtmlHelper<TModel> helper, ViewDataDictionary viewDataDictionary)
		{
			// The copy starts from the current view data. A null argument returns that copy
			// unchanged; otherwise supplied entries overwrite keys with the same name.
			var newViewData = new ViewDataDictionary(helper.ViewData);
			if (viewDataDictionary == null)
				return newViewData;

			foreach (KeyValuePair<string, object> pair in viewDataDictionary)
			{
				if (newViewData.ContainsKey(pair.Key))
					newViewData.Remove(pair.Key);
				
				newViewData.Add(pair);
			}
			return newViewData;
		}
		
		public static System.Web.Mvc.ModelState ModelState(this HtmlHelper helper, string modelName)
		{			
			// Looks up ModelState by the full name including the current prefix, and returns null
			// when there is no entry.
			string fullHtmlFieldName = helper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(modelName);
			ModelState modelState;
			if (!helper.ViewContext.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState))
			{
				return null;
			}
			return modelState;
		}
		
		public static ModelState ModelStateFor<TModel, TProperty>
			(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression)
		{
			string htmlFieldName = ExpressionHelper.GetExpressionText(expression);
			string fullHtmlFieldName = helper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(htmlFieldName);			
			ModelState modelState;
			if (!helper.ViewContext.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState))
			{
				return null;
			}			
			return modelState;
		}

		public static string ModelErrorMessageFor<TModel, TProperty>
			(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression)
		{
			var modelState = helper.ModelStateFor(expression);
			// Only the first error message is returned. The result is null when there is no state
			// or no error.
			if (modelState != null && modelState.Errors.Count > 0)
				return modelState.Errors.First().ErrorMessage;
			
			return null;
		}

		public static string OptionGroupName<TModel>(this HtmlHelper<TModel> helper, string groupName)
		{
			// just grab the top level name if we're in a grid context
			var fieldPrefix = helper.ViewData.TemplateInfo.HtmlFieldPrefix;
			// Uses the same first-dot trimming as NameForField, so every grid row yields the same
			// group name: prefix "Grid.Rows[0]" with "Choice" gives "Grid.Choice".
			var dotPosition = fieldPrefix.IndexOf(".", StringComparison.Ordinal);
			if (dotPosition > 0)
				fieldPrefix = fieldPrefix.Substring(0, dotPosition);

			if (!String.IsNullOrEmpty(fieldPrefix))
				return fieldPrefix + "." + groupName;

			return groupName;
		}

		public static void WriteTag<TModel>(this HtmlHelper<TModel> helper, HtmlTagViewModel tag)
		{
			using (var writer = new System.Web.UI.Html32TextWriter(helper.ViewContext.Writer))
				WriteTag<TModel>(helper, tag, writer);
		}
		
		public static void WriteTagInnerHtml<TModel>(this HtmlHelper<TModel> helper, HtmlTagViewModel tag)
		{
			using (var writer = new System.Web.UI.Html32TextWriter(helper.ViewContext.Writer))
				WriteTagInnerHtml<TModel>(helper, tag, writer);
		}
		
		public static void WriteTag<TModel>(this HtmlHelper<TModel> helper, HtmlTagViewModel tag, Html32TextWriter htmlTextWriter)
		{
			// An Unknown tag has no element of its own: only its content is written, and its
			// attributes are ignored.
			if (tag.Tag == HtmlTextWriterTag.Unknown)
			{
				WriteTagInnerHtml<TModel>(helper, tag, htmlTextWriter);
				return;
			}

			foreach (string attributeName in tag.Attributes.Keys)
			{
				// The id and name values go through helper.Id and helper.Name, which apply the
				// current field prefix; other attributes are written as given. AddAttribute queues
				// attributes for the next RenderBeginTag, so this loop must run before it.
				if (attributeName == "id")
					htmlTextWriter.AddAttribute(attributeName, helper.Id(tag.Attributes[attributeName]).ToString());
				else 
					if (attributeName == "name")
						htmlTextWriter.AddAttribute(attributeName, helper.Name(tag.Attributes[attributeName]).ToString());
					else
						htmlTextWriter.AddAttribute(attributeName, tag.Attributes[attributeName]);
			}
			
			htmlTextWriter.RenderBeginTag(tag.Tag);
			
			WriteTagInnerHtml<TModel>(helper, tag, htmlTextWriter);
			
			htmlTextWriter.RenderEndTag();
		}
		
		static void WriteTagInnerHtml<TModel>(this HtmlHelper<TModel> helper, HtmlTagViewModel tag, Html32TextWriter htmlTextWriter)
		{
			var html = tag.HtmlText;			
			
			// Children take precedence: when any exist, HtmlText is not written, and each child
			// renders recursively, with Unknown children rendered as bare content.
			if (tag.Children != null && tag.Children.Count > 0)
			{
				tag.Children.ForEach((HtmlTagViewModel childTag) =>
				{			
					if (childTag.Tag == HtmlTextWriterTag.Unknown)
					{
						helper.WriteTagInnerHtml<TModel>(childTag, htmlTextWriter);
						return;
					}
					helper.WriteTag<TModel>(childTag, htmlTextWriter);
				});
				return;
			}
			
			if (html != null)
				htmlTextWriter.Write(html);			
		}
	}
}

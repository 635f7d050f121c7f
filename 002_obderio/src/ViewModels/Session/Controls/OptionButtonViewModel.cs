/*
 * Builds the view model for an option (radio) button. The outer element carries position, size,
 * colours and border. OptionAttributes holds the input's disabled, checked and tab index settings,
 * and SpanAttributes holds the caption's font, blink and text style. The caption is HTML-encoded,
 * optionally with a mnemonic marked, and is read through HtmlText, because Text throws. Events are
 * attached only when the button is enabled, and a named buddy control replaces the click events
 * with a single buddy event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;
using ixrinia.Fields;
using ixrinia.Utilities;


namespace obderio.ViewModels.Session.Controls
{
    public class OptionButtonViewModel : FieldViewModelBase<IOptionButtonField>
    {
        /// <summary>
        /// True when the field names a non-blank buddy control.
        /// </summary>
        public bool BuddyHandlerInstalled => !string.IsNullOrWhiteSpace(FieldAsBuddy.BuddyControl);

        private IBuddyFacet FieldAsBuddy => Field;

        /// <summary>Gets Option Button (radio button) attributes (e.g. checked, selected, etc.).</summary>
        public AttributeCollection OptionAttributes { get; private set; }


        /// <summary>Gets attributes on the span element.</summary>
        public AttributeCollection SpanAttributes { get; private set; }


        private string m_GroupName;


        /// <summary>
        /// The group name is read from the field on first use and cached. If the field returns
        /// null, it is read again on every access.
        /// </summary>
        public string GroupName => m_GroupName ?? (m_GroupName = Field.GroupName);


        /// <summary>Gets the HTML text of this Option Button.</summary>
        public override HtmlString HtmlText => 
            new HtmlString(
                UseMnemonic
                    ? HtmlStringHelper.EncodeTextWithMnumonic(Field.Caption, HttpUtility.HtmlEncode)
                    : HttpUtility.HtmlEncode(Field.Caption));


        /// <summary>Gets a value indicating whether the text is HTML-encoded.</summary>
        public override bool RawText => true;


        /// <summary>Gets the text of this control.</summary>
        /// <exception cref="InvalidOperationException">Always thrown; use the HtmlText property instead.</exception>
        public override string Text
        {
            // RawText is true, so views are expected to read the pre-encoded HtmlText. Reading
            // Text always throws.
            get
            {
                throw new InvalidOperationException("Use the 'HtmlText' property.");
            }
        }


        public bool UseMnemonic => Field.UseMnemonic;


        public string Mnemonic
        {
            get
            {
                // When mnemonics are off, this returns an empty string instead of reading the
                // caption.
                if (!UseMnemonic)
                {
                    return string.Empty;
                }

                return HtmlStringHelper.GetMnumonic(Field.Caption);
            }
        }


        public OptionButtonViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] IOptionButtonField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.AppendCssClass(field.CssDisplayCategoryName);
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";
            Attributes.CssStyle["max-width"] = Field.Width + "px"; // prevent elements from wrapping onto a second line

            OptionAttributes = new AttributeCollection(new StateBag());
            SpanAttributes = new AttributeCollection(new StateBag());

            if (Field.Blink)
                SpanAttributes.AppendCssClass("blink");

            Attributes.CssStyle.ApplyForegroundColor(Field);
            Attributes.CssStyle.ApplyBackgroundColor(Field);
            Attributes.ApplyBackStyle(Field.BackStyle);

            if (!Field.Enabled)
                OptionAttributes.Disabled();

            // Non Focusable

            if (!Field.TakeFocusOnClick || !Field.Enabled)
                SpanAttributes["unselectable"] = "on";


            OptionAttributes.ApplyTabIndex(Field);
            Attributes.SetToolTip(Field.ToolTipText);

            SpanAttributes.CssStyle.ApplyFont(Field);
            Attributes.CssStyle.SetBorder(Field);
            SpanAttributes.CssStyle.SetTextStyle(Field);

            SetValue();
            SetEvents();
        }


        private void SetValue()
        {
            int value = 0;

            // The value is converted to a string and parsed as an integer, and any non-zero number
            // checks the button. For example, "1" or "-1" checks it, "0" leaves it unchecked, and
            // "True" fails to parse, so it stays unchecked.
            if (int.TryParse(Field.Value.ToString(), out value) && Convert.ToBoolean(value))
            {
                OptionAttributes.Checked();
            }
        }

        private void SetEvents()
        {
            if (Enabled)
            {
                // With a buddy control the click events are replaced by one buddy event. Change
                // and focus events are added in both cases.
                if (BuddyHandlerInstalled)
                {
                    FieldAsBuddy.BuddyControl.CallActionWhenNotEmpty(() => Attributes.AppendEvent("buddy"));
                }
                else
                {
                    SetClickEvents(Attributes);
                }

                SetChangeEvents(Attributes);
                SetFocusEvents(Attributes);
            }
        }
    }
}

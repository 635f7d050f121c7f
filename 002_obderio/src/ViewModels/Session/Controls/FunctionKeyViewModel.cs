/*
 * Builds the view model for one function-key button. The constructor looks up the field's output
 * key in a shared static table, which gives image names, a script action name and a key-stroke
 * label for each key. It then fills separate attribute collections for the outer element, the
 * anchor, the image and the text span, which a view reads afterwards. If the key is not in the
 * table, the constructor stops right after the CSS classes and the click event are set. In that
 * case Details and ImagePath stay null and Visible is not taken from the field.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using obderio.Web.Configuration;
using obderio.Web.Extensions;


namespace obderio.ViewModels.Session.Controls
{
    /// <summary>
    /// Every value is computed once in the constructor, and the property setters are private, so an
    /// instance does not change after it is built.
    /// </summary>
    public class FunctionKeyViewModel : FieldViewModelBase<IFunctionKeyField>
    {
        /// <summary>
        /// One table is shared by all instances, with one entry per supported key. HELP, PRINT and
        /// PA1 to PA3 have no artwork of their own and reuse the FKBlank and FDBlank images. F13 to
        /// F24 are labelled as Shift plus F1 to F12, so F13 shows "Shift+F1".
        /// </summary>
        private static readonly Dictionary<FunctionKey, FunctionKeyDetails> s_FunctionKeys =
            new Dictionary<FunctionKey, FunctionKeyDetails>
            {
                {
                    FunctionKey.ATTN,
                    new FunctionKeyDetails {Image = "FKAttn", DisabledImage = "FDAttn", JavascriptAction = "ActionAttn", KeyStroke = "Shift+Esc"}
                },
                {
                    FunctionKey.RETURN,
                    new FunctionKeyDetails {Image = "FKEnter", DisabledImage = "FDEnter", JavascriptAction = "ActionEnter", KeyStroke = "Enter"}
                },
                {
                    FunctionKey.HELP,
                    new FunctionKeyDetails {Image = "FKBlank", DisabledImage = "FDBlank", JavascriptAction = "ActionHelp", KeyStroke = "Alt+F1"}
                },
                {
                    FunctionKey.NEXT,
                    new FunctionKeyDetails {Image = "FKPageDown", DisabledImage = "FDPageDown", JavascriptAction = "ActionPageDown", KeyStroke = "Page Down"}
                },
                {
                    FunctionKey.PREV,
                    new FunctionKeyDetails {Image = "FKPageUp", DisabledImage = "FDPageUp", JavascriptAction = "ActionPageUp", KeyStroke = "Page Up"}
                },
                {
                    FunctionKey.PRINT,
                    new FunctionKeyDetails {Image = "FKBlank", DisabledImage = "FDBlank", JavascriptAction = "ActionPrint", KeyStroke = "Shift+Alt+Print Screen"}
                },
                {
                    FunctionKey.SYSREQ,
                    new FunctionKeyDetails {Image = "FKSysReq", DisabledImage = "FDSysReq", JavascriptAction = "ActionSysReq", KeyStroke = "Alt+Print Screen"}
                },
                {
                    FunctionKey.F01,
                    new FunctionKeyDetails {Image = "FKF1", DisabledImage = "FDF1", JavascriptAction = "ActionF1", KeyStroke = "F1"}
                },
                {
                    FunctionKey.F02,
                    new FunctionKeyDetails {Image = "FKF2", DisabledImage = "FDF2", JavascriptAction = "ActionF2", KeyStroke = "F2"}
                },
                {
                    FunctionKey.F03,
                    new FunctionKeyDetails {Image = "FKF3", DisabledImage = "FDF3", JavascriptAction = "ActionF3", KeyStroke = "F3"}
                },
                {
                    FunctionKey.F04,
                    new FunctionKeyDetails {Image = "FKF4", DisabledImage = "FDF4", JavascriptAction = "ActionF4", KeyStroke = "F4"}
                },
                {
                    FunctionKey.F05,
                    new FunctionKeyDetails {Image = "FKF5", DisabledImage = "FDF5", JavascriptAction = "ActionF5", KeyStroke = "F5"}
                },
                {
                    FunctionKey.F06,
                    new FunctionKeyDetails {Image = "FKF6", DisabledImage = "FDF6", JavascriptAction = "ActionF6", KeyStroke = "F6"}
                },
                {
                    FunctionKey.F07,
                    new FunctionKeyDetails {Image = "FKF7", DisabledImage = "FDF7", JavascriptAction = "ActionF7", KeyStroke = "F7"}
                },
                {
                    FunctionKey.F08,
                    new FunctionKeyDetails {Image = "FKF8", DisabledImage = "FDF8", JavascriptAction = "ActionF8", KeyStroke = "F8"}
                },
                {
                    FunctionKey.F09,
                    new FunctionKeyDetails {Image = "FKF9", DisabledImage = "FDF9", JavascriptAction = "ActionF9", KeyStroke = "F9"}
                },
                {
                    FunctionKey.F10,
                    new FunctionKeyDetails {Image = "FKF10", DisabledImage = "FDF10", JavascriptAction = "ActionF10", KeyStroke = "F10"}
                },
                {
                    FunctionKey.F11,
                    new FunctionKeyDetails {Image = "FKF11", DisabledImage = "FDF11", JavascriptAction = "ActionF11", KeyStroke = "F11"}
                },
                {
                    FunctionKey.F12,
                    new FunctionKeyDetails {Image = "FKF12", DisabledImage = "FDF12", JavascriptAction = "ActionF12", KeyStroke = "F12"}
                },
                {
                    FunctionKey.F13,
                    new FunctionKeyDetails {Image = "FKF13", DisabledImage = "FDF13", JavascriptAction = "ActionF13", KeyStroke = "Shift+F1"}
                },
                {
                    FunctionKey.F14,
                    new FunctionKeyDetails {Image = "FKF14", DisabledImage = "FDF14", JavascriptAction = "ActionF14", KeyStroke = "Shift+F2"}
                },
                {
                    FunctionKey.F15,
                    new FunctionKeyDetails {Image = "FKF15", DisabledImage = "FDF15", JavascriptAction = "ActionF15", KeyStroke = "Shift+F3"}
                },
                {
                    FunctionKey.F16,
                    new FunctionKeyDetails {Image = "FKF16", DisabledImage = "FDF16", JavascriptAction = "ActionF16", KeyStroke = "Shift+F4"}
                },
                {
                    FunctionKey.F17,
                    new FunctionKeyDetails {Image = "FKF17", DisabledImage = "FDF17", JavascriptAction = "ActionF17", KeyStroke = "Shift+F5"}
                },
                {
                    FunctionKey.F18,
                    new FunctionKeyDetails {Image = "FKF18", DisabledImage = "FDF18", JavascriptAction = "ActionF18", KeyStroke = "Shift+F6"}
                },
                {
                    FunctionKey.F19,
                    new FunctionKeyDetails {Image = "FKF19", DisabledImage = "FDF19", JavascriptAction = "ActionF19", KeyStroke = "Shift+F7"}
                },
                {
                    FunctionKey.F20,
                    new FunctionKeyDetails {Image = "FKF20", DisabledImage = "FDF20", JavascriptAction = "ActionF20", KeyStroke = "Shift+F8"}
                },
                {
                    FunctionKey.F21,
                    new FunctionKeyDetails {Image = "FKF21", DisabledImage = "FDF21", JavascriptAction = "ActionF21", KeyStroke = "Shift+F9"}
                },
                {
                    FunctionKey.F22,
                    new FunctionKeyDetails {Image = "FKF22", DisabledImage = "FDF22", JavascriptAction = "ActionF22", KeyStroke = "Shift+F10"}
                },
                {
                    FunctionKey.F23,
                    new FunctionKeyDetails {Image = "FKF23", DisabledImage = "FDF23", JavascriptAction = "ActionF23", KeyStroke = "Shift+F11"}
                },
                {
                    FunctionKey.F24,
                    new FunctionKeyDetails {Image = "FKF24", DisabledImage = "FDF24", JavascriptAction = "ActionF24", KeyStroke = "Shift+F12"}
                },
                {
                    FunctionKey.PA1,
                    new FunctionKeyDetails {Image = "FKBlank", DisabledImage = "FDBlank", JavascriptAction = "ActionPA1", KeyStroke = "PA1"}
                },
                {
                    FunctionKey.PA2,
                    new FunctionKeyDetails {Image = "FKBlank", DisabledImage = "FDBlank", JavascriptAction = "ActionPA2", KeyStroke = "PA2"}
                },
                {
                    FunctionKey.PA3,
                    new FunctionKeyDetails {Image = "FKBlank", DisabledImage = "FDBlank", JavascriptAction = "ActionPA3", KeyStroke = "PA3"}
                }
            };


        /// <summary>Gets properties for all Function Keys.</summary>
        public static Dictionary<FunctionKey, FunctionKeyDetails> FunctionKeys => s_FunctionKeys;


        /// <summary>Gets attributes on the anchor element.</summary>
        public AttributeCollection AnchorAttributes { get; private set; }


        /// <summary>Gets attributes on the image element.</summary>
        public AttributeCollection ImageAttributes { get; private set; }


        /// <summary>Gets attributes on the span element.</summary>
        public AttributeCollection SpanAttributes { get; private set; }


        /// <summary>Gets the path to the displayed image.</summary>
        public string ImagePath { get; private set; }


        /// <summary>Gets the properties of this Function Key.</summary>
        public FunctionKeyDetails? Details { get; private set; }


        /// <summary>
        /// The order of steps matters. The CSS class and the three attribute collections are set up
        /// before the lookup, so an unsupported key still yields a usable but empty button rather
        /// than null collections.
        /// </summary>
        public FunctionKeyViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] IFunctionKeyField field)
            : base(browserCapabilities, httpSettings, field)
        {
            // The display category class goes on the outer element only. The image and the span
            // get their own classes further down.
            Attributes.AppendCssClass(field.CssDisplayCategoryName);

            // Each collection gets its own StateBag, so an attribute set on one element never
            // appears on another.
            AnchorAttributes = new AttributeCollection(new StateBag());
            ImageAttributes = new AttributeCollection(new StateBag());
            SpanAttributes = new AttributeCollection(new StateBag());

            // The anchor gets a click event only when the field has a non-blank OnClick and
            // SendKey is false. If either condition fails, no click event is attached here.
            if (!string.IsNullOrWhiteSpace(Field.OnClick) && !Field.SendKey)
                AnchorAttributes.AppendEvent("click");


            // The class names are made by the field from a suffix. The image and the span
            // therefore share a base name and differ only by "-image" and "-text".
            ImageAttributes.AppendCssClass(field.CreateCssClassName("-image"));
            SpanAttributes["class"] = field.CreateCssClassName("-text");

            // An unsupported key only writes a trace line and returns. Everything below, including
            // the copy of Visible from the field, runs only for keys that are in the table.
            if (!FunctionKeys.TryGetValue(Field.OutputKey, out FunctionKeyDetails info))
            {
                Trace.WriteLine("Unsupported KeyInvalid function key");
                return;
            }

            // Details is nullable, so views can tell a resolved key from an unsupported one.
            // Because FunctionKeyDetails is a struct, the table entry is copied here.
            Details = info;
            Visible = field.Visible;

            // Enabled comes from the base class. For example, F05 gives "~/images/FKF5.gif" when
            // enabled and "~/images/FDF5.gif" when disabled.
            if (Enabled)
                ImagePath = "~/images/" + info.Image + ".gif";
            else
                ImagePath = "~/images/" + info.DisabledImage + ".gif";

            // The same key-stroke label is used four times: as the image alt text, as the span
            // tooltip attribute, as the anchor tooltip and as the data title. For F13 all four
            // read "Shift+F1".
            ImageAttributes["alt"] = info.KeyStroke;

            SpanAttributes["tooltip"] = info.KeyStroke;

            AnchorAttributes.SetToolTip(info.KeyStroke);

            // This marks the caption span as unselectable.
            SpanAttributes["unselectable"] = "on";

            // The aidkey value is the enum member name, not the key-stroke label, so F05 is
            // written as "F05". Each call passes ',' as the separator argument to
            // AppendDataAttribute.
            Attributes.AppendDataAttribute("aidkey", field.OutputKey.ToString(), ',');
            Attributes.AppendDataAttribute("text", field.Text, ',');
            Attributes.AppendDataAttribute("title", info.KeyStroke, ',');
        }


        /// <summary>
        /// This is a plain data struct with public fields. Every copy taken from the table is
        /// independent, so changing a copy leaves the shared table unchanged.
        /// </summary>
        public struct FunctionKeyDetails
        {
            public string Image;
            public string DisabledImage;
            public string JavascriptAction;
            public string KeyStroke;
        }
    }
}

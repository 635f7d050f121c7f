/*
 * Holds the state of one HTML element for a view to render: a tag, an attribute collection whose
 * CssStyle doubles as the inline style, display text and a list of child elements. Most typed
 * properties are thin wrappers that read and write named entries in Attributes or its style, so a
 * renderer needs to read only that one collection. Height, Width, HorizontalAlign, VerticalAlign
 * and TabIndex also keep a typed copy in a field. Visible, RawText and Text live only in the
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels
{
    [DebuggerDisplay("HtmlTagViewModel(Tag: {Tag} CssClass: {CssClass})")]
    public class HtmlTagViewModel
    {
        /// <summary>
        /// Children returns this list for every instance that has none yet, so this one list is
        /// shared by all of them; Add gives an instance its own list on first use.
        /// </summary>
        private static readonly List<HtmlTagViewModel> EmptyChildren = new List<HtmlTagViewModel>();

        private Unit m_Height = 0;
        private HorizontalAlign m_HorizontalAlign;

        /// <summary>
        /// TabIndex reports -1 until it is set, and no tabindex attribute is written for this
        /// default.
        /// </summary>
        private int m_TabIndex = -1;

        private List<HtmlTagViewModel> m_Children;

        private HtmlString m_HtmlText;

        private bool m_Visible = true;

        private Unit m_Width = 0;

        private VerticalAlign m_VerticalAlign;

        public HtmlTagViewModel()
        {
            Tag = HtmlTextWriterTag.Unknown;
            // A fresh StateBag gives each instance its own attribute storage; Style reads its CSS
            // from this same collection.
            Attributes = new AttributeCollection(new StateBag());
        }

        public HtmlTextWriterTag Tag { get; set; }

        public AttributeCollection Attributes { get; private set; }

        public CssStyleCollection Style
        {
            get { return Attributes.CssStyle; }
        }

        public List<HtmlTagViewModel> Children
        {
            // Never null: it falls back to the shared empty list when Add has not been called.
            get { return m_Children ?? EmptyChildren; }
        }

        public string CssClass
        {
            get { return Attributes["class"] ?? string.Empty; }
            set { Attributes["class"] = value; }
        }

        public bool Disabled
        {
            // Only the presence of the key counts, whatever its value; the setter writes it with
            // an empty string.
            get { return Attributes.Keys.Cast<string>().Contains("disabled"); }
            set
            {
                if (value)
                    Attributes.Add("disabled", string.Empty);
                else
                    Attributes.Remove("disabled");
            }
        }

        public string Display
        {
            get { return Style[HtmlTextWriterStyle.Display] ?? string.Empty; }
            set { Style[HtmlTextWriterStyle.Display] = value; }
        }

        public virtual HtmlString HtmlText
        {
            get
            {
                // An explicitly assigned value wins. Otherwise Text is HTML-encoded unless RawText
                // is set, so Text "a<b" yields "a&lt;b". Null or empty Text gives null, and a new
                // HtmlString is built on each read.
                if (m_HtmlText != null)
                    return m_HtmlText;

                if (!String.IsNullOrEmpty(Text))
                {
                    if (!RawText)
                        return new HtmlString(HttpUtility.HtmlEncode(Text));

                    return new HtmlString(Text);
                }

                return null;
            }
            set { m_HtmlText = value; }
        }

        public virtual string ID
        {
            get { return Attributes["id"] ?? string.Empty; }
            set { Attributes["id"] = value; }
        }

        public virtual string Name
        {
            get { return Attributes["id"] ?? string.Empty; }
            set { Attributes["id"] = value; }
        }

        public virtual Unit Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                // The style entry is written only through this setter, so the initial 0 in the
                // field never reaches the style.
                Style[HtmlTextWriterStyle.Height] = value.ToString();
            }
        }

        public HorizontalAlign HorizontalAlign
        {
            get { return m_HorizontalAlign; }
            set
            {
                m_HorizontalAlign = value;

                // Only Left, Right and Center map to a text-align value. Any other value throws
                // NotSupportedException after the field above has already been updated.
                switch (m_HorizontalAlign)
                {
                    case HorizontalAlign.Left:
                        Style[HtmlTextWriterStyle.TextAlign] = "left";
                        break;
                    case HorizontalAlign.Right:
                        Style[HtmlTextWriterStyle.TextAlign] = "right";
                        break;
                    case HorizontalAlign.Center:
                        Style[HtmlTextWriterStyle.TextAlign] = "center";
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public virtual bool RawText { get; set; }

        public int TabIndex
        {
            get { return m_TabIndex; }
            set
            {
                m_TabIndex = value;
                Attributes["tabindex"] = value.ToString();
            }
        }

        public virtual string Text { get; set; }

        public virtual string ToolTip
        {
            get { return Attributes["title"] ?? string.Empty; }
            set { Attributes["title"] = value; }
        }

        public string Type
        {
            get { return Attributes["type"] ?? string.Empty; }
            set { Attributes["type"] = value; }
        }

        public VerticalAlign VerticalAlign
        {
            get { return m_VerticalAlign; }
            set
            {
                m_VerticalAlign = value;

                // As with HorizontalAlign, only Top, Middle and Bottom are accepted; others throw
                // after the field has been stored.
                switch (m_VerticalAlign)
                {
                    case VerticalAlign.Top:
                        Style[HtmlTextWriterStyle.VerticalAlign] = "top";
                        break;
                    case VerticalAlign.Middle:
                        Style[HtmlTextWriterStyle.VerticalAlign] = "middle";
                        break;
                    case VerticalAlign.Bottom:
                        Style[HtmlTextWriterStyle.VerticalAlign] = "bottom";
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Kept only in the field; no attribute or style entry is written for it.
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        public virtual Unit Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                Style[HtmlTextWriterStyle.Width] = value.ToString();
            }
        }

        /// <summary>
        /// The list is created lazily, so childless elements allocate none; null children and
        /// duplicates are added as given.
        /// </summary>
        public void Add( HtmlTagViewModel child )
        {
            if (m_Children == null)
                m_Children = new List<HtmlTagViewModel>();
            m_Children.Add(child);
        }

        public void Remove( HtmlTagViewModel child )
        {
            // Does nothing when no child was ever added.
            m_Children?.Remove(child);
        }
    }
}

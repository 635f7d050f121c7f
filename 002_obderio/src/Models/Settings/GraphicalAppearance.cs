/*
 * Edits a GraphicalAppearanceScheme one display category at a time. On each post, Update writes
 * the posted values back into the category and colour slots that were shown, tracked by the
 * Previous properties. It then loads the newly selected ones. A baseline of default background
 * colours, first copied from scheme entry 0, passes later changes of entry 0's background colours
 * on to categories using the default background. Between requests the baseline travels in
 * BackcolorDefaultsXML, so Deserialze must run before Update.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.Utilities;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace obderio.Models.Settings
{
    public class GraphicalAppearance
    {
        public string SelectedCategory { get; set; }
        public string PreviousSelectedCategory { get; set; }
        /// <summary>
        /// Sorted by name and rebuilt on each read; the first entry is the category shown
        /// initially.
        /// </summary>
        public IEnumerable<SelectListItem> Categories => StringResource.DisplayAttributeStrings.OrderBy(category => category).Select(category => new SelectListItem { Text = category, Value = category });

        public string SelectedFont { get; set; }
        public IEnumerable<SelectListItem> Fonts
        {
            get
            {
                // Enumerates installed font families on each read. Text is the family name and
                // Value its lower-case form, which is what SelectedFont holds.
                return new InstalledFontCollection().Families.Select(fontFamily => new SelectListItem { Text = fontFamily.Name, Value = fontFamily.Name.ToLower() } );
            }
        }
        public int SelectedFontSize { get; set; }
        public IEnumerable<SelectListItem> FontSizes
        {
            get
            {
                return new [] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28 }.Select(fontSize => new SelectListItem { Text = $"{fontSize}", Value = $"{fontSize}" });
            }
        }
        public bool HasFont { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }

        public HostColors SelectedHostForeColor { get; set; }
        public HostColors PreviousSelectedHostForeColor { get; set; }
        public HostColors SelectedHostBackColor { get; set; }
        public HostColors PreviousSelectedHostBackColor { get; set; }

        public LookColor ForeColor { get; set; }
        public string BackColor { get; set; }
        /// <summary>
        /// Falls back to a fixed grey when no foreground colour is set. BackColor is kept as text
        /// and parsed on each read.
        /// </summary>
        public string ForeColorHtml => ForeColor != null ? ForeColor.ToHtmlColorString() : "#555555";
        public string BackColorHtml => new LookColor(BackColor).ToHtmlColorString();

        public string SubmitButton{get;set;}

        public string DisplayAttributesXML { get; set; }
        public string BackcolorDefaultsXML { get; set; }

        public GraphicalAppearance()
        {
        }
        public GraphicalAppearance(GraphicalAppearanceScheme displayAttributes)
        {
            // Entry 0's background colours become the baseline that later changes to entry 0 are
            // compared against.
            foreach( var backgroundColor in displayAttributes[0].BackgroundColors )
            {
                m_DefaultBackgroundColors.Add(backgroundColor);
            }

            // First requires at least one display attribute string. Both host colour slots start
            // at Host.
            SelectedCategory = PreviousSelectedCategory = Categories.First().Value;

            SelectedHostForeColor = PreviousSelectedHostForeColor = HostColors.Host;
            SelectedHostBackColor = PreviousSelectedHostBackColor = HostColors.Host;

            UpdateFromCategory(displayAttributes, SelectedCategory);
        }

        public void Update(GraphicalAppearanceScheme displayAttributes)
        {
            UpdateSettings(displayAttributes);
            UpdateFromCategory(displayAttributes, SelectedCategory);
        }

        /// <summary>
        /// Writes into the category and slots shown on the previous page, not the newly selected
        /// ones, so choosing another category does not move the edits. Font settings and the
        /// foreground colour are written only when that category has a font.
        /// </summary>
        private void UpdateSettings(GraphicalAppearanceScheme displayAttributes)
        {
            var attribute = displayAttributes[PreviousSelectedCategory];

            if (attribute.HasFont)
            {
                attribute.FontName = SelectedFont;
                attribute.FontSize = SelectedFontSize;
                attribute.IsFontBold = FontBold;
                attribute.IsFontItalic = FontItalic;
                attribute.IsFontUnderline = FontUnderline;

                attribute.ForegroundColors[(int)PreviousSelectedHostForeColor] = ForeColor;
            }

            attribute.BackgroundColors[(int)PreviousSelectedHostBackColor] = new LookColor(BackColor);;

            // After a category change both slots reset to Host; otherwise the selected slots
            // become current for UpdateFromCategory. For example, switching the foreground slot
            // away from Host saves the edited colour into Host, then shows the other slot's
            // colour.
            if (PreviousSelectedCategory != SelectedCategory)
            {
                PreviousSelectedCategory = SelectedCategory;
                SelectedHostForeColor = PreviousSelectedHostForeColor = HostColors.Host;
                SelectedHostBackColor = PreviousSelectedHostBackColor = HostColors.Host;
            }
            else
            {
                PreviousSelectedHostForeColor = SelectedHostForeColor;
                PreviousSelectedHostBackColor = SelectedHostBackColor;
            }

            // Only edits to the Background category are passed on to categories using the default
            // background.
            if (PreviousSelectedCategory == "Background")
            {
                ApplyBackgroundDefault(displayAttributes);
            }
        }

        #region Background Default
        private readonly List<LookColor> m_DefaultBackgroundColors = new List<LookColor>();

        public void ApplyBackgroundDefault(GraphicalAppearanceScheme displayAttributes)
        {
            // Needs eight baseline colours, one per index. A baseline not restored by Deserialze
            // is empty, so nothing is passed on.
            if( m_DefaultBackgroundColors.Count < 8 ) return;
            // Range(0, 8) yields indexes 0 to 7, so every host colour is propagated.
            foreach (var index in Enumerable.Range(0, 8))
            {
                ApplyBackgroundDefault(displayAttributes, index);
            }
        }
        /// <summary>
        /// Changes a colour only in DefaultBackground categories whose colour still equals the old
        /// baseline and differs from entry 0. With baseline black and entry 0 now navy, a black
        /// category becomes navy and a red one stays red. The baseline then becomes navy.
        /// </summary>
        private void ApplyBackgroundDefault(GraphicalAppearanceScheme displayAttributes, int index)
        {
            var defaultAttribute = displayAttributes[0];

            foreach (var displayAttribute in displayAttributes)
            {
                if (!displayAttribute.DefaultBackground) continue;
                var currentColor = displayAttribute.BackgroundColors[index];
                if (currentColor.Equals(m_DefaultBackgroundColors[index]) &&
                    !currentColor.Equals(defaultAttribute.BackgroundColors[index]))
                {
                    displayAttribute.BackgroundColors[index] = defaultAttribute.BackgroundColors[index];
                }
            }
            if( !m_DefaultBackgroundColors[index].Equals(defaultAttribute.BackgroundColors[index]) )
            {
                m_DefaultBackgroundColors[index] = defaultAttribute.BackgroundColors[index];
            }
        }
        #endregion
        /// <summary>
        /// Loads the SelectedCategory attribute into the form properties, using the Previous slot
        /// indexes that UpdateSettings has already aligned with the selection.
        /// </summary>
        internal void UpdateFromCategory(GraphicalAppearanceScheme displayAttributes, string category)
        {
            var displayAttribute = displayAttributes[SelectedCategory];

            HasFont = displayAttribute.HasFont;

            if (HasFont)
            {
                // Matches the stored font name against installed families ignoring case. A font
                // that is not installed leaves SelectedFont null.
                SelectedFont = Fonts.Where(fontItem => string.Compare(fontItem.Text, displayAttribute.FontName, StringComparison.OrdinalIgnoreCase) == 0).Select(fontItem => fontItem.Value).FirstOrDefault();

                SelectedFontSize = displayAttribute.FontSize;

                FontBold = displayAttribute.IsFontBold;
                FontItalic = displayAttribute.IsFontItalic;
                FontUnderline = displayAttribute.IsFontUnderline;

                SelectedHostForeColor = PreviousSelectedHostForeColor;
                ForeColor = displayAttribute.ForegroundColors[(int)PreviousSelectedHostForeColor];
            }
            SelectedHostBackColor = PreviousSelectedHostBackColor;
            BackColor = displayAttribute.BackgroundColors[(int)PreviousSelectedHostBackColor].ToString();
        }
        /// <summary>
        /// Writes each baseline colour as an HTML colour string, then HTML-encodes the XML so it
        /// can be embedded in the page.
        /// </summary>
        public void Serialize()
        {
            using( StringWriter stringWriter = new StringWriter() )
            {
                using( XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter) )
                {
                    XDocument xdoc = new XDocument(new XDeclaration("1.0", "UTF-8","yes"));

                    XElement defaultBackgroundColors = new XElement("DefaultBackGroundColors");
                    foreach( var color in m_DefaultBackgroundColors )
                    {
                        defaultBackgroundColors.Add( new XElement("Color", $"{color.ToHtmlColorString()}") );
                    }
                    xdoc.Add( defaultBackgroundColors );
                    xdoc.WriteTo(xmlTextWriter);
                    xmlTextWriter.Flush();
                    BackcolorDefaultsXML = HttpUtility.HtmlEncode(stringWriter + "");
                }
            }
        }

        public void Deserialze()
        {
            // Reverses Serialize: the text is decoded, loaded with DTDs prohibited and no
            // resolver, and replaces the baseline with one colour per Color element.
            using( var stringReader = new StringReader( HttpUtility.HtmlDecode(BackcolorDefaultsXML) ) )
            {
                using( var xmlTextReader = new XmlTextReader(stringReader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null } )
                {
                    XDocument xdoc = XDocument.Load(xmlTextReader);
                    m_DefaultBackgroundColors.Clear();
                    m_DefaultBackgroundColors.AddRange( xdoc.XPathSelectElements("DefaultBackGroundColors/Color")
                                                            .Select( colorElement => new LookColor(colorElement.Value) ));
                }
            }
        }
    }
}

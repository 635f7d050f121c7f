/*
 * Lets a property grid edit a skin logo height as one number while seven CSS length strings are
 * stored behind it. CSkinEditorLogoHeight holds a CLogoHeightCss and exposes its fields through a
 * string indexer keyed by CSS property name, so callers can read or write each value by name.
 * CLogoHeightCss builds all seven values from one pixel height. Its ToString works back to that
 * height, and answers "Custom" once any field no longer fits the derived pattern.
 * CLogoHeightConverter, attached through the TypeConverter attribute, turns typed text into a new
 * wrapper and turns a wrapper into the number or Custom text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meldator.SettingsForms
{
    /// <summary>
    /// The grid formats and parses this property through CLogoHeightConverter, defined below.
    /// </summary>
    [TypeConverter(typeof(CSkinEditorLogoHeight.CLogoHeightConverter))]
    class CSkinEditorLogoHeight : IGridProperty
    {
        /// <summary>
        /// Keys are the seven CSS property names. An unknown key reads as null, and a write to an
        /// unknown key changes nothing. Writes go straight into m_Height, so a value that breaks
        /// the derived pattern makes ToString report Custom.
        /// </summary>
        public string this[string sIdx]
        {
            get
            {
                switch (sIdx)
                {
                    case "NavBarHeight":
                        {
                            return m_Height.GetNavBarHeight();
                        }

                    case "FncKeysTop":
                        {
                            return m_Height.GetFncKeysTop();
                        }

                    case "NavBarMinHeight":
                        {
                            return m_Height.GetNavBarMinHeight();
                        }

                    case "ImgPaddingTop":
                        {
                            return m_Height.GetImgPaddingTop();
                        }

                    case "ImgPaddingBottom":
                        {
                            return m_Height.GetImgPaddingBottom();
                        }

                    case "NavBarContentPaddingTop":
                        {
                            return m_Height.GetNavBarContentPaddingTop();
                        }

                    case "NavBarContentPaddingBottom":
                        {
                            return m_Height.GetNavBarContentPaddingBottom();
                        }
                }

                return null;
            }

            set 
            {
                switch (sIdx)
                {
                    case "NavBarHeight":
                        {
                            m_Height.SetNavBarHeight(value);
                            break;
                        }

                    case "FncKeysTop":
                        {
                            m_Height.SetFncKeysTop(value);
                            break;
                        }

                    case "NavBarMinHeight":
                        {
                            m_Height.SetNavBarMinHeight(value);
                            break;
                        }

                    case "ImgPaddingTop":
                        {
                            m_Height.SetImgPaddingTop(value);
                            break;
                        }


                    case "ImgPaddingBottom":
                        {
                            m_Height.SetImgPaddingBottom(value);
                            break;
                        }


                    case "NavBarContentPaddingTop":
                        {
                            m_Height.SetNavBarContentPaddingTop(value);
                            break;
                        }


                    case "NavBarContentPaddingBottom":
                        {
                            m_Height.SetNavBarContentPaddingBottom(value);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Starts from the default CSS built for a 22 px logo.
        /// </summary>
        public CSkinEditorLogoHeight()
        {
            m_Height = new CLogoHeightCss();
        }
        public CSkinEditorLogoHeight(CLogoHeightCss Height)
        {
            // A null argument falls back to the default height, so m_Height is never null after
            // construction and the indexer and ToString use it without checks.
            m_Height = Height == null ? new CLogoHeightCss() : Height;
        }
        public override string ToString()
        {
            return m_Height.ToString();
        }
        /// <summary>
        /// Each CSS value is kept as raw text with its unit, for example "52px". The getters and
        /// setters do no checking, so any text can be stored.
        /// </summary>
        public class CLogoHeightCss
        {
            public string GetNavBarHeight()
            {
                return m_sNavBarHeight; 
            }
            public void SetNavBarHeight(string sHeight)
            {
                m_sNavBarHeight = sHeight;
            }
            public string GetFncKeysTop()
            { 
                return m_sFncKeysTop; 
            }
            public void SetFncKeysTop(string sTop)
            { 
                m_sFncKeysTop = sTop; 
            }
            public string GetNavBarMinHeight() 
            { 
                return m_sNavBarMinHeight; 
            }
            public void SetNavBarMinHeight(string sHeight)
            { 
                m_sNavBarMinHeight = sHeight; 
            }
            public string GetImgPaddingTop()
            { 
                return m_sImgPaddingTop;
            }
            public void SetImgPaddingTop(string sPadding)
            { 
                m_sImgPaddingTop = sPadding;
            }
            public string GetImgPaddingBottom()
            {
                return m_sImgPaddingBottom; 
            }
            public void SetImgPaddingBottom(string sPadding)
            {
                m_sImgPaddingBottom = sPadding;
            }
            public string GetNavBarContentPaddingTop()
            {
                return m_sNavBarContentPaddingTop;
            }
            public void SetNavBarContentPaddingTop(string sPadding)
            {
                m_sNavBarContentPaddingTop = sPadding;
            }
            public string GetNavBarContentPaddingBottom()
            {
                return m_sNavBarContentPaddingBottom; 
            }
            public void SetNavBarContentPaddingBottom(string sPadding)
            {
                m_sNavBarContentPaddingBottom = sPadding;
            }


            string m_sNavBarHeight;
            string m_sFncKeysTop;
            string m_sNavBarMinHeight;
            string m_sImgPaddingTop;
            string m_sImgPaddingBottom;
            string m_sNavBarContentPaddingTop;
            string m_sNavBarContentPaddingBottom;


            /// <summary>
            /// Convert the current CLogoHeightCSS into a height in px. If the field values 
            /// do not match a px height value, return 'Custom';
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Only the nav bar height is parsed; the other six fields are checked through
                // Match against a rebuild from this one value.
                float fHeight_in_px = ParseNumberOfPx(m_sNavBarHeight);
                System.Console.WriteLine("editor.toString() height: " + fHeight_in_px.ToString());
                // A missing or unparsable nav bar height gives -1, and a zero height gives 0; both
                // go straight to Custom.
                if (fHeight_in_px > 0)
                {
                    // Removes the 30 px the constructor adds. "52px" parses to 52, giving 22, and
                    // a fresh CLogoHeightCss(22) is compared field by field. If ImgPaddingTop had
                    // been edited to "10px", the match would fail and Custom would be returned.
                    float result = (fHeight_in_px - 30f);
                    if (Match(new CLogoHeightCss(result)))
                    {
                        System.Console.WriteLine("editor.toString() matched");
                        return result.ToString();
                    }
                }

                return "Custom";
            }


            /// <summary>
            /// A 22 px logo gives a 52px nav bar, 16px content padding top and bottom, and 15px
            /// image padding.
            /// </summary>
            public CLogoHeightCss() : this(22f)
            {
            }
            public CLogoHeightCss(float fHeightInPx)
            {
                // Negative heights are clamped to zero, so the smallest nav bar is 30px.
                if (fHeightInPx < 0)
                {
                    fHeightInPx = 0;
                }
                float fNavBarHeight = fHeightInPx + 30f;
                // float.ToString here and float.TryParse in ParseNumberOfPx both use the current
                // culture, so text written here parses back under the same culture setting.
                string sNavBarHeight = fNavBarHeight.ToString() + "px";

                m_sNavBarHeight = sNavBarHeight;
                m_sFncKeysTop = sNavBarHeight;
                m_sNavBarMinHeight = sNavBarHeight;

                // Centres 20 px of content in the bar. For a 52 px bar, (52 - 20) / 2 = 16, so
                // both content paddings become "16px".
                float fNavBarContentPaddingInPx = (fNavBarHeight - 20f) / 2;
                if (fNavBarContentPaddingInPx < 0)
                    fNavBarContentPaddingInPx = 0;

                m_sNavBarContentPaddingTop = m_sNavBarContentPaddingBottom = fNavBarContentPaddingInPx.ToString() + "px";
                m_sImgPaddingTop = m_sImgPaddingBottom = "15px";
            }

            /// <summary>
            /// Reads the number in front of "px". It returns -1 for null, for text with no "px" or
            /// with "px" at the start, and for a prefix that is not a float. For example, "52px"
            /// gives 52 and "auto" gives -1.
            /// </summary>
            static float ParseNumberOfPx(string sHeightInPx)
            {
                if (sHeightInPx != null)
                {
                    int idx = sHeightInPx.IndexOf("px");
                    if (idx > 0)
                    {
                        float fHeight = -1;
                        if (float.TryParse(sHeightInPx.Substring(0, idx), out fHeight))
                        {
                            return fHeight;
                        }
                    }
                }

                return -1;
            }
            /// <summary>
            /// Uses plain string equality on all seven fields, so "52px" and "52.0px" count as
            /// different.
            /// </summary>
            bool Match(CLogoHeightCss HeightCss)
            {
                return HeightCss != null
                    && m_sNavBarHeight == HeightCss.m_sNavBarHeight 
                    && m_sFncKeysTop == HeightCss.m_sFncKeysTop 
                    && m_sNavBarMinHeight == HeightCss.m_sNavBarMinHeight 
                    && m_sImgPaddingTop == HeightCss.m_sImgPaddingTop 
                    && m_sImgPaddingBottom == HeightCss.m_sImgPaddingBottom 
                    && m_sNavBarContentPaddingTop == HeightCss.m_sNavBarContentPaddingTop 
                    && m_sNavBarContentPaddingBottom == HeightCss.m_sNavBarContentPaddingBottom;
            }
        }

        public class CLogoHeightConverter : System.ComponentModel.TypeConverter
        {
            /// <summary>
            /// Only string is handled directly; other source types go to the base converter.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType)
            {
                if (SourceType == typeof(string))
                    return true;

                return base.CanConvertFrom(Context, SourceType);
            }
            /// <summary>
            /// As with CanConvertFrom, only string is claimed here; other target types go to the
            /// base converter.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext Context, Type DestinationType)
            {
                if(DestinationType == typeof(string))
                    return true;

                return base.CanConvertTo(Context, DestinationType);
            }
            /// <summary>
            /// Shows the height number or Custom, produced by CLogoHeightCss.ToString through the
            /// wrapper's ToString.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value, Type DestinationType)
            {
                if (DestinationType == typeof(string) && Value is CSkinEditorLogoHeight)
                {
                    return Value.ToString();
                }

                return base.ConvertTo(Context, Culture, Value, DestinationType);
            }
            /// <summary>
            /// m_ConvertingFromCount counts nested calls. The finally block lowers it on every
            /// exit, including returns and exceptions, so it is back at zero between edits.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value)
            {
                ++m_ConvertingFromCount;

                try
                {
                    if (Value is string)
                    {
                        try
                        {
                            string sHeight = (string)Value;

                            // Typing Custom in any letter case yields null instead of a new
                            // object.
                            if(sHeight.ToLower() == "custom")
                            { return null; }

                            // A number such as "40" builds a fresh set of seven values for a 40 px
                            // logo (a 70px bar and 25px content padding). Earlier per-field edits
                            // are not carried over.
                            return new CSkinEditorLogoHeight(new CLogoHeightCss(float.Parse(sHeight)));
                        }
                        catch (FormatException)
                        {
                            // Only the outermost call shows the message, so a ConvertFrom that
                            // runs again while the modal box is open shows no second box.
                            if (m_ConvertingFromCount == 1)
                            {
                                MessageBox.Show("Please enter a number (height in px)");
                            }
                            return null;
                        }
                        catch (Exception) { }
                        // Any other exception from parsing is caught by the empty handler above
                        // and reaches this null without a message.
                        return null;
                    }

                    // Non-string values go to the base converter.
                    return base.ConvertFrom(Context, Culture, Value);
                }
                finally
                {
                    --m_ConvertingFromCount;
                }
            }
            /// <summary>
            /// Held per converter instance, not shared statically.
            /// </summary>
            private int m_ConvertingFromCount = 0;
        }
        /// <summary>
        /// Shared by the indexer, ToString and GetPropertyValue; set by both constructors.
        /// </summary>
        CLogoHeightCss m_Height;


        /// <summary>
        /// Reads the height text from the event's value rather than from this instance. It returns
        /// an empty string when that value is not a CSkinEditorLogoHeight.
        /// </summary>
        public string GetPropertyValue(PropertySpecEventArgs EventArg)
        {
            if ((EventArg.Value is CSkinEditorLogoHeight))
            {
                return ((CSkinEditorLogoHeight)EventArg.Value).m_Height.ToString();
            }
            return string.Empty;
        }

    }
}

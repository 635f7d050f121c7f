/*
 * Lets a property grid show and edit a logo alignment as one of the named presets Left, Center or
 * Right, or as Custom. The outer wrapper holds a mutable CLogoAlignmentCss with three CSS values,
 * and its indexer reads or writes those values by key. The converter turns a name into a wrapper
 * around a clone of the matching preset, and turns a wrapper back into a name. The name is never
 * stored: ToString works it out again from the current values, so a preset edited by hand shows as
 * Custom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meldator {
	[TypeConverter(typeof(CSkinEditorLogoAlignment.CLogoAlignmentConverter))]
	class CSkinEditorLogoAlignment : IGridProperty {
		/// <summary>
		/// The CSS values that the indexer edits in place; a converted or standard value is a
		/// clone, so the shared presets stay unchanged.
		/// </summary>
		readonly CLogoAlignmentCss m_AlignmentCss;

		public class CLogoAlignmentCss {
			string m_sName;
			public string GetName() { return m_sName; }
			string m_sImgFloat = "left";
			public string GetImgFloat() { return m_sImgFloat; }
			public void SetImgFloat(string sVal) { m_sImgFloat = sVal; }
			string m_sImgMarginRight = "-15px";
			public string GetImgMarginRight() { return m_sImgMarginRight; }
			public void SetImgMarginRight(string sVal) { m_sImgMarginRight = sVal; }
			string m_sNavBarHeaderTextAlign = "";
			public string GetNavBarHeaderTextAlign() { return m_sNavBarHeaderTextAlign; }
			public void SetNavBarHeaderTextAlign(string sVal) { m_sNavBarHeaderTextAlign = sVal; }

			/// <summary>
			/// Shared preset instances; callers get clones of them, never the instances themselves.
			/// </summary>
			public static readonly CLogoAlignmentCss LEFT   = new CLogoAlignmentCss("Left",   "left", "0px",   "inherit");
			public static readonly CLogoAlignmentCss CENTER = new CLogoAlignmentCss("Center", "none", "15px",  "center");
			public static readonly CLogoAlignmentCss RIGHT  = new CLogoAlignmentCss("Right",  "right", "100px", "inherit");
			public static readonly CLogoAlignmentCss CUSTOM = new CLogoAlignmentCss("Custom", "0",    "0",     "inherit");

			public CLogoAlignmentCss() {
			}
			public CLogoAlignmentCss(string sName, string sImgFloat, string sImgMarginRight, string sNavBarHeaderTextAlign) {
				m_sName = sName;
				m_sImgFloat = sImgFloat;
				m_sImgMarginRight = sImgMarginRight;
				m_sNavBarHeaderTextAlign = sNavBarHeaderTextAlign;
			}

			/// <summary>
			/// The display name depends only on the three values, so the stored name plays no part
			/// in it.
			/// </summary>
			public override string ToString() {
				var cFoundAlign = findPredefinedAlignment(this);
				return cFoundAlign != null ? cFoundAlign.GetName() : "Custom";
			}

			/// <summary>
			/// Case-insensitive match, for example "CENTER" gives a clone holding "none", "15px",
			/// "center"; an unknown name returns null.
			/// </summary>
			public static CLogoAlignmentCss newFromString(string sAlign) {
				switch (sAlign.ToLower()) {
				case "right":	return RIGHT.clone();
				case "center":	return CENTER.clone();
				case "left":	return LEFT.clone();
				case "custom":	return CUSTOM.clone();
				default: return null;
				}
			}
			/// <summary>
			/// The clone gets an empty name, which has no effect because names are never compared
			/// or shown.
			/// </summary>
			public CLogoAlignmentCss clone() {
				return new CLogoAlignmentCss("", m_sImgFloat, m_sImgMarginRight, m_sNavBarHeaderTextAlign);
			}
			bool Matches(CLogoAlignmentCss Align) {	// NOTE: name not compared
				return m_sImgFloat == Align.m_sImgFloat && m_sImgMarginRight == Align.m_sImgMarginRight &&
					m_sNavBarHeaderTextAlign == Align.m_sNavBarHeaderTextAlign;
			}
			/// <summary>
			/// CUSTOM is never checked, so its values "0", "0", "inherit" match no preset and
			/// ToString still returns "Custom" for them.
			/// </summary>
			public static CLogoAlignmentCss findPredefinedAlignment(CLogoAlignmentCss Align) {
				if (LEFT.Matches(Align)) return LEFT;
				if (CENTER.Matches(Align)) return CENTER;
				if (RIGHT.Matches(Align)) return RIGHT;
				return null;
			}
		}
		public class CLogoAlignmentConverter : TypeConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext Context) {
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext Context) {
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext Context) {
				// Custom is offered only while the current value already shows as Custom, so a
				// preset value cannot be switched to Custom from this list.
				if (Context is GridItem && ((GridItem)Context).Value.ToString() == "Custom") {
					return new StandardValuesCollection(new List<CSkinEditorLogoAlignment>() {
						LEFT, CENTER, RIGHT, CUSTOM
					});
				} else {
					return new StandardValuesCollection(new List<CSkinEditorLogoAlignment>() {
						LEFT, CENTER, RIGHT
					});
				}
			}
			public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType) {
				if (SourceType == typeof(string))
					return true;
				return base.CanConvertFrom(Context, SourceType);
			}
			public override bool CanConvertTo(ITypeDescriptorContext Context, Type DestinationType) {
				if (DestinationType == typeof(string))
					return true;
				return base.CanConvertTo(Context, DestinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value, Type DestinationType) {
				return (DestinationType == typeof(string) && Value is CSkinEditorLogoAlignment) ? Value.ToString() : base.ConvertTo(Context, Culture, Value, DestinationType);
			}
			/// <summary>
			/// A name no preset matches becomes null rather than an exception; values that are not
			/// strings go to the base converter.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value) {
				if (Value is string) {
					try {
						var align = CLogoAlignmentCss.newFromString((string)Value);
						return align != null ? new CSkinEditorLogoAlignment(align) : null;
					} catch (Exception) {
						return null;
					}
				}
				return base.ConvertFrom(Context, Culture, Value);
			}
		}
		/// <summary>
		/// The default values "left", "-15px" and "" match no preset, so a wrapper made this way
		/// shows as Custom.
		/// </summary>
		public CSkinEditorLogoAlignment() {
			m_AlignmentCss = new CLogoAlignmentCss();
		}

		/// <summary>
		/// Each standard value is a new wrapper around a clone of the preset CSS object.
		/// </summary>
		static CSkinEditorLogoAlignment LEFT   { get { return new CSkinEditorLogoAlignment(CLogoAlignmentCss.LEFT.clone()); } }
		static CSkinEditorLogoAlignment CENTER { get { return new CSkinEditorLogoAlignment(CLogoAlignmentCss.CENTER.clone()); } }
		static CSkinEditorLogoAlignment RIGHT  { get { return new CSkinEditorLogoAlignment(CLogoAlignmentCss.RIGHT.clone()); } }
		static CSkinEditorLogoAlignment CUSTOM { get { return new CSkinEditorLogoAlignment(CLogoAlignmentCss.CUSTOM.clone()); } }

		public CSkinEditorLogoAlignment(CLogoAlignmentCss Align) {
			m_AlignmentCss = Align;
		}
		public override string ToString() {
			return m_AlignmentCss.ToString();
		}
		/// <summary>
		/// Gets its text from the event's value rather than from this instance, and returns an
		/// empty string when that value is not a wrapper.
		/// </summary>
		public string GetPropertyValue(PropertySpecEventArgs EventArg) {
			return (EventArg.Value is CSkinEditorLogoAlignment) ? (((CSkinEditorLogoAlignment)EventArg.Value).m_AlignmentCss?.ToString() ?? "Custom") : string.Empty;
		}
		/// <summary>
		/// interface for Grid
		/// </summary>
		public string this[string sIdx] {
			get {
				if ("ImgFloat".Equals(sIdx)) {
					return m_AlignmentCss.GetImgFloat();
				} else if ("ImgMarginRight".Equals(sIdx)) {
					return m_AlignmentCss.GetImgMarginRight();
				} else if ("NavBarHeaderTextAlign".Equals(sIdx)) {
					return m_AlignmentCss.GetNavBarHeaderTextAlign();
				} else return null;
			}
			// Unknown keys are ignored. Setting ImgFloat to "none" on a Left value gives "none",
			// "0px", "inherit", which matches no preset, so it then shows as Custom.
			set {
				if ("ImgFloat".Equals(sIdx)) {
					m_AlignmentCss.SetImgFloat(value);
				} else if ("ImgMarginRight".Equals(sIdx)) {
					m_AlignmentCss.SetImgMarginRight(value);
				} else if ("NavBarHeaderTextAlign".Equals(sIdx)) {
					m_AlignmentCss.SetNavBarHeaderTextAlign(value);
				}
			}
		}
	}
}

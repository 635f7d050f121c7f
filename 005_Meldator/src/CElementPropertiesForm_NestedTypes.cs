/*
 * Holds the nested helper types of the element properties form and the async loader for its
 * page-options grid. PageElement holds one page element's grid position, tag, size, value and
 * attributes, and derives a string identifier from them. StateToken, with its UndoObject and
 * RedoObject subclasses, carries one recorded change, and each subclass can be built from the
 * other. TransformationsGroupComparer orders list-view groups by the row and column in their tags.
 * LoadPagePropertiesGrid reads the current page's customization XML for the active page mode,
 * keeps a working config plus a cloned original, and binds the working config to the property
 * grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebViewManager;

namespace Meldator
{
	public partial class CElementPropertiesForm : Form
	{
		/// <summary>
		/// Describes one element on the page. The Row, Column, VisibleRow, VisibleColumn, TagName
		/// and ElementType setters turn null into an empty string. The constructor passes row,
		/// column and tag through those setters but assigns visible row, visible column and element
		/// type directly, so those three can stay null. ID and ClassName accept null as given.
		/// </summary>
		private class PageElement
		{
			private string m_sRow;

			private string m_sCol;

			private string m_sElementType;

			private string m_sTagName;

			private string m_sVisibleRow;

			private string m_sVisibleColumn;

			private CPrestoSize m_Size;

			private CPrestoString m_sValue;

			private string m_sID;

			private string m_sClassName;

			private bool m_bCanTransform;

			private Dictionary<string, object> m_Attributes;

			public string Row
			{
				get
				{
					return m_sRow;
				}
				set
				{
					m_sRow = ((value != null) ? value : string.Empty);
				}
			}

			public string Column
			{
				get
				{
					return m_sCol;
				}
				set
				{
					m_sCol = ((value != null) ? value : string.Empty);
				}
			}

			public string VisibleRow
			{
				get
				{
					return m_sVisibleRow;
				}
				set
				{
					m_sVisibleRow = ((value != null) ? value : string.Empty);
				}
			}

			public string VisibleColumn
			{
				get
				{
					return m_sVisibleColumn;
				}
				set
				{
					m_sVisibleColumn = ((value != null) ? value : string.Empty);
				}
			}

			public string TagName
			{
				get
				{
					return m_sTagName;
				}
				set
				{
					m_sTagName = ((value != null) ? value : string.Empty);
				}
			}

			public string ElementType
			{
				get
				{
					return m_sElementType;
				}
				set
				{
					m_sElementType = ((value != null) ? value : string.Empty);
				}
			}

			/// <summary>
			/// Example: tag "INPUT", row "3" and column "5" give "INPUTR3C5". If row and column are
			/// both empty, the result is just ID.
			/// </summary>
			public string Identifier => MakeIdentifier(m_sTagName, m_sRow, m_sCol, m_sID);

			/// <summary>
			/// Unlike Identifier, leaves out the tag name, so row "3" and column "5" give "R3C5".
			/// It falls back to ID only when both are exactly empty. The Row and Column setters
			/// store null as empty, so a null row or column also takes that path.
			/// </summary>
			public string OldIdentifier
			{
				get
				{
					string result = "R" + m_sRow + "C" + m_sCol;
					if (m_sRow == string.Empty && m_sCol == string.Empty)
					{
						result = m_sID;
					}
					return result;
				}
			}

			public CPrestoSize Size
			{
				get
				{
					return m_Size;
				}
				set
				{
					m_Size = value;
				}
			}

			public string ID
			{
				get
				{
					return m_sID;
				}
				set
				{
					m_sID = value;
				}
			}

			/// <summary>
			/// Reads and writes through the CPrestoString wrapper that the constructor creates,
			/// rather than through a plain string field.
			/// </summary>
			public string Value
			{
				get
				{
					return m_sValue.Value;
				}
				set
				{
					m_sValue.Value = value;
				}
			}

			public string ClassName
			{
				get
				{
					return m_sClassName;
				}
				set
				{
					m_sClassName = value;
				}
			}

			public bool CanTransform
			{
				get
				{
					return m_bCanTransform;
				}
				set
				{
					m_bCanTransform = value;
				}
			}

			/// <summary>
			/// Assigning null is ignored and the current dictionary is kept. Because the
			/// constructor starts with an empty dictionary, this getter does not return null.
			/// </summary>
			public Dictionary<string, object> Attributes
			{
				get
				{
					return m_Attributes;
				}
				set
				{
					if (value != null)
					{
						m_Attributes = value;
					}
				}
			}

			public PageElement(string sRow, string sCol, string sID, string tagname, string sVisibleRow, string sVisibleColumn, string sElementType, int nWidth, int nHeight, string sValue, string sClassName = "")
			{
				Row = sRow;
				Column = sCol;
				TagName = tagname;
				m_sVisibleRow = sVisibleRow;
				m_sVisibleColumn = sVisibleColumn;
				m_sElementType = sElementType;
				m_Size = new CPrestoSize(nWidth, nHeight);
				m_sID = sID;
				m_sValue = new CPrestoString(sValue);
				m_sClassName = sClassName;
				m_bCanTransform = true;
				m_Attributes = new Dictionary<string, object>();
			}

			/// <summary>
			/// When only one of row or column is empty, the R/C form is still built, for example
			/// "R3C". A null tag passes the string.Empty test, but concatenating null adds nothing,
			/// so it behaves like an empty tag.
			/// </summary>
			public static string MakeIdentifier(string sTagName, string sRow, string sCol, string sID)
			{
				string sIdentifier = string.Empty;
				if (string.IsNullOrEmpty(sRow) && string.IsNullOrEmpty(sCol))
				{
					return sID;
				}
				if (sTagName != string.Empty)
				{
					sIdentifier += sTagName;
				}
				sIdentifier = sIdentifier + "R" + sRow + "C" + sCol;
				return sIdentifier;
			}
		}

		/// <summary>
		/// Gives a type editor or converter the context of one property-bag entry. Instance is the
		/// bag and PropertyDescriptor is the spec descriptor. It offers no container and no
		/// services, allows every pending change, and ignores change notifications.
		/// </summary>
		private class PrestoPropertyDescriptorGridEntry : ITypeDescriptorContext, IServiceProvider
		{
			private PropertyBag m_PropertyBag;

			private PropertyBag.PropertySpecDescriptor m_PropDescriptor;

			public IContainer Container => null;

			public object Instance => m_PropertyBag;

			public PropertyDescriptor PropertyDescriptor => m_PropDescriptor;

			public PrestoPropertyDescriptorGridEntry(PropertyBag pb, PropertyBag.PropertySpecDescriptor pbd)
			{
				m_PropertyBag = pb;
				m_PropDescriptor = pbd;
			}

			public object GetService(Type ServiceType)
			{
				return null;
			}

			public void OnComponentChanged()
			{
			}

			public bool OnComponentChanging()
			{
				return true;
			}
		}

		/// <summary>
		/// Fields shared by undo and redo entries. TagName, Row and Column read and write through
		/// Element, so Element must be set before those properties are used. UndoObject's default
		/// constructor leaves it null.
		/// </summary>
		private abstract class StateToken
		{
			protected int m_nId;

			protected string m_sIdentifier;

			protected string m_sJSONAttr;

			protected string m_sAttributeValue;

			protected string m_sObjType;

			protected string m_sParentGroupName;

			protected string m_sListText;

			protected PageElement m_Element;

			protected ETransformationAction m_eAction;

			protected string m_sGridProperties;

			public string Identifier
			{
				get
				{
					return m_sIdentifier;
				}
				set
				{
					m_sIdentifier = value;
				}
			}

			public string JSONAttribute
			{
				get
				{
					return m_sJSONAttr;
				}
				set
				{
					m_sJSONAttr = value;
				}
			}

			public string Value
			{
				get
				{
					return m_sAttributeValue;
				}
				set
				{
					m_sAttributeValue = value;
				}
			}

			public string ObjectType
			{
				get
				{
					return m_sObjType;
				}
				set
				{
					m_sObjType = value;
				}
			}

			public string TagName
			{
				get
				{
					return m_Element.TagName;
				}
				set
				{
					m_Element.TagName = value;
				}
			}

			public string Row
			{
				get
				{
					return m_Element.Row;
				}
				set
				{
					m_Element.Row = value;
				}
			}

			public string Column
			{
				get
				{
					return m_Element.Column;
				}
				set
				{
					m_Element.Column = value;
				}
			}

			public string ListText
			{
				get
				{
					return m_sListText;
				}
				set
				{
					m_sListText = value;
				}
			}

			public string ParentGroupName
			{
				get
				{
					return m_sParentGroupName;
				}
				set
				{
					m_sParentGroupName = value;
				}
			}

			public PageElement Element
			{
				get
				{
					return m_Element;
				}
				set
				{
					m_Element = value;
				}
			}

			public ETransformationAction TransformAction
			{
				get
				{
					return m_eAction;
				}
				set
				{
					m_eAction = value;
				}
			}

			public string GridProperties
			{
				get
				{
					return m_sGridProperties;
				}
				set
				{
					m_sGridProperties = value;
				}
			}
		}

		private class UndoObject : StateToken
		{
			public int UndoId
			{
				get
				{
					return m_nId;
				}
				set
				{
					m_nId = value;
				}
			}

			public UndoObject()
			{
				m_sIdentifier = null;
				m_sJSONAttr = null;
				m_sAttributeValue = null;
				m_sObjType = null;
				m_sListText = null;
				m_sParentGroupName = null;
				m_nId = 0;
				m_Element = null;
				m_eAction = ETransformationAction.NONE;
				m_sGridProperties = null;
			}

			/// <summary>
			/// Turns a redo entry back into an undo entry, carrying RedoId over as UndoId. The
			/// PageElement reference is shared with the source, not duplicated.
			/// </summary>
			public UndoObject(RedoObject ro)
			{
				m_sIdentifier = ro.Identifier;
				m_sJSONAttr = ro.JSONAttribute;
				m_nId = ro.RedoId;
				m_sAttributeValue = ro.Value;
				m_sObjType = ro.ObjectType;
				m_sListText = ro.ListText;
				m_sParentGroupName = ro.ParentGroupName;
				m_Element = ro.Element;
				m_eAction = ro.TransformAction;
				m_sGridProperties = ro.GridProperties;
			}
		}

		private class RedoObject : StateToken
		{
			public int RedoId
			{
				get
				{
					return m_nId;
				}
				set
				{
					m_nId = value;
				}
			}

			/// <summary>
			/// Mirror of UndoObject(RedoObject): UndoId becomes RedoId, and the same PageElement
			/// instance is referenced by both entries.
			/// </summary>
			public RedoObject(UndoObject uo)
			{
				m_sIdentifier = uo.Identifier;
				m_sJSONAttr = uo.JSONAttribute;
				m_nId = uo.UndoId;
				m_sAttributeValue = uo.Value;
				m_sObjType = uo.ObjectType;
				m_sListText = uo.ListText;
				m_sParentGroupName = uo.ParentGroupName;
				m_Element = uo.Element;
				m_eAction = uo.TransformAction;
				m_sGridProperties = uo.GridProperties;
			}
		}

		/// <summary>
		/// Both arguments must be ListViewGroups whose Tag is a CTransformationGroupTag; anything
		/// else leaves a null that is then dereferenced. Example: tags (row 0, "b"), (2,1), (0,
		/// "a"), (1,4) sort as (0,"a"), (0,"b"), (1,4), (2,1).
		/// </summary>
		private class TransformationsGroupComparer : IComparer
		{
			public int Compare(object ObjectA, object ObjectB)
			{
				ListViewGroup listViewGroup = ObjectA as ListViewGroup;
				ListViewGroup listViewGroup2 = ObjectB as ListViewGroup;
				CTransformationGroupTag cTransformationGroupTag = listViewGroup.Tag as CTransformationGroupTag;
				CTransformationGroupTag cTransformationGroupTag2 = listViewGroup2.Tag as CTransformationGroupTag;
				// Row 0 groups come before any group with a positive row, and among themselves
				// they sort by identifier string.
				if (cTransformationGroupTag.m_nRow == 0 && cTransformationGroupTag2.m_nRow > 0)
				{
					return -1;
				}
				if (cTransformationGroupTag.m_nRow > 0 && cTransformationGroupTag2.m_nRow == 0)
				{
					return 1;
				}
				if (cTransformationGroupTag.m_nRow == 0 && cTransformationGroupTag2.m_nRow == 0)
				{
					return cTransformationGroupTag.m_sIdentifier.CompareTo(cTransformationGroupTag2.m_sIdentifier);
				}
				// Positive rows sort ascending, and equal rows are broken by column; equal row and
				// column compare as equal.
				if (cTransformationGroupTag.m_nRow < cTransformationGroupTag2.m_nRow)
				{
					return -1;
				}
				if (cTransformationGroupTag.m_nRow > cTransformationGroupTag2.m_nRow)
				{
					return 1;
				}
				if (cTransformationGroupTag.m_nCol < cTransformationGroupTag2.m_nCol)
				{
					return -1;
				}
				if (cTransformationGroupTag.m_nCol > cTransformationGroupTag2.m_nCol)
				{
					return 1;
				}
				return 0;
			}
		}

		public enum ETransformationAction
		{
			NONE,
			SET,
			RESET
		}

		public delegate void SelectedElementChangedHandler();

		public delegate void EnableUndoIcon(bool bEnable);

		public delegate void EnableRedoIcon(bool bEnalbe);

		public delegate void EnabledPreview(bool bEnable);

		public delegate void SaveTransformationsEventHanlder(object sender, EventArgs e);

		private async Task LoadPagePropertiesGrid()
		{
			// Detaches the handler so that setting Checked below does not fire it. It is attached
			// again after the config is loaded.
			this.checkBoxEnablePageCustomizations.CheckedChanged -= this.checkBoxEnablePageCustomizations_CheckedChanged;
			CPrestoPanel currentPageAsync = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (currentPageAsync != null)
			{
				// Customizations are parsed only when the XML string for the active mode is
				// non-empty. Any other mode value, or an empty string, falls back to a fresh
				// default config.
				if ((CMainForm.Main.PageMode == "D" && currentPageAsync.Options.PageCustomizations.Length > 0) || (CMainForm.Main.PageMode == "M" && currentPageAsync.Options.MobilePageCustomizations.Length > 0))
				{
					XmlDocument xmlDocument = new XmlDocument();
					if (CMainForm.Main.PageMode == "D")
					{
						xmlDocument.LoadXml(currentPageAsync.Options.PageCustomizations);
					}
					else
					{
						xmlDocument.LoadXml(currentPageAsync.Options.MobilePageCustomizations);
					}
					m_CurrentPageConfig = PanelConfigManager.GetConfigFromXml(xmlDocument);
					propertyGridPageOptions.Enabled = m_CurrentPageConfig.EnableCustomizations;
					checkBoxEnablePageCustomizations.Checked = m_CurrentPageConfig.EnableCustomizations;
				}
				else
				{
					m_CurrentPageConfig = new CPanelConfig();
					propertyGridPageOptions.Enabled = false;
					checkBoxEnablePageCustomizations.Checked = false;
				}
			}
			else
			{
				m_CurrentPageConfig = new CPanelConfig();
				propertyGridPageOptions.Enabled = false;
				checkBoxEnablePageCustomizations.Checked = false;
			}
			checkBoxEnablePageCustomizations.CheckedChanged += checkBoxEnablePageCustomizations_CheckedChanged;
			// The original snapshot is taken before the read-only flags and defaults below change
			// the working config.
			m_OriginalPageConfig = m_CurrentPageConfig.CloneConfig();
			if (m_CurrentPageConfig.EnableCustomizations)
			{
				tabPagePageProperties.Text = "Page Options (modified)";
			}
			else
			{
				tabPagePageProperties.Text = "Page Options";
			}
			// Page options stay editable only when there is no page, or when neither the desktop
			// nor the mobile HTML id is positive. Through ?., a null Options counts as having no
			// id.
			if (currentPageAsync == null || (!(currentPageAsync.Options?.nHtmlId > 0) && !(currentPageAsync.Options?.nMobileHtmlId > 0)))
			{
				EnablePageOptions(bEnable: true);
				// For pages whose options report IsOa, the AutoTableOpt and AutoWindowOpt nodes
				// are locked. Otherwise they are unlocked, which clears any lock left by a
				// previous page.
				if (currentPageAsync != null && currentPageAsync.Options.IsOa)
				{
					m_CurrentPageConfig.SetNodeReadOnly("AutoTableOpt", bDisable: true);
					m_CurrentPageConfig.SetNodeReadOnly("AutoWindowOpt", bDisable: true);
				}
				else
				{
					m_CurrentPageConfig.SetNodeReadOnly("AutoTableOpt", bDisable: false);
					m_CurrentPageConfig.SetNodeReadOnly("AutoWindowOpt", bDisable: false);
				}
			}
			else
			{
				EnablePageOptions(bEnable: false);
			}
			// Defaults are applied before the config is bound, so the grid first shows the config
			// with defaults already in place.
			SetPanelConfigDefaults();
			propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;
		}
	}
}

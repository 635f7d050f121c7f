/*
 * Builds the view model for a list box. The outer element is positioned and styled, and the
 * field's combined key/text list is converted into ListItems with at most one item selected. First
 * ColumnSeparatorRequired measures the widest value column over all keys. Then PadOptionText pads
 * each key so that text after an '=' starts in the same column, using non-breaking spaces. Click
 * and change events are added to the select element only when the field is enabled.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;


namespace obderio.ViewModels.Session.Controls
{
    /// <summary>
    /// Layout, font and tooltip go on the outer element. The CSS class and the colours go on the
    /// inner select element.
    /// </summary>
    public class ListBoxViewModel : FieldViewModelBase<IListBoxField>
    {
        /// <summary>
        /// The items keep the order of Field.CombinedList.
        /// </summary>
        public List<ListItem> ListItems { get; private set; }


        /// <summary>Gets properties for the "select" element.</summary>
        public AttributeCollection ListBoxAttributes { get; private set; }


        /// <summary>Gets the size of the list box, which will always be at least 2.</summary>
        public int Size => System.Math.Max(2, ListItems.Count);


        public ListBoxViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] IListBoxField field)
            : base(browserCapabilities, httpSettings, field)
        {
            ListItems = new List<ListItem>();
            ListBoxAttributes = new AttributeCollection(new StateBag());

            ListBoxAttributes.AppendCssClass(field.CssDisplayCategoryName);
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";

            Attributes.ApplyTabIndex(Field);

            // This must run after ListItems is created, and the Size property depends on the list
            // it fills.
            BuildListBoxItems();

            Attributes.CssStyle.ApplyFont(Field);
            ListBoxAttributes.CssStyle.ApplyForegroundColor(Field);
            ListBoxAttributes.CssStyle.ApplyBackgroundColor(Field);

            Attributes.SetToolTip(Field.ToolTipText);

            SetEvents();
        }


        private void SetEvents()
        {
            if (Field.Enabled)
            {
                SetClickEvents(ListBoxAttributes);
                SetChangeEvents(ListBoxAttributes);
            }
        }


        private void BuildListBoxItems()
        {
            // This pass over every key must finish before any key is padded, because each padded
            // key needs the widest value width.
            bool bColumnSeparatorRequired = ColumnSeparatorRequired(out int nWidestValueColumn);

            bool bSelected = false;

            for (int i = 0; i < Field.CombinedList.Count; i++)
            {
                string cleanValue = Field.CombinedList[i].Key;

                string currentText = Field.CombinedList[i].Value;

                string val = cleanValue;
                // A null key is kept as null and not padded. In that case val keeps the null key,
                // so it can only match a null Field.Text.
                cleanValue = cleanValue == null ? null : PadOptionText(nWidestValueColumn, bColumnSeparatorRequired, cleanValue, out val);

                // The padded key becomes the item's Value, and the list text becomes its Data.
                var item = new ListItem(cleanValue, currentText);

                if (!bSelected)
                {
                    int nSelectedItemIndex = 0;

                    // When ListIndex is set to a value other than -1, it alone decides the
                    // selection: only the item at that index is selected. The bSelected flag stops
                    // the search once one item has been chosen.
                    if (Field.HasPropertyValue("ListIndex"))
                    {
                        nSelectedItemIndex = Field.ListIndex;
                        if (nSelectedItemIndex != -1 && nSelectedItemIndex == i)
                        {
                            item.Selected = true;
                            bSelected = true;
                        }
                    }

                    // The match on Field.Text uses the key's value part, which is the text before
                    // the '='. This fallback runs only when ListIndex is unset or -1, so a
                    // ListIndex past the end of the list leaves no item selected.
                    if (!bSelected && val == Field.Text && !(Field.HasPropertyValue("ListIndex") && Field.ListIndex != -1))
                    {
                        item.Selected = true;
                        nSelectedItemIndex = i;
                        bSelected = true;
                    }
                }

                ListItems.Add(item);
            }
        }


        /// <summary>Determine if a column separator is required in the list.</summary>
        /// <param name="widestValueColumn">The value column width if column seperator is required.</param>
        /// <returns>True if value column width is greater than total text width or if it requires column separator.</returns>
        private bool ColumnSeparatorRequired(out int widestValueColumn)
        {
            // For example, the keys "A=x" and "BCD=y" give a widest value column of 3 and a result
            // of true. The keys "AB" and "C" give 2 and false.
            var columnSeparatorRequired = false;
            widestValueColumn = 0;

            // A key without '=' counts its full length toward the widest column. A single '='
            // anywhere in the list makes every key need padding.
            foreach (string optionValue in Field.CombinedList.Where(listItem => listItem.Key != null).Select(listItem => listItem.Key))
            {
                int columnSeparatorIndex;

                if (optionValue.IndexOf('=') != -1)
                {
                    columnSeparatorIndex = optionValue.IndexOf('=');
                    columnSeparatorRequired = true;
                }
                else
                {
                    columnSeparatorIndex = optionValue.Length;
                }

                if (columnSeparatorIndex > widestValueColumn)
                {
                    widestValueColumn = columnSeparatorIndex;
                }
            }

            return columnSeparatorRequired;
        }


        /// <summary>
        /// With a widest value column of 3, "A=x" becomes "A", then three non-breaking spaces, then
        /// "x", while "BCD=y" becomes "BCD", one non-breaking space, then "y". A key "EF" with no
        /// '=' gets two trailing non-breaking spaces. When any key contains '=', the text therefore
        /// starts one column past the widest value. optionValue returns the part before the first
        /// '='.
        /// </summary>
        private static string PadOptionText(int nWidestValueColumn, bool bColumnSeparatorRequired, string optionText, out string optionValue)
        {
            int nColumnSeparatorIndex = optionText.IndexOf('=');
            optionValue = optionText;

            if (nColumnSeparatorIndex != -1)
            {
                optionValue = optionText.Substring(0, nColumnSeparatorIndex);
                optionText = optionText.Remove(nColumnSeparatorIndex, 1);

                for (int i = 0; i < nWidestValueColumn - nColumnSeparatorIndex; i++)
                    optionText = optionText.Insert(nColumnSeparatorIndex, "\u00A0");

                optionText = optionText.Insert(nColumnSeparatorIndex, "\u00A0");
            }
            else if (bColumnSeparatorRequired)
            {
                for (int i = 0; i < (nWidestValueColumn - optionText.Length); i++)
                    optionText = optionText.Insert(optionText.Length, "\u00A0");

                optionText = optionText.Insert(optionText.Length, "\u00A0");
            }

            return optionText;
        }


        /// <summary>
        /// ListItem is a struct. A copy taken from ListItems shares nothing with the stored item,
        /// which is why Selected is set before the item is added.
        /// </summary>
        public struct ListItem
        {
            public readonly string Value;

            public readonly string Data;

            private bool m_Selected;

            public bool Selected
            {
                get
                {
                    return m_Selected;
                }
                set
                {
                    m_Selected = value;
                }
            }

            public ListItem(string value, string description)
            {
                Value = value;
                Data = description;
                m_Selected = false;
            }
        }
    }
}

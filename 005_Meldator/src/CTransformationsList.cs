using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Dockable window holding the list of transformations of the current page. The list is
    /// filled and read by CElementPropertiesForm; its mouse, key, drag and selection events are
    /// handed on to that form.
    /// </summary>
    public partial class CTransformationsList : Form
    {
        /// <summary>
        /// Items taken out of the list by the filter, with the group each belonged to, so that
        /// clearing the filter puts them back where they were.
        /// </summary>
        private List<KeyValuePair<ListViewItem, ListViewGroup>> m_FilteredOutItems;

        public CTransformationsList(Form ParentForm)
        {
            m_FilteredOutItems = new List<KeyValuePair<ListViewItem, ListViewGroup>>();
            InitializeComponent();
            CUtilityApi.CenterForm(this, ParentForm);
            ButtonReset.Enabled = false;
            ButtonResetAll.Enabled = false;
        }

        public CollapsableListView ListViewTransformations
        {
            get { return listViewTransformations; }
        }

        public Button ButtonReset
        {
            get { return buttonReset; }
        }

        public Button ButtonResetAll
        {
            get { return buttonResetAll; }
        }

        private static CElementPropertiesForm ElementProperties
        {
            get { return CElementPropertiesForm.ElementPropertiesForm; }
        }

        /// <summary>
        /// Puts back every item the filter took out, then takes out those whose text, value or
        /// group header do not contain the filter text (case is ignored). An empty filter shows
        /// everything.
        /// </summary>
        public void ApplyTransformationsListFilter()
        {
            string sFilter = textBoxFilter.Text.Trim();

            listViewTransformations.BeginUpdate();
            RestoreFilteredOutItems();
            if (sFilter.Length > 0)
            {
                List<ListViewItem> Hidden = new List<ListViewItem>();
                foreach (ListViewItem Item in listViewTransformations.Items)
                {
                    if (!ItemMatches(Item, sFilter))
                        Hidden.Add(Item);
                }
                foreach (ListViewItem Item in Hidden)
                {
                    m_FilteredOutItems.Add(new KeyValuePair<ListViewItem, ListViewGroup>(Item, Item.Group));
                    listViewTransformations.Items.Remove(Item);
                }
            }
            listViewTransformations.EndUpdate();
            buttonClearFilter.Enabled = sFilter.Length > 0;
        }

        public void ClearTransformationsListFilter()
        {
            textBoxFilter.Text = string.Empty;
            listViewTransformations.BeginUpdate();
            RestoreFilteredOutItems();
            listViewTransformations.EndUpdate();
            buttonClearFilter.Enabled = false;
        }

        private static bool ItemMatches(ListViewItem Item, string sFilter)
        {
            foreach (ListViewItem.ListViewSubItem SubItem in Item.SubItems)
            {
                if (SubItem.Text.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return Item.Group != null && Item.Group.Header != null
                && Item.Group.Header.IndexOf(sFilter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// An item whose group was removed from the list meanwhile is dropped, since the element
        /// properties form has removed that transformation.
        /// </summary>
        private void RestoreFilteredOutItems()
        {
            foreach (KeyValuePair<ListViewItem, ListViewGroup> Pair in m_FilteredOutItems)
            {
                if (Pair.Value != null && !listViewTransformations.Groups.Contains(Pair.Value))
                    continue;
                listViewTransformations.Items.Add(Pair.Key);
                Pair.Key.Group = Pair.Value;
            }
            m_FilteredOutItems.Clear();
        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            ApplyTransformationsListFilter();
        }

        private void buttonClearFilter_Click(object sender, EventArgs e)
        {
            ClearTransformationsListFilter();
        }

        private void textBoxFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ApplyTransformationsListFilter();
                e.SuppressKeyPress = true;
            }
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            ElementProperties?.buttonReset_Click(sender, e);
        }

        private void buttonResetAll_Click(object sender, EventArgs e)
        {
            ElementProperties?.buttonResetAll_Click(sender, e);
        }

        private async void listViewTransformations_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (ElementProperties != null)
                await ElementProperties.listviewTransformations_ItemSelectionChanged(sender, e);
        }

        private void listViewTransformations_MouseDown(object sender, MouseEventArgs e)
        {
            ElementProperties?.listviewTransformations_MouseDown(sender, e);
        }

        private async void listViewTransformations_MouseUp(object sender, MouseEventArgs e)
        {
            if (ElementProperties != null)
                await ElementProperties.listviewTransformations_MouseUp(sender, e);
        }

        private void listViewTransformations_KeyDown(object sender, KeyEventArgs e)
        {
            ElementProperties?.listviewTransformations_KeyDown(sender, e);
        }

        private void listViewTransformations_KeyUp(object sender, KeyEventArgs e)
        {
            ElementProperties?.listviewTransformations_KeyUp(sender, e);
        }

        private void listViewTransformations_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ElementProperties?.listviewTransformations_ItemDrag(sender, e);
        }

        /// <summary>
        /// A user close only hides the window, so FormProvider keeps handing out the same one.
        /// </summary>
        private void CTransformationsList_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}

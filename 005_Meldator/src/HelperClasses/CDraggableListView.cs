/*
 * Extends a ListView so rows can be reordered by dragging them with the mouse. Mouse down records
 * the row under the pointer. While a row is held, each mouse move picks the row under the pointer
 * and sets either LineBeforeIndex or LineAfterIndex, and the paint hook draws a red line at that
 * row's top or bottom edge. Mouse up removes the dragged row, reinserts it at the marked slot and
 * raises ItemDropped, or raises ItemDragCancelled when there is no valid different target. Leaving
 * the control also cancels the drag, and both line indexes are -1 whenever no line should be
 * shown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Meldator.HelperClasses
{
    class CDraggableListView : ListView
    {
        private const int WM_PAINT = 0xF;     
        
        /// <summary>
        /// Row captured at mouse down; null means no drag is in progress, and every mouse handler
        /// checks it before doing anything else.
        /// </summary>
        private ListViewItem m_ItemDragAndDrop;

        [Category("Action"), Description("Fires when an item is moved via drag and drop in the listview")]
        public event ItemDroppedEventHandler ItemDropped;
        public delegate void ItemDroppedEventHandler(object sender, ItemDroppedEventArgs e);
        protected virtual void OnItemDropped(ItemDroppedEventArgs e)
        {
            ItemDropped?.Invoke(this, e);
        }

        [Category("Action"), Description("Fires when an item drag action is cancelled")]
        public event ItemDragCancelledEventHandler ItemDragCancelled;
        public delegate void ItemDragCancelledEventHandler(object sender, EventArgs e);
        protected virtual void OnItemDragCancelled(EventArgs e)
        {
            ItemDragCancelled?.Invoke(this, e);
        }

        /// <summary>
        /// Index of the row whose top edge gets the insertion line, or -1; mouse moves set it and
        /// WndProc reads it when painting.
        /// </summary>
        public int LineBeforeIndex { get; set;  }
        /// <summary>
        /// Index of the row whose bottom edge gets the insertion line, or -1; at most one of the
        /// two indexes is non-negative after a move.
        /// </summary>
        public int LineAfterIndex { get; set; }

        public CDraggableListView() : base()
        {                        
            // Double buffering reduces flicker from the Invalidate call made on every drag move.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            LineBeforeIndex = -1;
            LineAfterIndex = -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Save the dragged item.
            m_ItemDragAndDrop = GetItemAt(e.X, e.Y);            
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_ItemDragAndDrop == null)
            {
                return;
            }

            if (Items.Count == 0)
            {
                return;
            }

            Cursor = Cursors.Hand;

            // Get the cursor we should use to capture the location of the control.
            int nLastElementBottom = GetLastElementBottom();
            // Clamping to the last row's bottom lets a drag below the list still target the last
            // row, and x is fixed at 0 so the hit test finds a row wherever the pointer is
            // horizontally.
            int nCursorY = Math.Min(e.Y, nLastElementBottom);
            ListViewItem Item = GetItemAt(0, nCursorY);

            // If we're over an invalid position, get out.
            if (Item == null)
            {
                // In this case the previously set line indexes are left as they were.
                return;
            }

            // Figure out if we'll be dragged into a place before or after the current element and paint the appropriate line.
            if (WouldInsertBefore(Item, nCursorY))
            {
                LineBeforeIndex = Item.Index;
                LineAfterIndex = -1;
            }
            else
            {
                LineBeforeIndex = -1;
                LineAfterIndex = Item.Index;
            }

            // Forces a repaint so WndProc redraws the line at its new position.
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (m_ItemDragAndDrop == null)
            {
                return;
            }

            if (Items.Count == 0)
            {
                return;
            }

            try
            {
                // Get the cursor we should use to capture the location of the control.
                int nLastElementBottom = GetLastElementBottom();
                int nCursorY = Math.Min(e.Y, nLastElementBottom);
                ListViewItem TargetItem = GetItemAt(0, nCursorY);

                // If we're over an invalid position, get out.
                if (TargetItem == null)
                {
                    OnItemDragCancelled(new EventArgs());
                    return;
                }

                // Same element - get out.
                if (TargetItem == m_ItemDragAndDrop)
                {
                    // A plain click ends here too, since mouse down and mouse up hit the same row.
                    OnItemDragCancelled(new EventArgs());
                    return;
                }

                // Captured before removal because Remove shifts the indexes of all later rows.
                int nOriginalIndex = m_ItemDragAndDrop.Index;
                int nNewIndex = -1;

                // Finally add the item where it should go.                
                if (WouldInsertBefore(TargetItem, nCursorY))
                {
                    Items.Remove(m_ItemDragAndDrop);
                    // TargetItem.Index is read after removal, so it already reflects the shift:
                    // dragging row 1 onto the upper half of row 3 removes row 1, row 3 becomes
                    // index 2, and the item is inserted at 2, just above it.
                    nNewIndex = TargetItem.Index;
                }
                else
                {
                    Items.Remove(m_ItemDragAndDrop);
                    // Example: dragging row 3 onto the lower half of row 1 leaves row 1 at index
                    // 1, so the item is inserted at 2, just below it.
                    nNewIndex = TargetItem.Index + 1;
                }

                Items.Insert(nNewIndex, m_ItemDragAndDrop);
                // NewIndex is the row's final position after insertion; OriginalIndex is its
                // position before removal.
                OnItemDropped(new ItemDroppedEventArgs(nOriginalIndex, nNewIndex, m_ItemDragAndDrop));

            }
            finally
            {
                // Reset state.
                LineBeforeIndex = -1;
                LineAfterIndex = -1;
                m_ItemDragAndDrop = null;
                Cursor = Cursors.Default;
                                
                // Because this is in finally, the cleanup and repaint run on every path, including
                // the early cancels and any exception from Remove or Insert.
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // User left the control, reset dragging action.            
            if (m_ItemDragAndDrop == null)
            {
                return;
            }

            // Cancel the dragging.
            m_ItemDragAndDrop = null;
            LineBeforeIndex = -1;
            LineAfterIndex = -1;
            Cursor = Cursors.Default;
            OnItemDragCancelled(new EventArgs());

            Invalidate();
        }

        private int GetLastElementBottom()
        {
            if (Items.Count == 0)
            {
                return 0;
            }

            // Bottom lies one pixel past the row, so 1 is subtracted to land on its last pixel: a
            // row with Top 80 and Height 20 gives 99.
            return Items[Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1;
        }

        private bool WouldInsertBefore(ListViewItem Item, int nMouseY)
        {
            Rectangle ItemBounds = Item.GetBounds(ItemBoundsPortion.Entire);

            // The upper half means before: for a row with Top 40 and Height 20 the split is at 50,
            // so y 49 inserts before and y 50 inserts after.
            if (nMouseY < ItemBounds.Top + (ItemBounds.Height / 2))
            {
                return true;
            }            

            return false;
        }

        protected override void WndProc(ref Message m)
        {
            // Called whenever a window is resized, etc.
            base.WndProc(ref m);

            // The line is drawn after the base paint so the ListView's own painting does not cover
            // it; the range checks skip any row removed since the index was set.
            if (m.Msg == WM_PAINT)
            {
                // Draw the new row line as a result of a resize.
                if (LineBeforeIndex >= 0 && LineBeforeIndex < Items.Count)
                {
                    Rectangle rcBounds = Items[LineBeforeIndex].GetBounds(ItemBoundsPortion.Entire);
                    DrawLine(rcBounds.Left, rcBounds.Right, rcBounds.Top);
                }

                if (LineAfterIndex >= 0 && LineAfterIndex < Items.Count)
                {
                    Rectangle rcBounds = Items[LineAfterIndex].GetBounds(ItemBoundsPortion.Entire);
                    DrawLine(rcBounds.Left, rcBounds.Right, rcBounds.Bottom);
                }
            }
        }

        private void DrawLine(int nX1, int nX2, int nY)
        {
            using (Graphics g = CreateGraphics())
            {
                // Drawn straight onto a new Graphics for the window, so the line does not persist
                // and must be redrawn on every paint.
                g.DrawLine(Pens.Red, nX1, nY, nX2, nY);
            }
        }
    }

    public class ItemDroppedEventArgs : EventArgs
    {
        public int OriginalIndex { get; set;  }
        public int NewIndex { get; set; }
        public ListViewItem Item { get; set; }        

        public ItemDroppedEventArgs(int nOriginalIndex, int nNewIndex, ListViewItem Item) : base()
        {
            OriginalIndex = nOriginalIndex;
            NewIndex = nNewIndex;
            this.Item = Item;
        }
    }
}

/*
 * Copies menu items and separators from one ToolStrip item collection to another and skips every
 * other kind of item. A copied menu item gets the same text, image and name. The handlers
 * registered on the source item are added to the copy by reading each item's non-public Events
 * list through reflection, so the copy runs the same handlers. Sub-menu items and other settings
 * are not copied.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{
    class ToolStripItemsCopier
    {
        public void Copy(ToolStripItemCollection FromItems, ToolStripItemCollection ToItems)
        {
            foreach (ToolStripItem Item in FromItems)
            {
                if (Item is ToolStripMenuItem)
                {
                    ToItems.Add(CopyItem(Item as ToolStripMenuItem));
                }
                else if (Item is ToolStripSeparator)
                {
                    ToItems.Add(CopyItem(Item as ToolStripSeparator));
                }
            }
        }

        public ToolStripMenuItem CopyItem(ToolStripMenuItem Item)
        {
            ToolStripMenuItem CopiedItem = new ToolStripMenuItem(Item.Text, Item.Image);

            CopiedItem.Name = Item.Name;

            EventHandlerList Source = (EventHandlerList)Item.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Item, null);
            EventHandlerList Destination = (EventHandlerList)CopiedItem.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CopiedItem, null);

            // AddHandlers merges every event key from the source list into the copy's list.
            Destination.AddHandlers(Source);

            return CopiedItem;
        }

        public ToolStripSeparator CopyItem(ToolStripSeparator Item)
        {
            ToolStripSeparator CopiedItem = new ToolStripSeparator();

            // A separator has no handlers to carry over, so only its name is copied.
            CopiedItem.Name = Item.Name;

            return CopiedItem;
        }
    }
}

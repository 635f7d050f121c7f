// Replaces Crownwood.DotNetMagic.Docking.ContentCollection (the docking manager's list of contents).
using System.Collections.ObjectModel;

namespace Crownwood.DotNetMagic.Docking
{
    public class ContentCollection : Collection<Content>
    {
        private readonly DockingManager m_Manager;

        internal ContentCollection(DockingManager manager)
        {
            m_Manager = manager;
        }

        public Content FindUniqueName(string sUniqueName)
        {
            foreach (Content c in this)
            {
                if (c.UniqueName == sUniqueName)
                    return c;
            }
            return null;
        }

        protected override void RemoveItem(int index)
        {
            m_Manager.Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (Content c in this)
                m_Manager.Detach(c);
            base.ClearItems();
        }
    }
}

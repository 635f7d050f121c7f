using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// A ListView whose groups can be collapsed and expanded, all at once. Group collapsing is a
    /// feature of the Windows list view control, set per group by message; where the native
    /// control is not there (Mono on Linux) the groups simply stay open.
    /// </summary>
    public class CollapsableListView : ListView
    {
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETGROUPINFO = LVM_FIRST + 147;
        private const int LVGF_STATE = 0x00000004;
        private const int LVGF_GROUPID = 0x00000010;
        private const int LVGS_NORMAL = 0x00000000;
        private const int LVGS_COLLAPSED = 0x00000001;
        private const int LVGS_COLLAPSIBLE = 0x00000008;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LVGROUP
        {
            public int cbSize;
            public int mask;
            public IntPtr pszHeader;
            public int cchHeader;
            public IntPtr pszFooter;
            public int cchFooter;
            public int iGroupId;
            public int stateMask;
            public int state;
            public int uAlign;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref LVGROUP lParam);

        public void ExpandAll()
        {
            SetGroupsState(LVGS_COLLAPSIBLE | LVGS_NORMAL);
        }

        public void CollapseAll()
        {
            SetGroupsState(LVGS_COLLAPSIBLE | LVGS_COLLAPSED);
        }

        private void SetGroupsState(int nState)
        {
            if (!IsHandleCreated || Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            // ListViewGroup keeps the native group id in an internal property.
            PropertyInfo GroupId = typeof(ListViewGroup).GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);
            if (GroupId == null)
            {
                return;
            }

            foreach (ListViewGroup Group in Groups)
            {
                LVGROUP GroupInfo = new LVGROUP();
                GroupInfo.cbSize = Marshal.SizeOf(typeof(LVGROUP));
                GroupInfo.mask = LVGF_STATE | LVGF_GROUPID;
                GroupInfo.iGroupId = (int)GroupId.GetValue(Group, null);
                GroupInfo.stateMask = LVGS_COLLAPSIBLE | LVGS_COLLAPSED;
                GroupInfo.state = nState;
                SendMessage(Handle, LVM_SETGROUPINFO, new IntPtr(GroupInfo.iGroupId), ref GroupInfo);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WebViewManager
{
    public static class MessageBoxAsync
    {
        /// <summary>
        /// Runs the box on a pool thread so the caller isn't blocked; a null handle shows it
        /// without an owner window.
        /// </summary>
        public static Task<DialogResult> Show(IntPtr? Handle, string sMessage, string sTitle = "", MessageBoxButtons Buttons = MessageBoxButtons.OK, MessageBoxIcon Icon = MessageBoxIcon.None)
        {
            return Task.Run(()=>
            {
                NativeWindow nWnd = new NativeWindow();

                if (Handle != null)
                    nWnd.AssignHandle(Handle.GetValueOrDefault());

                return MessageBox.Show(nWnd, sMessage, sTitle, Buttons, Icon);
            });
        }
    }
}

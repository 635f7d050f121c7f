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
            // Under Mono a box on another thread disables and repaints its owner from that thread,
            // racing the owner's own: there the box is shown from the owner's message loop.
            Control Owner = Handle != null && Type.GetType("Mono.Runtime") != null ? Control.FromHandle(Handle.GetValueOrDefault()) : null;
            if (Owner != null)
            {
                var Result = new TaskCompletionSource<DialogResult>();
                Owner.BeginInvoke(new MethodInvoker(() => Result.SetResult(MessageBox.Show(Owner, sMessage, sTitle, Buttons, Icon))));
                return Result.Task;
            }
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

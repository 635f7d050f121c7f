using System;

namespace Meldator
{
    /// <summary>
    /// Carries the context being left (null the first time) and the context being switched to.
    /// </summary>
    public class CContextSwitchEventArgs : EventArgs
    {
        public CIdeContext CurrentContext { get; private set; }
        public CIdeContext NewContext { get; private set; }

        public CContextSwitchEventArgs(CIdeContext CurrentContext, CIdeContext NewContext)
        {
            this.CurrentContext = CurrentContext;
            this.NewContext = NewContext;
        }
    }
}

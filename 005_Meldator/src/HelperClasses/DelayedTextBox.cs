using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// A text box that, besides TextChanged, raises DelayedTextChanged once typing has paused for
    /// DelayedTextChangedTimeout milliseconds, so that a filter or a check runs once per burst of
    /// keys instead of once per key.
    /// </summary>
    public class DelayedTextBox : TextBox
    {
        private Timer m_DelayTimer;

        public event EventHandler DelayedTextChanged;

        public DelayedTextBox()
        {
            m_DelayTimer = new Timer();
            m_DelayTimer.Interval = 500;
            m_DelayTimer.Tick += DelayTimer_Tick;
        }

        [DefaultValue(500)]
        public int DelayedTextChangedTimeout
        {
            get { return m_DelayTimer.Interval; }
            set { m_DelayTimer.Interval = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Each change restarts the wait.
            m_DelayTimer.Stop();
            m_DelayTimer.Start();
        }

        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            m_DelayTimer.Stop();
            OnDelayedTextChanged(EventArgs.Empty);
        }

        protected virtual void OnDelayedTextChanged(EventArgs e)
        {
            DelayedTextChanged?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_DelayTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

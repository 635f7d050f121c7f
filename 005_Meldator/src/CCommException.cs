/*
 * Carries a communication failure along with a flag that records whether the failure is permanent,
 * which callers read through bPermFail.
 */
using System;

namespace Meldator
{
    /// <summary>
    /// Used for any Communication error
    /// </summary>
    public class CCommException : Exception
    {
        private bool m_bPermFail;

        public bool bPermFail
        {
            get { return m_bPermFail; }
        }

        public CCommException(bool bPermFail)
        {
            this.m_bPermFail = bPermFail;
        }

        public CCommException(bool bPermFail, string sIncMsg)
            : base(sIncMsg)
        {
            this.m_bPermFail = bPermFail;
        }

        /// <summary>
        /// Wrapping another exception reuses its message, keeps it as InnerException and always
        /// marks the failure as permanent.
        /// </summary>
        public CCommException(Exception pInnerException)
            : base(pInnerException.Message, pInnerException)
        {
            this.m_bPermFail = true;
        }
    }
}

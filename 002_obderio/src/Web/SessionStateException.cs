/*
 * Application exception that passes a message and inner exception to its base.
 */
using System;

namespace obderio.Web {
    public class SessionStateException : ApplicationException {
        public SessionStateException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}

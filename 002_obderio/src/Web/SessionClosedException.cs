/*
 * Parameterless exception with no message or inner exception of its own.
 */
using System;

namespace obderio.Web {
    public class SessionClosedException : Exception {
        public SessionClosedException() : base() {
        }
    }
}

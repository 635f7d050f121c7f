/*
 * Returns the context installed through SetCurrentContext when one is set, otherwise wraps
 * HttpContext.Current in a new wrapper. The installed context is static and applies to every
 * caller until it is reset to null.
 */
using System;
using System.Web;

namespace obderio.Web
{
    public class HttpContextManager
    {
        private static HttpContextBase m_context;

        public static HttpContextBase Current
        {
            get 
            {
                if (m_context != null)
                    return m_context;

                if (HttpContext.Current == null)
                    throw new InvalidOperationException("HttpContext not available");

                return new HttpContextWrapper(HttpContext.Current);
            }
        }
        
        public static void SetCurrentContext(HttpContextBase context)
        {
            m_context = context;
        }
    }
}

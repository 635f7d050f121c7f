/*
 * Routes incoming JSON message strings to delegates registered per Type. Invoke parses only the
 * Type field and passes the whole raw string to every handler combined under that key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebViewManager
{
    public class CJsonMessageHandlers
    {
        public delegate void JsonMessageHandler(object sender, string sMessage);
        private Dictionary<string, JsonMessageHandler> m_Handlers;

        public CJsonMessageHandlers()
        {
            m_Handlers = new Dictionary<string, JsonMessageHandler>();
        }

        public void Add(string sType, JsonMessageHandler Handler)
        {
            if (m_Handlers.ContainsKey(sType))
                m_Handlers[sType] += Handler;
            else
                m_Handlers[sType] = Handler;
        }

        /// <summary>
        /// With no handler given, the whole key is dropped; removing the last handler leaves a null
        /// delegate under the key, which Invoke's ?. skips.
        /// </summary>
        public void Remove(string sType, JsonMessageHandler Handler = null)
        {
            if (!m_Handlers.ContainsKey(sType))
                return;

            if (Handler != null)
                m_Handlers[sType] -= Handler;
            else
                m_Handlers.Remove(sType);
        }

        /// <summary>
        /// Deserialization and handler exceptions reach the caller.
        /// </summary>
        public void Invoke(string sMessage)
        {
            if (string.IsNullOrEmpty(sMessage))
                return;

            CJsonMessage JsonMessage = JsonConvert.DeserializeObject<CJsonMessage>(sMessage);
            if (m_Handlers.ContainsKey(JsonMessage.Type))
                m_Handlers[JsonMessage.Type]?.Invoke(this, sMessage);
        }
    }
}

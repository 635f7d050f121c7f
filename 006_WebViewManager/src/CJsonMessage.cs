/*
 * Holds only the Type field, read from each message to pick its handlers.
 */
using System;

namespace WebViewManager
{
    public class CJsonMessage
    {
        public string Type = "";
    }
}

/*
 * Contract for messages that CWebMessagePoster turns into JSON with ToJson and posts to the page.
 */
using System;
using Newtonsoft.Json;

namespace WebViewManager
{
    public interface IDOMPostableMessage
    {
        string Type { get; }
        string ToJson();
    }
}

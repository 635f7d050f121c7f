namespace Meldator.PrestoWebView
{
    /// <summary>
    /// Sent by the page when an element was dropped in: the new element's attributes, serialized
    /// as a JSON object.
    /// </summary>
    public class CDOMInsertElementMessage
    {
        public string SerializedElement { get; set; }
    }
}

namespace Meldator.PrestoWebView
{
    /// <summary>
    /// A mouse event the page sends as JSON: the pointer position in page coordinates and the DOM
    /// button number as text ("0" is the left button).
    /// </summary>
    public class CDOMMouseMessage
    {
        public int MouseX { get; set; }
        public int MouseY { get; set; }
        public string Button { get; set; }
    }
}

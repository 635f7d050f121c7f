namespace Meldator.PrestoWebView
{
    /// <summary>
    /// A key press the page sends as JSON: the DOM key value ("z", "F11", "Alt"...) and whether
    /// Ctrl was held.
    /// </summary>
    public class CDOMKeyboardMessage
    {
        public string Key { get; set; }
        public bool CtrlKey { get; set; }
    }
}

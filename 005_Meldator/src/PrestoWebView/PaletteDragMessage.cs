using Meldator.HelperClasses;
using Newtonsoft.Json;
using WebViewManager;

namespace Meldator.PrestoWebView
{
    /// <summary>
    /// Posted to the page when a palette entry is dragged: the page raises it as a "palettedrag"
    /// DOM event whose detail carries the transformation template of the element to insert.
    /// </summary>
    public class PaletteDragMessage : IDOMPostableMessage
    {
        public string Type
        {
            get { return "palettedrag"; }
        }

        public CTransformationTemplate Template { get; private set; }

        public PaletteDragMessage(CTransformationTemplate Template)
        {
            this.Template = Template;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
